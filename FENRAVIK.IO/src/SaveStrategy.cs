using System.IO;

namespace FENRAVIK.IO {
	// Abstract base class to provide an interface for strategies for how to save a document
	// to disk, web, or zip.  The idea is to have SaveStrategy or subclasses remember any state
	// needed to create an entire file structure, probably with user input.
	// 
	// Strategy pattern
	// 
	// SaveStrategy is NOT subclassed for details like a specific web server, or when to
	// create files or folders (e.g., for the web, create a folder the first time a file
	// in that folder is needed, not before then)
	// 
	// One save strategy object can be used on more than one file.  There must NOT be more
	// than one stream open in a strategy at one time.  This is enforced.
	public abstract class SaveStrategy {
		/// <summary>
		/// Set by CreateStream and cleared by StreamClosed or Reset. While it is true, CreateStream
		/// refuses to open another stream.
		/// </summary>
		bool stream_open;
		/// <summary>
		/// Kept only so Reset can close a stream that was left open by an error.
		/// </summary>
		Stream current_stream;

		// Return whether the location specified by the user is editable.  That is, for disk,
		// all save locations will lead to files, so the FileBrowser doesn't let the user
		// edit the location.  However, on web, the resource is probably different, so the
		// FileBrowser needs to let the user edit it
		public abstract bool LocationIsEditable { get; }

		// Create a stream to a new file at path path in this save location.  It is guaranteed
		// not to have been called since last calling Reset(), if at all.  If the sublcass
		// returns a stream, it should store the stream, so it can be closed by Reset(), or
		// in a later call to Create
		public abstract Stream InternalCreateStream(string path, SaveStrategy strategy);

		// Initialize that stream_open is false
		protected SaveStrategy() {
			stream_open = false;
		}

		// Getter and setter for the location.  This location should display the current output
		// location (for user validation), and need not be well formed (user can enter partial
		// location info).  Governs the format of this.Corresponds to user inputs; whether by
		// typing or browsing. This object itself contains no properties relying on this string.
		// Locations are enumerated by subclasses, not this object.
		public virtual string Location { get { throw new System.Exception("cannot call SaveStrategy.Location.get"); } set { throw new System.Exception("cannot call SaveStrategy.Location.set"); } }

		// Change the output location.  This is separate from the possibility of just being able to
		// set Location directly because certain save strategies might need to automatically display
		// a dialog if the location is changed, e.g. WebSaveStrategy
		public virtual void ChangeLocation() {}

		// Check parameter path to see if it is a valid location to save to, displaying any
		// ancillary information (e.g., warnings to user about overwriting existing files).
		// Precondition: path != null.  Otherwise obvious, but check anyway to keep from
		// repeating this trivial check in every subclass.  parameter quick tells the strategy
		// whether it's ok to use a cached value, or whether validity must be checked fully on
		// each call (for example, if the directory doesn't exist on the web now, maybe it will
		// in a moment, after the user clicks yes)
		public virtual StrategyStatus Validate(string path, bool quick) {
			// An empty path is rejected as well as null, so subclasses that call the base get NoGo
			// for both.
			if (path == null || path == "") return StrategyStatus.NoGo;
			else return StrategyStatus.Go;
		}

		// Begin saving files.  Equivalent to a constructor for delete-on-demand strategies.
		// Actually creating the directories is done in Create(path), because then we don't
		// have to build a directory tree (to support deleting any empty directories after a
		// cancel).  Instead, test whether that path exists.  Unless the user deletes the
		// directory after calling Begin, we will create them again remember we create.
		public virtual void Begin() {}

		// Finalize saving files.  Equivalent to a destructor/finalizer for delete-on-demand
		// strategies.  This method should also return the string (if any) to display to the
		// user upon a successful save.
		public virtual string Commit() { return ""; }

		// Throw away any memory of open files, sorta like the equivalent to .NET's TextWriter.Close()
		// because TextWriters and Streams in .NET might remember if they've been closed.
		// There was an exception, caused a warning, need to close out anyway
		public virtual void Reset() {
			if (stream_open) {
				// Reset runs during error recovery, so a failing Close is ignored and the flag is
				// still cleared, letting the next CreateStream proceed.
				try { current_stream.Close (); }
				catch {}
				stream_open = false;
			}
		}

		// Final(ish) method to create a stream to path (lowercased).  Only one stream should be open in one
		// thread at any time.  Calls the subclass's implementation (if and) only if appropriate
		// to do so, and sets the record of whether a stream is open.
		public Stream CreateStream(string path) {
			// Returns null rather than throwing when a stream is already open; callers must check.
			// Copy turns this into an exception.
			if(stream_open) return null;
			// Every path is lowercased before the subclass sees it, so "Images\A.PNG" is created
			// as "images\a.png".
			Stream stream = InternalCreateStream(path.ToLower (), this);
			// A subclass may decline by returning null, and the open flag then stays false.
			if(stream == null) return null;
			stream_open = true;
			current_stream = stream;
			return stream;
		}

		// Call CreateStream, and if the stream was created, wrap the stream inside a
		// StreamWriter, and return it.
		public StreamWriter CreateStreamWriter(string path) {
			Stream stream = CreateStream(path);
			if(stream == null) return null;
			// Closing the writer closes the stream, which reports back through StreamClosed and
			// frees the slot.
			return new StreamWriter(stream);
		}
		
		// Should only be called by an inner class
		internal void StreamClosed() {
			// Each stream must call this exactly once from its Close. A call with no stream open
			// throws.
			if(!stream_open) throw new System.ArgumentException ("Subclass closed a stream when no stream is open.");
			stream_open = false;
		}

		// Copy a file from srcpath on the file system to dstpath through this strategy.
		// Throw an exception if a stream is currently open
		public virtual void Copy(string srcpath, string dstpath) {
			// First open the destination file
			Stream outfile = CreateStream (dstpath);
			if (outfile == null)
				throw new System.ArgumentException ("Cannot copy a file when a stream is already open");

			// Then open the source file
			Stream infile = new FileStream (srcpath, FileMode.Open, FileAccess.Read);
			// Now copy the entire file
			byte[] data = new byte[infile.Length];
			// The whole source file is held in memory at once.
			infile.Read (data, 0, data.Length);
			infile.Close ();
			outfile.Write (data, 0, data.Length);
			// Closing the output clears the open flag through StreamClosed, so the next file can
			// be created.
			outfile.Close ();
		} // Copy

	} // SaveStrategy

} // namespace IO

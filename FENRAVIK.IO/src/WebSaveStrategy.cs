using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FENRAVIK.IO.WebDav;
using FENRAVIK.IO.Exceptions;

namespace FENRAVIK.IO {
	/// <summary>
	/// A full, non-quick Validate must run before Begin, because it sets url, conn and
	/// creation_needed.
	/// </summary>
	public class WebSaveStrategy : SaveStrategy {
		bool creation_needed;
		string urlstr;
		string sslPath;
		StrategyStatus status;
		Uri url;
		Connection conn;
		Hashtable created_dirs;
		IWin32Window owner;
		public WebSaveStrategy(IWin32Window owner, string sslPath) {
			Main.Init ();
			this.owner = owner;
			this.sslPath = sslPath;
			// Stays Unknown until a full Validate, so a quick check made earlier never reports Go.
			status = StrategyStatus.Unknown;
		}
		/// <summary>
		/// Pairs with the Main.Init call in the constructor.
		/// </summary>
		~WebSaveStrategy() { Main.Fini (); }

		public override bool LocationIsEditable { get { return true; } }

		// Location is just the URL, a string
		public override string Location { get { return urlstr; } set { urlstr=value; } }


		// Validate:
		// 1) HTTP spec says all DAV URLs end with /, make sure ours does, for uniformity
		// 2) Create a connection from the url
		// 3) GET the directory, to see if it exists
		//		3.1) If it exists, ask them if they want to delete that directory and all
		//			 of its contents before proceeding
		//		3.2) If it exists as a file, ask if they want to delete that file
		//		3.3) If it does not exist, set the flag to create the directory
		// 4) Cache the result, so a quick validation can return it without GETting the URL again
		public override StrategyStatus Validate(string path, bool quick) {
			bool dir_exists, name_exists;
			Uri parenturl = null;
			DialogResult r = DialogResult.None;

			// This is the steady-state display routine, called on each resize, so don't hammer the web
			// server each time
			if(quick) return status;


			try {
				// 1
				if(!path.EndsWith("/")) path+="/";
				url = new Uri (path);

				// 2
				conn = new Connection (url, owner, sslPath);

				// 3
				try {
					conn.DispatchNoBase (ThrowingStrategy.Validate, "GET", "/");
					// If the base directory exists, the parent directory must exist as well,
					// because any directory they enter will have its parent validated, including
					// bases of form http://host/
					if (url.AbsolutePath != "/") {
						// ".." against a URL ending in / gives the parent. For example, /a/b/
						// gives /a/.
						parenturl = new Uri(url, "..");
						conn.DispatchNoBase (ThrowingStrategy.Validate, "GET", parenturl.AbsolutePath);
					}
				}
				catch(CriticalSaveException e) {
					// Get the inner exception
					try {
						// Only a missing path is handled here; any other inner exception leaves
						// Validate. Before parenturl is set, it was the server's root that was missing.
						throw e.Inner;
					} catch (PathNotFoundException) {
						MessageBox.Show ("The parent directory " + (parenturl == null ? "/" : parenturl.AbsolutePath) + " could not be found.  Please check that you entered the URL correctly.", "WebDAV Error");
						return (status = StrategyStatus.Unknown);
					}
				}
				dir_exists=Exists (url.AbsolutePath);
				// For example, /site/ is also tried as /site. Finding it only without the slash
				// means a file holds that name.
				name_exists=Exists (url.AbsolutePath.TrimEnd (new char[]{'/'}));
				if(dir_exists) { // GET succeeded and did not redirect - so a directory exists at that location
					// 3.1
					r = MessageBox.Show ("The directory " + url.AbsolutePath + " already exists on the web server." +
						"  Do you want to first delete that directory and all of its contents before saving?" +
						"  Select No to save without deleting, or select Cancel to enter a different URL.",
						"Directory Exists", MessageBoxButtons.YesNoCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
					if(r == DialogResult.Yes) {
						conn.DispatchNoBase (ThrowingStrategy.Validate, "DELETE", url.AbsolutePath,
						                     new Header ("Depth", "infinity"));
						// The directory is gone after the DELETE, so Begin must recreate it with
						// MKCOL.
						creation_needed=true;
					}
					else if(r == DialogResult.No) {
						// The existing directory is kept and files are written into it.
						creation_needed=false;
					}
					else if(r==DialogResult.Cancel) return (status=StrategyStatus.Unknown);
				}
				else if(name_exists) { // Exists on just adding / to the end, so this will be a file
					// 3.2
					r = MessageBox.Show ("A file already exists at " + url.AbsolutePath + ".  You cannot create a directory" +
						" with that name without first deleting that file.  Do you want to delete?",
						"File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.None,
						MessageBoxDefaultButton.Button1);
					if(r==DialogResult.Yes) {
						conn.DispatchNoBase (ThrowingStrategy.Validate, "DELETE", url.AbsolutePath.TrimEnd (new char[]{'/'}),
						                     new Header ("Depth", "infinity"));
						creation_needed=true;
					}
					else if(r==DialogResult.No) return (status=StrategyStatus.Unknown);
				}
				else creation_needed = true; // 3.3
			} catch (UriFormatException) {
				MessageBox.Show ("The format of that URL is invalid.", "URL Invalid"); return (status=StrategyStatus.NoGo);
			} catch (SaveAbortedException e) {
				MessageBox.Show (e.Text, e.Caption);
				return (status=StrategyStatus.Unknown);
			}
			// 4
			return (status=StrategyStatus.Go);
		} // Validate

		public override void Begin() {
			// MKCOL is sent only when Validate found nothing there or deleted what was there.
			if(creation_needed) conn.DispatchNoBase (ThrowingStrategy.Save, "MKCOL", url.AbsolutePath);
			created_dirs = new Hashtable ();
			// The root key "" marks the base directory as present, so top-level files skip the
			// parent check.
			created_dirs[""]=true;
		} // Begin

		public override string Commit() { conn.Close (); return url.ToString(); }

		public override Stream InternalCreateStream(string path, SaveStrategy strategy) {
			// Callers pass backslash paths, already lowercased by CreateStream; the WebDAV paths
			// use forward slashes.
			path = path.Replace ('\\', '/');
			string parent=Parent(path);
			// If we haven't validated that the parent directory exists, do so
			try {
				if(! created_dirs.Contains (parent)) {
					// A newly created base has no subdirectories yet, so the GET is skipped and
					// MKCOL is sent directly.
					if(creation_needed) throw new PathNotFoundException ("");
					// A missing parent found by this GET, which Save makes critical, falls through to the MKCOL below.
					conn.Dispatch (ThrowingStrategy.Save, "GET", parent);
					// Cached so each parent is checked or created at most once per save.
					created_dirs[parent]=true;
				}
			} catch (DisplayableException e) when (e is PathNotFoundException || (e as OuterSaveException)?.Inner is PathNotFoundException) {
					// The parent's own parent is checked or created first, the same way; the
					// stream made for that is never written or closed, so nothing is sent for it.
					InternalCreateStream (parent.TrimEnd ('/'), strategy);
					conn.Dispatch(ThrowingStrategy.Save, "MKCOL", parent);
					created_dirs[parent]=true;
			}
			return new WebSaveStream (path, conn, this);
		} // InternalCreateStream

		static string Parent(string path) { // convenience
			// Keeps the trailing slash. For example, "img/a.png" gives "img/", and "a.png" gives
			// "".
			if(new Regex("/").IsMatch (path)) return new Regex("/[^/]*$").Replace (path, "/");
			else return "";
		}

		bool Exists(string path) {
			try {
				conn.DispatchNoBase (ThrowingStrategy.Validate, "GET", path);
				return true; // We got no error, so it exists - redirect exceptions shouldn't be caught!
			} catch (CriticalSaveException e) {
				// A missing path or a redirect means nothing exists there; any other error is rethrown
				try { throw e.Inner; }
				catch (PathNotFoundException) { return false; }
				catch (RedirectionException) { return false; }
			}
		} // Exists

	} // class WebSaveStrategy

} // IO namespace

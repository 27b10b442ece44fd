using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FENRAVIK.IO
{

	// A save strategy that implements outputting to disk
	public class DiskSaveStrategy : SaveStrategy
	{
		SaveFileDialog OutputPathSaveDialog;
		
		string path;
		/// <summary>
		/// Folder for the supporting files, derived from the chosen file name in ChangeLocation.
		/// </summary>
		string realpath;
		string realbase;

		// Initialize the save dialog
		public DiskSaveStrategy()
		{
			path = "";
			OutputPathSaveDialog = new SaveFileDialog ();
			OutputPathSaveDialog.DefaultExt = "html";
			OutputPathSaveDialog.Filter = "HTML files (*.html)|*.html|All files|*.*";
			OutputPathSaveDialog.RestoreDirectory = true;
			OutputPathSaveDialog.Title = "Save to disk...";
		}

		public override bool LocationIsEditable { get { return false; } }
		public override string Location { get { return path; } }

		public override void ChangeLocation() {
			if(OutputPathSaveDialog.ShowDialog() == DialogResult.OK) {
				try {
					string newpath = OutputPathSaveDialog.FileName;
					// Returns without changing path if the chosen folder is gone, so Location
					// keeps its earlier value.
					if(!Directory.Exists(Path.GetDirectoryName(newpath))) return;
					// Replaces the last extension with "_files". For example, C:\out\page.html
					// gives C:\out\page_files.
					string newrealpath = new Regex(@"\.[^\.]*$").Replace(newpath, "_files");
						
					// There's something here that already exists
					if (File.Exists(newpath) || Directory.Exists (newrealpath)) {
						// Give a 'there's something overwriteable there' message box
						if (MessageBox.Show("A file or directory associated with the output path you specified" + Environment.NewLine
							+ "already exists.  Do you want to overwrite it?",
							"File or directory exists", MessageBoxButtons.YesNo)
							== DialogResult.No) return;
						// User wants to overwrite it, try to delete everything.  We want to be sure that when we
						// save each file, there are no other file or directory conflicts.  After all, why would the
						// user put the save root where other stuff already is if their goal isn't to overwrite that?
						try { File.Delete (newpath); } catch (IOException) {}
						// IOException on delete is ignored. Leftovers are overwritten later
						// because streams use FileMode.Create and Copy overwrites.
						try { Directory.Delete (newrealpath, true); } catch (IOException) {}
					}

					// Only reached once the overwrite question has passed, so answering No keeps
					// the previous location and its supporting-files folder.
					path = newpath;
					realpath = newrealpath;
					// Strips everything up to the last backslash. For example, C:\out\page_files
					// gives page_files.
					realbase = new Regex(@".*\\").Replace(realpath, "");
				} catch (IOException) {
					// Folder creation errors, abort as if the user clicked...no?
				} catch (UnauthorizedAccessException e) { // This will be an OuterSaveException, but a reportable one
					throw new Exceptions.SaveAbortedException ("Access Denied", e.Message);
				}
			} // ShowDialog().  We do nothing if Cancel was clicked
		} // ChangeLocation


		// When a save begins, create the base output folder
		public override void Begin() {
			// Needs a location to be chosen first. Until then realpath is null, and
			// CreateDirectory throws.
			Directory.CreateDirectory (realpath);
		} // Begin

		public override string Commit() { return path; }

		// Create an output stream to a file on disk
		public override Stream InternalCreateStream(string path, SaveStrategy strategy)
		{
			CreateDirs (path);
			// Every stream is relative to the supporting-files folder, not to the chosen file's
			// own folder.
			return new DiskSaveStream (Path.Combine (realpath,path),strategy);
		} // InternalCreateStream

		// Figure out the subdirectory that the correct file resides in is to be placed in (if necessary) and place the file there
		// overwriting any file that was already there
		// This requires overwriting to be OK (and the user should expect that if more
		// than 0 files already exist at the location, it might wind up overwritten.)
		public override void Copy(string srcpath, string dstpath) {
			CreateDirs (dstpath);
			// Copy bypasses CreateStream, so the name is lowercased here to match files created
			// through streams.
			File.Copy (srcpath, Path.Combine (realpath, dstpath.ToLower ()), true);
		} // Copy

		// Create the directories in a path. After the call, every directory in path will be created.
		// Extant directories will not be recreated
		void CreateDirs(string path) { // path is not possibly-absolute, i.e. path like c:\... is invalid
			// All but the last part are directories. The last part is the file name
			string[] dirparts = Path.GetDirectoryName (path).Split (new char[]{'\\'});
			string currentdir = realpath;
			for(int i=0; i<dirparts.Length; i++) {
				currentdir = Path.Combine (currentdir, dirparts[i]);
				// Only create them if they don't already exist
				if (! Directory.Exists (currentdir)) Directory.CreateDirectory (currentdir);
			}
		} // CreateDirs
	} // class DiskSaveStrategy

} // IO namespace

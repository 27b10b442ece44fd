using System.IO;
using System.Windows.Forms;
using FENRAVIK.IO.Zip;

namespace FENRAVIK.IO {
	public class ZipSaveStrategy : SaveStrategy {
		SaveFileDialog OutputPathSaveDialog;
		
		string path;
		string name; // root directory in the zip file
		ZipFile zf;
		
		public ZipSaveStrategy() {
			path = "";
			OutputPathSaveDialog = new SaveFileDialog ();
			OutputPathSaveDialog.DefaultExt = "zip";
			OutputPathSaveDialog.Filter = "ZIP files (*.zip)|*.zip|All files|*.*";
			OutputPathSaveDialog.RestoreDirectory = true;
			OutputPathSaveDialog.Title = "Save to ZIP file...";
		} // constructor

		public override bool LocationIsEditable { get { return false; } }
		public override string Location { get { return path; } }

		public override void ChangeLocation() {
			if(OutputPathSaveDialog.ShowDialog() == DialogResult.OK) {
				path = OutputPathSaveDialog.FileName;
				// For example, C:\out\site.zip gives "site", so entries go under site\ inside the
				// archive.
				name = Path.GetFileNameWithoutExtension (path);
			}
		}

		public override void Begin() {
			zf = new ZipFile (path, false);
		} // Begin

		/// <summary>
		/// Returns "", so there is no success text to show for a ZIP save.
		/// </summary>
		public override string Commit() { zf.Close(); return ""; }

		public override void Reset() {
			base.Reset(); // Because we override SaveStrategy.Reset, we must call it
			// zf is null until Begin, so a Reset before Begin only resets the base.
			if(zf != null) zf.Close();
		}

		public override Stream InternalCreateStream(string path, SaveStrategy strategy) { // path not . or ..
			// For example, "images\a.png" becomes "site/images/a.png" in the archive: ZIP names use '/'.
			return new ZipSaveStream (Path.Combine (name, path).Replace ('\\', '/'), zf, this);
		} // InternalCreateStream
	} // class ZipSaveStrategy
} // namespace FENRAVIK.IO

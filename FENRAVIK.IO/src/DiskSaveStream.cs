using System.IO;
using FENRAVIK.IO.Exceptions;

namespace FENRAVIK.IO {
	// A stream designed to inform the save strategy of closes, and more or less
	// be a standard filestream.  Reports problems as SaveAbortedExceptions.
	internal class DiskSaveStream : FileStream {
		SaveStrategy strategy;
	
		internal DiskSaveStream(string path, SaveStrategy strategy)
				: base (path, FileMode.Create, FileAccess.ReadWrite) {
			this.strategy=strategy;
		}

		public override void Close() {
			try {
				base.Close ();
				// StreamClosed only runs after base.Close succeeds. On an IOException the open
				// flag stays set for Reset to clear.
				strategy.StreamClosed();
			} catch (IOException e) {
				throw new SaveAbortedException ("Write Error", e.Message);
			}
		}
	} // DiskSaveStream

} // IO namespace

using FENRAVIK.IO.Zip;

namespace FENRAVIK.IO {
	// Part of ZipSaveStrategy.  Wraps a stream (or rather, an ahead-of-time writer) for
	// writing into a ZipFile
	internal class ZipSaveStream : BoringStream {
		ZipFile zf;
		SaveStrategy strategy;
		internal ZipSaveStream(string path, ZipFile zf, SaveStrategy strategy) {
			this.zf=zf;
			this.strategy=strategy;
			// The entry is opened at construction, so each CreateStream starts a new archive
			// entry.
			zf.OpenSubFile (path);
		} // constructor

		public override void Write (byte[] buf, int offset, int count) {
			zf.WriteInSubFile (buf, offset, count);
		}

		public override void Close () {
			// The entry is finished before the strategy is told, so the next stream can only open
			// after this one ends.
			zf.CloseSubFile ();
			strategy.StreamClosed ();
		}
	} // class ZipSaveStream
} // namespace FENRAVIK.IO

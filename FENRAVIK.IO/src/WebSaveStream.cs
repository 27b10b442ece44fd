/*
 * Collects every write in an in-memory buffer, then on Close uploads the buffer in one PUT to the
 * path over the shared connection and tells the owning strategy that its stream is closed.
 */
using System.IO;
using FENRAVIK.IO.WebDav;
using FENRAVIK.IO.Exceptions;

namespace FENRAVIK.IO {
	internal class WebSaveStream : BoringStream {
		string path;
		SaveStrategy strategy;
		Connection conn;
		MemoryStream mem;
		internal WebSaveStream(string path, Connection conn, SaveStrategy strategy) {
			this.path=path;
			this.conn=conn;
			this.strategy=strategy;
			mem=new MemoryStream ();
		}

		public override void Write (byte[] buf, int offset, int count) {
			mem.Write (buf, offset, count);
		}

		public override void Close () {
			mem.Close ();
			// ToArray still returns the buffered bytes after the MemoryStream has been closed.
			byte[] data = mem.ToArray ();
			conn.Dispatch (ThrowingStrategy.Save, "PUT", path, null, data, 0, data.Length);
			strategy.StreamClosed ();
		} // Close
	} // WebSaveStream

} // namespace FENRAVIK.IO

using System.IO;

namespace FENRAVIK.IO
{
	// Stream with agnostic responses to reads and seeks, and with no position.  Intended as a
	// superclass for design consistency for when a stream doesn't quite support some operations.
	// Works just like a Stream or a FileStream, but supports write operations only
	abstract class BoringStream : Stream {
		/// <summary>
		/// Only used to name the concrete subclass in the error messages below, e.g.
		/// "FENRAVIK.IO.WebSaveStream does not support seeking".
		/// </summary>
		string Name { get { return GetType().ToString(); } }

		// normal handling for these fields
		public override bool CanRead { get { return false; } }
		/// <summary>
		/// Subclasses only need Write and Close; every other member does nothing or throws
		/// IOException.
		/// </summary>
		public override bool CanWrite { get { return true; } }
		/// <summary>
		/// Reporting false lets callers that check CanSeek avoid Seek, Length and setting Position,
		/// which all throw.
		/// </summary>
		public override bool CanSeek { get { return false; } }

		// Position is always 0; setting it tries to seek, which errors
		public override long Position { get { return 0; } set { Seek(value, SeekOrigin.Begin); } }

		// Close is virtual, is inherited from Stream.  If you implement Close as I would, do
		// not call base.Close().  .NET defines it as base.Dispose, which will call Close.
		public override void Flush () {}


		// You can't get the length, so this will always errors.
		public override long Length { get { throw new IOException(Name + " does not support getting length"); } }

		// You can't seek, so this always errors
		public override long Seek (long offset, SeekOrigin origin) { throw new IOException(Name + " does not support seeking"); }

		// You can't read, so this always errors
		public override int Read (byte[] buf, int offset, int count) { throw new IOException(Name + " does not support reading"); }

		// You can't do this
		public override void SetLength(long len) { throw new IOException(Name + " does not support setting length"); }
	} // abstract class BoringStream
} // namespace FENRAVIK.IO

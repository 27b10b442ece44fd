/*
 * Writes a zip with the FENRAVIK ZipFile over a file that holds non-zip text, then reads it back
 * with System.IO.Compression and checks entry names in order, today's date, zero external
 * attributes and exact contents. A second test expects opening a missing path with true to throw
 * SaveAbortedException captioned "Write Error".
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using FENRAVIK.IO.Exceptions;
using Xunit;

namespace Tests
{
	public class ZipTests
	{
		[Fact]
		public void ZipFileWritesEntriesThatReadBack()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
			// The old content must not spoil the archive, which must still open and read back.
			File.WriteAllText(path, "not a zip");
			var zf = new FENRAVIK.IO.Zip.ZipFile(path, false);
			zf.OpenSubFile("site/index.html");
			byte[] page = Encoding.ASCII.GetBytes("<html>hello</html>");
			// Two writes split at byte 6 must give one entry holding the whole page.
			zf.WriteInSubFile(page, 0, 6);
			zf.WriteInSubFile(page, 6, page.Length - 6);
			zf.CloseSubFile();
			zf.OpenSubFile("a.txt");
			// Offset 1 and count 2 write only the middle bytes 1 and 2, as checked below.
			zf.WriteInSubFile(new byte[] { 9, 1, 2, 9 }, 1, 2);
			zf.CloseSubFile();
			zf.Close();

			using (ZipArchive zip = ZipFile.OpenRead(path))
			{
				Assert.Equal(new[] { "site/index.html", "a.txt" }, zip.Entries.Select(e => e.FullName));
				foreach (ZipArchiveEntry e in zip.Entries)
				{
					Assert.Equal(DateTime.Today, e.LastWriteTime.Date);
					Assert.Equal(0, e.ExternalAttributes);
				}
				Assert.Equal("<html>hello</html>", new StreamReader(zip.Entries[0].Open()).ReadToEnd());
				MemoryStream mem = new MemoryStream();
				zip.Entries[1].Open().CopyTo(mem);
				Assert.Equal(new byte[] { 1, 2 }, mem.ToArray());
			}
		}

		[Fact]
		public void ZipFileThatCannotOpenAborts()
		{
			string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
			SaveAbortedException e = Assert.Throws<SaveAbortedException>(() => new FENRAVIK.IO.Zip.ZipFile(missing, true));
			Assert.Equal("Write Error", e.Caption);
		}
	}
}

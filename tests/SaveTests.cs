/*
 * Tests the save strategies in a fresh temporary folder holding a three-byte file to copy. Disk
 * saving creates a "name_files" folder next to the page, lowercases relative paths and asks before
 * replacing an existing folder. Zip saving puts entries under a folder named after the archive and
 * allows one open entry at a time. The last test pins which inner save errors turn critical at
 * each stage.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using FENRAVIK.IO;
using FENRAVIK.IO.Exceptions;
using Xunit;

namespace Tests
{
	public class SaveTests
	{
		/// <summary>
		/// Each test gets its own folder, because xUnit makes a new instance of the class per test.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		readonly string png;

		public SaveTests()
		{
			Directory.CreateDirectory(dir);
			png = Path.Combine(dir, "a.png");
			File.WriteAllBytes(png, new byte[] { 1, 2, 3 });
		}

		// types the name into the save dialog and clicks Save
		static Action<Form> SaveAs(string path)
		{
			return f => {
				// The editable combo box is the dialog's file-name field.
				Ui.Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
				Ui.Click("Save")(f);
			};
		}

		[Fact]
		public void DiskSavesIntoTheFilesFolder()
		{
			string page = Path.Combine(dir, "page.html"), files = Path.Combine(dir, "page_files");
			DiskSaveStrategy s = new DiskSaveStrategy();
			Assert.Equal(new[] { "Save to disk..." }, Ui.Answer(s.ChangeLocation, SaveAs(page)));
			Assert.Equal(page, s.Location);
			s.Begin();
			Assert.True(Directory.Exists(files));
			StreamWriter w = s.CreateStreamWriter("index.html");
			w.Write("<html/>");
			w.Close();
			Stream img = s.CreateStream("Images\\A.png");
			img.WriteByte(7);
			img.Close();
			s.Copy(png, "images\\b.png");
			// This stream stays unclosed and Reset comes next, yet its byte is still on disk after
			// Commit, and a stream can be made after Reset.
			s.CreateStream("left.txt").WriteByte(5);
			s.Reset();
			s.CreateStream("after.txt").Close();
			Assert.Equal(page, s.Commit());

			Assert.Equal("<html/>", File.ReadAllText(Path.Combine(files, "index.html")));
			Assert.Equal(new byte[] { 7 }, File.ReadAllBytes(Path.Combine(files, "images", "a.png")));
			Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(files, "images", "b.png")));
			Assert.Equal(new byte[] { 5 }, File.ReadAllBytes(Path.Combine(files, "left.txt")));
		}

		[Fact]
		public void DiskAsksBeforeOverwriting()
		{
			string a = Path.Combine(dir, "a.html"), b = Path.Combine(dir, "b.html"), files = Path.Combine(dir, "a_files");
			Directory.CreateDirectory(files);
			DiskSaveStrategy s = new DiskSaveStrategy();
			// The first pick, b, meets nothing, but a already has a_files, so the overwrite
			// question comes up; answering No keeps b.
			var seen = Ui.Answer(() => { s.ChangeLocation(); s.ChangeLocation(); }, SaveAs(b), SaveAs(a), Ui.Click("No"));
			Assert.Equal("File or directory exists", seen.Last());
			Assert.Equal(b, s.Location);
			s.Begin();
			Assert.True(Directory.Exists(Path.Combine(dir, "b_files")));
			Assert.True(Directory.Exists(files));
			// Answering Yes takes the location and deletes the existing a_files folder.
			Ui.Answer(s.ChangeLocation, SaveAs(a), Ui.Click("Yes"));
			Assert.Equal(a, s.Location);
			Assert.False(Directory.Exists(files));
		}

		[Fact]
		public void ZipSavesUnderAFolderNamedAfterIt()
		{
			string zip = Path.Combine(dir, "site.zip");
			ZipSaveStrategy s = new ZipSaveStrategy();
			Assert.Equal(StrategyStatus.NoGo, s.Validate(null, false));
			Assert.Equal(StrategyStatus.NoGo, s.Validate("", false));
			Assert.Equal(new[] { "Save to ZIP file..." }, Ui.Answer(s.ChangeLocation, SaveAs(zip)));
			Assert.Equal(zip, s.Location);
			s.Begin();
			StreamWriter w = s.CreateStreamWriter("index.html");
			// While index.html is open, a second stream is refused with null and Copy throws.
			Assert.Null(s.CreateStream("other.html"));
			Assert.Throws<ArgumentException>(() => s.Copy(png, "x.png"));
			w.Write("<html/>");
			w.Close();
			s.Copy(png, "Images\\A.png");
			Assert.Equal("", s.Commit());

			using (ZipArchive archive = ZipFile.OpenRead(zip))
			{
				// Entries sit under "site/", named after the archive, with lowercased
				// forward-slash paths.
				Assert.Equal(new[] { "site/index.html", "site/images/a.png" }, archive.Entries.Select(e => e.FullName));
				Assert.Equal("<html/>", new StreamReader(archive.Entries[0].Open()).ReadToEnd());
				Assert.Equal(3, archive.Entries[1].Length);
			}
		}

		[Fact]
		public void ThrowingStrategiesMakeErrorsCriticalAsInitialised()
		{
			InnerSaveException[] errors = { new PathNotFoundException("p"), new AccessDeniedException("Denied", "t"), new RedirectionException("r") };
			// C critical, N not, for PathNotFound, AccessDenied and Redirection
			var table = new[] { Tuple.Create(ThrowingStrategy.Validate, "CNC"), Tuple.Create(ThrowingStrategy.Save, "CCC"), Tuple.Create(ThrowingStrategy.Delete, "NCC") };
			foreach (var row in table)
				for (int i = 0; i < errors.Length; i++)
				{
					OuterSaveException e = (OuterSaveException)Record.Exception(() => errors[i].Hurl(row.Item1));
					Assert.IsType(row.Item2[i] == 'C' ? typeof(CriticalSaveException) : typeof(NonCriticalSaveException), e);
					Assert.Same(errors[i], e.Inner);
					Assert.Equal(errors[i].Caption, e.Caption);
				}
		}
	}
}

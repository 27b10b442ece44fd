/*
 * Builds a two-slide presentation in memory, renders it through each XSLT view loaded from the
 * xslt folder beside the test binaries, and checks the HTML for expected fragments. Render loads
 * the views, picks the named view from Transforms by reflection, passes at most one stylesheet
 * parameter, and strips whitespace between tags so the fragments can be written on one line.
 * Speaker notes must appear only in the handout, and the text-only and outline views must have no
 * images. A last test copies the views without one file and expects a "File Not Found" dialog and
 * a thrown exception.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Xsl;
using OfficeExportWizardAddin;
using Xunit;

namespace Tests
{
	public class ViewTests
	{
		static readonly string Views = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xslt");

		// two slides: a heading, a link, a nested list, a table, a chart, an informative image and a note
		static Presentation Sample()
		{
			// The title, author and description given here are the values the intro index test
			// expects in its title element and paragraphs.
			Presentation doc = new Presentation(null, new MetaInfo(null, "Talk", "Ann", "About cats"));
			Slide one = new Slide(doc, 1);
			one.SlideTitle = "One";
			// The view is expected to render this heading as an h2 whose class comes from
			// PartStyle.
			Heading h = new Heading(one, 2, 1);
			h.Add(new TextRange(h, "Cats"));
			h.PartStyle = new TextStyle("big");
			one.Add(h);
			Paragraph p = new Paragraph(one, "See ");
			p.Add(new LinkRange(p, "this", "http://x/"));
			one.Add(p);
			// List items are expected to nest by level: "b" at level 2 sits inside the item of
			// "a", and the numbered "c" at level 1 starts its own ordered list whose item carries
			// value 4.
			ListBuilder lb = new ListBuilder(null);
			lb.AddItemBulleted(new Paragraph(null, "a"), null, 1);
			lb.AddItemBulleted(new Paragraph(null, "b"), null, 2);
			lb.AddItemNumbered(new Paragraph(null, "c"), null, 1, 4);
			one.Merge(lb.TheLists);
			TableBuilder tb = new TableBuilder(one);
			tb.StartNewRow();
			// The view is expected to render this cell as a th with colspan 2.
			tb.AddCell(new Paragraph(null, "H"), 1, 2, TableData.HeaderType.Explicit);
			one.Add(tb.TheTable);
			InformativeImage img = new InformativeImage(null, "cat", "a long cat");
			// Serial 5 becomes the link target image5.html, and the backslash in the path is
			// expected as a forward slash in the img src.
			img.Serial = "5";
			img.PathName = "images\\a.png";
			one.Add(new ListItem(one, img));
			// A decorative image is expected to render with an empty src and alt.
			one.Add(new DecorativeImage(one, "wavy border"));
			Paragraph note = new Paragraph(one, "secret note");
			// Marked as a speaker note, this text is checked to appear only in the handout.
			note.IsSpeakerNote = true;
			one.Add(note);
			doc.Add(one);
			Slide two = new Slide(doc, 2);
			two.SlideTitle = "Two";
			// From this text the text-only view of slide 2 is expected to make a header cell "Q1"
			// with abbr "first", and data cells whose headers refer to the header ids.
			two.Add(new Chart(two, "Row1: Header1: Q1 Abbr1: first Row2: Header1: Sales Item1: 10"));
			doc.Add(two);
			return doc;
		}

		/// <summary>
		/// Each row gives the view, an optional parameter name and value (a slide number or an
		/// image serial), then fragments that must all appear in the output; slide 1 links forward
		/// to slide2.html, slide 2 links back to slide1-text.html.
		/// </summary>
		[Theory]
		[InlineData("ProcessedToIntroIndex", null, null, "<title>Talk</title>", "<p>Ann</p><p>About cats</p>", "href=\"contents.html\"", "href=\"outline.html\"", "href=\"handout.html\"")]
		[InlineData("ProcessedToIndex", null, null, "<a href=\"slide1.html\">1. One</a>", "<a href=\"slide2.html\">2. Two</a>")]
		[InlineData("ProcessedToTextMostly", "slide", "1", "<h1>One</h1><h2 class=\"big\">Cats</h2>", "<p>See <a href=\"http://x/\">this</a></p>",
			"<ul><li><p>a</p><ul><li><p>b</p></li></ul></li></ul><ol><li value=\"4\"><p>c</p></li></ol>", "<th colspan=\"2\"><p>H</p></th>",
			"<a href=\"image5.html\"><img src=\"images/a.png\" alt=\"cat\"></a>", "<img src=\"\" alt=\"\">", "<a href=\"slide2.html\">Next slide</a>")]
		[InlineData("ProcessedToTextOnly", "slide", "2", "<caption></caption><tr><td></td><th id=\"ID", "abbr=\"first\">Q1</th>",
			"<td headers=\"ID", "<a href=\"slide1-text.html\">Previous slide</a>")]
		[InlineData("ProcessedToImage", "serial", "5", "<img src=\"images/a.png\" alt=\"cat\">", "<p>a long cat</p>", "href=\"slide1.html\"")]
		[InlineData("ProcessedToOutline", null, null, "<h2>1. One</h2>", "<p>See <a href=\"http://x/\">this</a></p>", "<h2>2. Two</h2>")]
		[InlineData("ProcessedToHandout", null, null, "<img src=\"images/a.png\"", "<p>secret note</p>", "<th id=\"ID")]
		public void ViewMakesItsPage(string view, string param, string value, params string[] expected)
		{
			string html = Render(Sample(), view, param, value);
			Assert.StartsWith("<html><head>", html);
			Assert.Contains("<link rel=\"stylesheet\" type=\"text/css\" href=\"styles.css\">", html);
			foreach (string s in expected) Assert.Contains(s, html);
			if (view != "ProcessedToHandout") Assert.DoesNotContain("secret note", html);
			if (view.EndsWith("TextOnly") || view.EndsWith("Outline")) Assert.DoesNotContain("<img", html);
		}

		static string Render(OfficeDocument doc, string view, string param, string value)
		{
			// Load runs before every render; the last test expects it to throw when a view file is
			// missing.
			Transforms.Load(Views);
			XsltArgumentList args = new XsltArgumentList();
			if (param != null) args.AddParam(param, "", value);
			MemoryStream page = new MemoryStream();
			// The view name must match a static property of Transforms exactly; for an unknown
			// name GetProperty returns null and the GetValue call throws.
			doc.Transform((XslTransform)typeof(Transforms).GetProperty(view).GetValue(null), args, page);
			// Only whitespace between tags goes, so "<p>\n  <a" becomes "<p><a" while spaces
			// inside text such as "See " stay.
			return Regex.Replace(Encoding.UTF8.GetString(page.ToArray()), @">\s+<", "><");
		}

		[Theory]
		[InlineData("ProcessedToHandout")]
		[InlineData("ProcessedToOutline")]
		public void WholeDocumentViewsShowSectionsAndSheets(string view)
		{
			// The handout and outline views are expected to show a Word document's title as h1
			// before its section text, and a sheet's name as h2 before its text.
			WordDocument word = new WordDocument(null, new MetaInfo(null, "Lamps", "Ann", null));
			Section section = new Section(word, 1);
			section.Add(new Paragraph(section, "Trim the wick"));
			word.Add(section);
			Spreadsheet book = new Spreadsheet(null, new MetaInfo(null, "Oil", "Ann", null));
			Sheet sheet = new Sheet(book, 1, "Stock");
			sheet.Add(new Paragraph(sheet, "Ten barrels"));
			book.Add(sheet);
			Assert.Contains("<h1>Lamps</h1><p>Trim the wick</p>", Render(word, view, null, null));
			Assert.Contains("<h2>Stock</h2><p>Ten barrels</p>", Render(book, view, null, null));
		}

		[Fact]
		public void LoadWithAMissingViewSaysSoAndThrows()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			// The views are copied to a fresh temp folder so one can be removed without touching
			// the shared xslt folder.
			foreach (string f in Directory.GetFiles(Views)) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
			File.Delete(Path.Combine(dir, "ProcessedToOutline.xslt"));
			Exception thrown = null;
			// The OK step answers the dialog Load opens; Record.Exception keeps the exception so
			// it can be checked after Answer returns.
			var seen = Ui.Answer(() => thrown = Record.Exception(() => Transforms.Load(dir)), Ui.Click("OK"));
			Assert.Equal(new[] { "File Not Found" }, seen);
			Assert.IsType<FileNotFoundException>(thrown);
		}
	}
}

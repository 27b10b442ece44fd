/*
 * Builds a small two-slide presentation in memory, then either exports it as HTML pages through a
 * save strategy or runs the product-key installer with a given key. Main picks which from the
 * first argument. Export loads the XSLT views, chooses a disk, zip or web strategy and settles its
 * location. It then writes a stylesheet, four index-style pages, two pages per slide and one image
 * page, and commits. Page is the shared step that runs one view over the whole document into a
 * stream the strategy hands out.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Xml.Xsl;
using FENRAVIK.IO;
using FENRAVIK.IO.Exceptions;
using MELDATIA.Licensing;
using OfficeExportWizardAddin;

// Plays the part of the wizard that called these libraries:
//   Example.exe export disk|zip|<URL> [certificate.pem]
//   Example.exe install [product key]
class Program
{
	/// <summary>
	/// Taken from the program's own folder, not the working directory, so the "xslt" views and
	/// placeholder.png are found wherever the program starts.
	/// </summary>
	static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;

	[STAThread]
	static int Main(string[] args)
	{
		// Exit codes are 0 when the work ran through, 1 when nothing was saved or a displayable
		// error stopped the export, and 2 for unrecognised arguments.
		if (args.Length >= 2 && args[0] == "export")
			return Export(args[1], args.Length > 2 ? args[2] : null);
		if (args.Length >= 1 && args[0] == "install")
			return Install(args.Length > 1 ? args[1] : null);
		Console.Error.WriteLine("usage: Example.exe export disk|zip|<URL> [certificate.pem]  or  Example.exe install [product key]");
		return 2;
	}

	static Presentation Build()
	{
		Presentation doc = new Presentation(null, new MetaInfo(null, "Cats", "A. Author", "A short talk about cats."));
		TextStyle title = new TextStyle("title");
		title.Bold = TextStyle.TextEffectStatus.On;
		title.FontColor = new WebColor(0x663300);
		doc.AddStyle(title.Name, title);
		TextStyle quiet = new TextStyle("quiet");
		quiet.Italic = TextStyle.TextEffectStatus.On;
		doc.AddStyle(quiet.Name, quiet);

		Slide one = new Slide(doc, 1);
		one.SlideTitle = "Why cats";
		Heading heading = new Heading(one, 2, 1);
		heading.Add(new TextRange(heading, "Cats at home"));
		heading.PartStyle = title;
		one.Add(heading);
		Paragraph para = new Paragraph(one, "More at ");
		para.Add(new LinkRange(para, "the cat page", "http://www.example.org/cats"));
		para.PartStyle = quiet;
		one.Add(para);
		// With levels 1, 2, 1, "Loudly" nests in a bulleted list under "They purr", and the
		// numbered item starts a second, ordered list, so Merge adds two lists to the slide.
		ListBuilder lb = new ListBuilder(null);
		lb.AddItemBulleted(new Paragraph(null, "They purr"), null, 1);
		lb.AddItemBulleted(new Paragraph(null, "Loudly"), null, 2);
		lb.AddItemNumbered(new Paragraph(null, "They sleep"), null, 1, 1);
		one.Merge(lb.TheLists);
		InformativeImage photo = new InformativeImage(one, "A sleeping cat", "A grey cat asleep on a red cushion.");
		// Export finds this image again by the serial "1" and copies a picture to PathName, so the
		// image page and the copied file share one relative path.
		photo.Serial = "1";
		photo.PathName = "images\\cat.png";
		one.Add(photo);
		doc.Add(one);

		Slide two = new Slide(doc, 2);
		two.SlideTitle = "Numbers";
		// AddCell takes the row span and then the column span, so the header spans both columns of
		// the second row.
		TableBuilder tb = new TableBuilder(two);
		tb.StartNewRow();
		tb.AddCell(new Paragraph(null, "Cats by year"), 1, 2, TableData.HeaderType.Explicit);
		tb.StartNewRow();
		tb.AddCell(new Paragraph(null, "2005"), 1, 1, TableData.HeaderType.Implicit);
		tb.AddCell(new Paragraph(null, "3"), 1, 1);
		two.Add(tb.TheTable);
		two.Add(new Chart(two, "Row1: Header1: Spring Header2: Autumn Abbr2: Aut Row2: Header1: Kittens Item1: 4 Item2: 6"));
		doc.Add(two);
		return doc;
	}

	static int Export(string where, string certificate)
	{
		Presentation doc = Build();
		Transforms.Load(Path.Combine(Here, "xslt"));
		SaveStrategy strategy;
		if (where == "disk") strategy = new DiskSaveStrategy();
		else if (where == "zip") strategy = new ZipSaveStrategy();
		else strategy = new WebSaveStrategy(null, certificate);
		// A typed location takes the argument itself, such as the web URL; otherwise
		// ChangeLocation asks the user, which for disk and zip is a save dialog.
		if (strategy.LocationIsEditable) strategy.Location = where;
		else strategy.ChangeLocation();

		try
		{
			if (strategy.Validate(strategy.Location, false) != StrategyStatus.Go)
			{
				Console.WriteLine("Nothing saved: the location was not taken.");
				return 1;
			}
			strategy.Begin();
			// Closed before the next stream is made, since the zip strategy gives out no second
			// stream while an entry is open.
			StreamWriter css = strategy.CreateStreamWriter("styles.css");
			foreach (TextStyle style in doc.Styles) css.Write(style.ToString());
			css.Close();
			Page(strategy, doc, "index.html", Transforms.ProcessedToIntroIndex, null, null);
			Page(strategy, doc, "contents.html", Transforms.ProcessedToIndex, null, null);
			Page(strategy, doc, "outline.html", Transforms.ProcessedToOutline, null, null);
			Page(strategy, doc, "handout.html", Transforms.ProcessedToHandout, null, null);
			foreach (Slide slide in doc.PartList)
			{
				Page(strategy, doc, "slide" + slide.SlideNum + ".html", Transforms.ProcessedToTextMostly, "slide", slide.SlideNum);
				Page(strategy, doc, "slide" + slide.SlideNum + "-text.html", Transforms.ProcessedToTextOnly, "slide", slide.SlideNum);
			}
			Image photo = doc.FindImageBySerial("1");
			Page(strategy, doc, "image1.html", Transforms.ProcessedToImage, "serial", photo.Serial);
			strategy.Copy(Path.Combine(Here, "placeholder.png"), photo.PathName);
			Console.WriteLine("Saved. " + strategy.Commit());
			return 0;
		}
		catch (DisplayableException e)
		{
			Console.WriteLine(e.Caption + ": " + e.Text);
			strategy.Reset();
			return 1;
		}
	}

	/// <summary>
	/// The value goes in as a string parameter with no namespace, so both the slide number and the
	/// serial work; when param is null, value is never read.
	/// </summary>
	static void Page(SaveStrategy strategy, Presentation doc, string name, XslTransform view, string param, object value)
	{
		XsltArgumentList args = new XsltArgumentList();
		if (param != null) args.AddParam(param, "", value.ToString());
		doc.Transform(view, args, strategy.CreateStream(name));
	}

	// Stands in for the installer host, which Mono's installutil can't be for this installer
	static int Install(string key)
	{
		// The installer reads the key from the "WizardKey" parameter, and the empty Hashtable is
		// the saved state a host would pass.
		KeyInserterInstaller installer = new KeyInserterInstaller();
		installer.Context = new InstallContext();
		installer.Context.Parameters["WizardKey"] = key;
		installer.Install(new Hashtable());
		Console.WriteLine("Install returned.");
		return 0;
	}
}

/*
 * Unit tests that pin the document model's behaviour. They cover printing a presentation as text,
 * when parts count as empty, and finding images nested inside list items. They also cover how
 * ListBuilder nests items and switches between bulleted and numbered lists, and how TableBuilder
 * applies spans and header kinds. The chart test parses a chart's text form and round-trips it
 * through text and a DataTable, including resizing. The last test checks that TextStyle writes
 * CSS, compares styles and keeps paired effects apart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using OfficeExportWizardAddin;
using Xunit;
using static OfficeExportWizardAddin.TextStyle;

namespace Tests
{
	public class DocumentTests
	{
		/// <summary>
		/// Row1 gives the category headers, with "first" as the first one's abbreviation; Row2 is
		/// one series labelled Sales with one item per category.
		/// </summary>
		const string ChartText = "Row1: Header1: Q1 Abbr1: first Header2: Q2 Row2: Header1: Sales Item1: 10 Item2: 20";

		[Fact]
		public void PresentationPrintsAndFindsNestedImages()
		{
			Presentation doc = new Presentation(null, new MetaInfo(null, "Talk", "Ann", null));
			Slide one = new Slide(doc, 1);
			one.SlideTitle = "One";
			one.Add(new Paragraph(one, "Hello"));
			doc.Add(one);
			Slide two = new Slide(doc, 2);
			two.Add(new Break(two));
			two.Add(new Anchor(two, "a"));
			doc.Add(two);
			string nl = Environment.NewLine;
			// Comments prints empty when null. "Hello" ends with no newline, so "Slide 2" follows
			// it directly, and the break and anchor add no text.
			Assert.Equal("Title: Talk" + nl + "Author: Ann" + nl + "Comments: " + nl + nl + "Slide 1 : One" + nl + "Hello"
				+ "Slide 2 : " + nl, doc.ToString());

			// Whitespace-only text is empty, but a link with empty text is not; an image with a
			// long description is not empty, and a slide with only a break and an anchor is.
			Assert.True(new TextRange(null, " ").IsEmpty());
			Assert.False(new LinkRange(null, "", "http://x/").IsEmpty());
			Assert.True(new Image().IsEmpty());
			Assert.True(new WordArt().IsEmpty());
			Assert.False(new InformativeImage(null, "", "long").IsEmpty());
			Assert.True(two.IsEmpty());
			Assert.False(doc.IsEmpty());

			// The image sits two ListItems deep, so FindImageBySerial has to search nested parts;
			// it returns the same instance, or null for an unknown serial.
			InformativeImage img = new InformativeImage(null, "A cat");
			img.Serial = "7";
			ListItem item = new ListItem(null, img);
			two.Add(new ListItem(two, item));
			Assert.Same(img, doc.FindImageBySerial("7"));
			Assert.Null(doc.FindImageBySerial("8"));

			Paragraph p = new Paragraph(null, "Read ");
			p.Add(new LinkRange(p, "the log", "http://lights.example/log"));
			p.Add(new LinkRange(p, " and charts", "http://lights.example/charts"));
			p.Add(new Break(p));
			p.Add(new Break(p));
			p.Add(new TextRange(p, "x"));
			p.Add(new TextRange(p, "y"));
			// Six is pinned for the initial text plus six added parts, so any change in how
			// adjacent parts combine shows here.
			Assert.Equal(6, p.Count);
		}

		[Fact]
		public void ListBuilderNestsAndSwitchesLists()
		{
			TextStyle indent = new TextStyle("indent");
			ListBuilder lb = new ListBuilder(indent);
			// Trace: "a" opens a bulleted list, and the empty item at the same level is not kept
			// (ul.Count is 1). "a.1" nests as a bulleted list at a[1]. Numbered "b" switches kind,
			// which opens a second, ordered list.
			lb.AddItemBulleted(new Paragraph(null, "a"), null, 1);
			lb.AddItemBulleted(new Paragraph(null, ""), null, 1);
			lb.AddItemBulleted(new Paragraph(null, "a.1"), null, 2);
			lb.AddItemNumbered(new Paragraph(null, "b"), null, 1, 1);
			// Level 3 straight after level 1 skips level 2, so a filler item carrying the
			// builder's style is put between b and the item numbered 4.
			lb.AddItemNumbered(new Paragraph(null, "b.1.1"), null, 3, 4);

			Assert.Equal(2, lb.TheLists.Count);
			UnOrderedList ul = Assert.IsType<UnOrderedList>(lb.TheLists[0]);
			Assert.Equal(1, ul.Count);
			ListItem a = (ListItem)ul[0];
			Assert.Equal("a", a[0].ToString());
			Assert.Equal("a.1", ((OfficeParts)Assert.IsType<UnOrderedList>(a[1])[0])[0].ToString());

			OrderedList ol = Assert.IsType<OrderedList>(lb.TheLists[1]);
			ListItem b = (ListItem)ol[0];
			Assert.Equal(1, b.ItemNumber);
			ListItem gap = (ListItem)((OfficeParts)b[1])[0];
			Assert.Same(indent, gap.PartStyle);
			ListItem deep = (ListItem)((OfficeParts)gap[0])[0];
			Assert.Equal(4, deep.ItemNumber);
			Assert.Equal("b.1.1", deep[0].ToString());
		}

		[Fact]
		public void TableBuilderBuildsRowsWithHeadersAndSpans()
		{
			TableBuilder tb = new TableBuilder();
			tb.StartNewRow();
			tb.AddCell(new Paragraph(null, "Head"), 1, 2, TableData.HeaderType.Explicit);
			tb.StartNewRow();
			// The arguments are row span then column span, and the header kind defaults to None; a
			// null paragraph gives an empty cell whose Parent is still the row.
			tb.AddCell(new Paragraph(null, "x"), 2, 1);
			tb.AddCell(null, 1, 1);
			Table t = tb.TheTable;
			Assert.Equal(2, t.Count);
			TableData head = (TableData)((TableRow)t[0])[0];
			Assert.Equal(TableData.HeaderType.Explicit, head.Header);
			Assert.Equal(2, head.ColSpan);
			TableRow row = (TableRow)t[1];
			Assert.Equal(2, row.Count);
			Assert.Equal(2, ((TableData)row[0]).RowSpan);
			Assert.Equal(TableData.HeaderType.None, ((TableData)row[0]).Header);
			Assert.Same(row, row[0].Parent);
			Assert.True(row[1].IsEmpty());
		}

		[Fact]
		public void ChartReadsTextAndTables()
		{
			Chart c = new Chart(null, ChartText);
			Assert.Equal(2, c.CategoryCount);
			Assert.Equal("first", c.Categories[0].abbr);
			Assert.Equal("Sales", c.Serieses[0].Label.ToString());
			DataItem item = c.Serieses[0].DataItems[1];
			Assert.Equal("20", item.ToString());
			// Each item's headers value lists the category id and then the series label id, each
			// preceded by a space.
			Assert.Equal(" " + c.Categories[1].id + " " + c.Serieses[0].Label.id, item.headers);

			// Reading ToWebText back gives the same text and keeps the abbreviation.
			Chart back = new Chart(null, c.ToWebText());
			Assert.Equal(c.ToWebText(), back.ToWebText());
			Assert.Equal("first", back.Categories[0].abbr);

			DataTable fleet = new Chart("Fleet", "Boats by port", 2, 3, null).ToDataTable();
			Assert.Equal(3, fleet.Rows.Count);
			// The table has one row for the categories plus one per series, and one label column
			// plus one per category, so 3 by 4 means two series and three categories.
			Assert.Equal(4, fleet.Columns.Count);

			DataTable dt = c.ToDataTable();
			Assert.Equal("Q2", dt.Rows[0][2]);
			dt.Rows[1][1] = "11";
			// Loading the edited table changes the value and keeps the abbreviation, which the
			// table does not carry.
			c.LoadDataFromDataTable(dt);
			Assert.Equal("11", c.Serieses[0].DataItems[0].ToString());
			Assert.Equal("first", c.Categories[0].abbr);

			// a series row shorter than the categories, then a column and a row added to its table
			Chart sparse = new Chart(null, "Row1: Header1: Q1 Header2: Q2 Row2: Header1: Sales Item1: 10");
			DataTable grown = sparse.ToDataTable();
			Assert.Equal("10", grown.Rows[1][1]);
			grown.Columns.Add("Category 2");
			grown.Rows[0][3] = "Q3";
			grown.Rows.Add("Costs", "1", "2", "3");
			sparse.LoadDataFromDataTable(grown);
			Assert.Equal("Q3", sparse.Categories[2].ToString());
			// The Sales row had no second value, so its item comes back empty; the added column
			// and row become a third category and a second series.
			Assert.Equal("", sparse.Serieses[0].DataItems[1].ToString());
			Assert.Equal("3", sparse.Serieses[1].DataItems[2].ToString());

			// Growing adds a "Category" header and a "Series 1" label and fills every series to
			// the category count; shrinking back keeps the first value "11".
			c.CategoryCount = 3;
			c.SeriesCount = 2;
			Assert.Equal("Category", c.Categories[2].ToString());
			Assert.Equal(3, c.Serieses[0].DataItems.Count);
			Assert.Equal("Series 1", c.Serieses[1].Label.ToString());
			Assert.Equal(3, c.Serieses[1].DataItems.Count);
			c.CategoryCount = 1;
			c.SeriesCount = 1;
			Assert.Equal("11", c.Serieses[0].DataItems[0].ToString());
			Assert.Single(c.Serieses[0].DataItems);
			Assert.False(c.IsEmpty());
		}

		[Fact]
		public void TextStyleWritesCssComparesAndPairsEffects()
		{
			TextStyle s = new TextStyle("title");
			s.FontColor = new WebColor(0x0000FF);
			s.FontName = "Tahoma";
			s.FontSize = 12;
			s.Bold = TextEffectStatus.On;
			s.Align = TextAlignStatus.center;
			string nl = Environment.NewLine;
			string rest = "\tfont-family: \"Tahoma\", sans-serif;" + nl + "\tfont-size: 12pt;" + nl
				+ "\tfont-weight: bold;" + nl + "\ttext-align: center;" + nl + "}" + nl;
			// Each set property sits on its own tab-indented line inside the class block; 0x0000FF
			// is written as #FF0000, and the Print mode drops the colour line.
			Assert.Equal(".title" + nl + "{" + nl + "\tcolor: #FF0000;" + nl + rest, s.ToString());
			Assert.Equal(".title" + nl + "{" + nl + rest, s.ToString(StyleOutputMode.Print));

			TextStyle copy = new TextStyle(s, "other");
			// The copy has a new name yet is equal and hashes alike, so the name is not part of
			// equality.
			Assert.True(copy == s);
			Assert.Single(new HashSet<TextStyle> { s, copy });
			copy.Italic = TextEffectStatus.Off;
			Assert.True(copy != s);
			// Difference keeps only Italic, which differs, and leaves the rest unset: None, null
			// or -1.
			TextStyle diff = copy.Difference(s, "d");
			Assert.Equal(TextEffectStatus.Off, diff.Italic);
			Assert.Equal(TextEffectStatus.None, diff.Bold);
			Assert.Null(diff.FontColor);
			Assert.Equal(-1, diff.FontSize);

			s.Shadow = TextEffectStatus.On;
			// Turning Emboss on switches Shadow Off, and turning SubScript on returns SuperScript
			// to None.
			s.Emboss = TextEffectStatus.On;
			Assert.Equal(TextEffectStatus.Off, s.Shadow);
			s.SuperScript = TextEffectStatus.On;
			s.SubScript = TextEffectStatus.On;
			Assert.Equal(TextEffectStatus.None, s.SuperScript);
			Assert.Contains("vertical-align: sub;", s.ToString());
		}
	}
}

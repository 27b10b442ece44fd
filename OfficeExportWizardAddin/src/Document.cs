/*
 * Defines node types for an exported document tree: paragraph and heading text containers, a
 * numbered section that groups parts, and presentation and spreadsheet documents. Each constructor
 * hands its parent part to the base class. The parameterless ones pass a null parent, which gives
 * XmlSerializer the public default constructor it needs.
 */
using System;
using System.Xml.Serialization;

namespace OfficeExportWizardAddin {
    public class Paragraph : TextRangeContainer {
	public Paragraph(OfficePart parent) : base(parent) { }
	public Paragraph() : base(null) { }
	public Paragraph(OfficePart parent, string s) : base(parent, s) { }
    }

    public class Heading : TextRangeContainer {
	/// <summary>
	/// Level and Num serialize as XML attributes, not child elements, and stay 0 unless a
	/// constructor sets them.
	/// </summary>
	[XmlAttribute]
	public int Level = 0;
	[XmlAttribute]
	public int Num = 0;
	public Heading(OfficePart parent) : base(parent) { }
	public Heading() : this(null) { }
	public Heading(OfficePart parent, string s) : base(parent, s) { }
	public Heading(OfficePart parent, int level, int num) : base(parent) { Level = level; Num = num; }
    }

    public class Section : OfficeParts {
	private int _number;

	public Section() : this(0) { }

	public Section(int num) : this(null, num) { }

	public Section(OfficePart parent, int num) : base(parent) { Number = num; }

	[XmlAttribute]
	public int Number {
	    get { return _number; }
	    set { _number = value; }
	}

	/// <summary>
	/// Puts a header line before the base text, so section 3 prints "Section 3", a newline, then
	/// its contents.
	/// </summary>
	public override string ToString() {
	    return "Section " + Number + Environment.NewLine + base.ToString();
	}
    }

    public class Presentation : OfficeDocument {
	public Presentation(OfficePart parent) : base(parent) { }
	public Presentation() : this(null) { }
	public Presentation(OfficePart parent, MetaInfo m) : base(parent, m) { }
    }

    public class Spreadsheet : OfficeDocument {
	public Spreadsheet(OfficePart parent) : base(parent) { }
	public Spreadsheet() : this(null) { }
	public Spreadsheet(OfficePart parent, MetaInfo m) : base(parent, m) { }
    }
}

/*
 * A slide node that holds its content parts together with a slide number, a title and a layout,
 * all three serialized as XML attributes. Its ToString puts a header line before the text of its
 * children.
 */
using System;
using System.Xml.Serialization;

namespace OfficeExportWizardAddin{
public class Slide : OfficeParts {

/// <summary>
/// NoLayout is -1, so Blank is 0 and each later value counts up from there; a new slide starts with
/// NoLayout.
/// </summary>
public enum SlideLayouts {
	NoLayout = -1,
	Blank,
	Title,
	SingleRegion,
	TitleAndSingleRegion,
	TitleAndLeftRightHalves,
	TitleAndLeftRightHalvesLeftSplit, 
	TitleAndLeftRightHalvesRightSplit, 
	TitleAndUpDownHalves,
	TitleAndUpDownHalvesUpSplit, 
	TitleAndUpDownHalvesDownSplit, 
	TitleAndQuadrants
}

	private int _slideNum= 0;
	private SlideLayouts _layout = SlideLayouts.NoLayout;

	private string _slideTitle = "";

	public Slide(OfficePart parent) : base(parent){
	}

	public Slide() : this(null){
	}

	public Slide(OfficePart parent, int slideNumber) : this(parent){
		SlideNum = slideNumber;
	}

	[XmlAttributeAttribute]
	public int SlideNum {
		get{return(_slideNum);}
		set{_slideNum = value;}
	}

	[XmlAttributeAttribute]
	public SlideLayouts Layout {
		get{return(_layout);}
		set{_layout = value;}
	}
	[XmlAttributeAttribute]
	public string SlideTitle {
		get{return(_slideTitle);}
		set{_slideTitle = value;}
	}
	/// <summary>
	/// The header has the form "Slide 3 : Title", followed by a newline and the text of the
	/// children.
	/// </summary>
	public override string ToString(){
		string s = "Slide " + SlideNum.ToString() + " : " +
			SlideTitle.ToString() + Environment.NewLine + base.ToString();
		return(s);
	}
}

} //namespace OfficeExportWizardAddin

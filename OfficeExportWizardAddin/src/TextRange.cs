/*
 * A run of plain text that holds a single string. ToString returns that string, and it counts as
 * empty when the string is only whitespace.
 */
using System;
using System.Xml.Serialization;

namespace OfficeExportWizardAddin{

[XmlIncludeAttribute(typeof(Break))]
[XmlIncludeAttribute(typeof(LinkRange))]
[XmlIncludeAttribute(typeof(Anchor))]
public class TextRange : OfficePart{

	private string _textRangeContent="";
	public TextRange(OfficePart parent) : base(parent){
	}

	public TextRange() : this(null){
	}

	public TextRange(OfficePart parent, string s) :this(parent){
		TextRangeContent = s;
	}

	public string TextRangeContent {
		get{return(_textRangeContent);}
		set{_textRangeContent = value;}
	}

	public override String ToString(){
		return(TextRangeContent);
	}

    /// <summary>
    /// For example, content of "  " counts as empty while " a" does not.
    /// </summary>
    public override Boolean IsEmpty(){
		if(TextRangeContent.Trim().Length > 0)
			return(false);
		else
        	return(true);
    }
}

} //namespace OfficeExportWizardAddin

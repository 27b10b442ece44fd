/*
 * A worksheet node that groups its content parts under a sheet number and title, both stored as
 * XML attributes.
 */
using System;
using System.Xml.Serialization;

namespace OfficeExportWizardAddin{
public class Sheet : OfficeParts {

	private int _sheetNum = 0;

	private string _sheetTitle = "";

	public Sheet(OfficePart parent) : base(parent){
	}

	public Sheet() : this(null){
	}

	public Sheet(OfficePart parent, int worksheetNumber) : this(parent){
		SheetNum = worksheetNumber;
	}

    public Sheet(OfficePart parent, int worksheetNumber, String worksheetTitle) : this(parent, worksheetNumber){
        SheetTitle = worksheetTitle;
    }

	[XmlAttributeAttribute]
	public int SheetNum {
		get{return(_sheetNum);}
		set{_sheetNum = value;}
	}
	[XmlAttributeAttribute]
	public string SheetTitle {
		get{return(_sheetTitle);}
		set{_sheetTitle = value;}
	}

	/// <summary>
	/// For example, sheet 2 titled "Totals" gives "Sheet 2 : Totals", then a newline, then the text
	/// of its children.
	/// </summary>
	public override string ToString(){
		string s = "Sheet " + SheetNum.ToString() + " : " +
			SheetTitle + Environment.NewLine + base.ToString();
		return(s);
	}
}

} //namespace OfficeExportWizardAddin

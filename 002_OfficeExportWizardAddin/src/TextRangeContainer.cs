using System;
using System.Xml.Serialization;

namespace OfficeExportWizardAddin{
[XmlIncludeAttribute(typeof(Paragraph))]
[XmlIncludeAttribute(typeof(Heading))]
public class TextRangeContainer : OfficeParts{
	public TextRangeContainer(OfficePart parent) : base(parent){
	}

	public TextRangeContainer() : this(null){
	}

	public TextRangeContainer(OfficePart parent, String s): base(parent){
		Add(new TextRange(this, s));
	}

    public void Add(TextRange tr){
		if(tr != null){
			if((Count > 1) && (tr.GetType() == this[Count-1].GetType()) &&
					(tr.PartStyle == this[Count-1].PartStyle)){
				// append TextRangeContent to previous TextRange,
				// avoid proliferation of Run Elements.
				TextRange tc = (this[Count-1] as TextRange);
				if(tc != null)
					tc.TextRangeContent += tr.TextRangeContent;
			}else{
				base.Add(tr);
			}
		}
    }
}

} //namespace OfficeExportWizardAddin

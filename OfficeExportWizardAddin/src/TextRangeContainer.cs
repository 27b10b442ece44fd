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
			if((Count > 1) && (tr.GetType() == typeof(TextRange)) && (tr.GetType() == this[Count-1].GetType()) &&
					(tr.PartStyle == this[Count-1].PartStyle)){
				// append plain TextRangeContent to previous plain TextRange,
				// avoid proliferation of Run Elements; links, anchors and breaks stay apart.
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

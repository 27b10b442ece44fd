/*
 * Special text runs. Break and Anchor always report themselves as empty, and Anchor carries a name
 * as an XML attribute. LinkRange pairs its text with a URL attribute and counts as content if
 * either one has non-whitespace characters.
 */
using System;
using System.Xml.Serialization;

namespace OfficeExportWizardAddin{
public class Break : TextRange{
	public Break(OfficePart parent) : base(parent){
	}

    public Break() : this(null){
	}

    /// <summary>
    /// Because a Break is always empty, a container that holds only breaks is empty too.
    /// </summary>
    public override Boolean IsEmpty(){
		return(true);
	}
}

public class Anchor : TextRange{
	private string _name;
	public Anchor(OfficePart parent, string name) : base(parent){
		Name = name;
	}

	public Anchor() : this(null, ""){
	}

    public override Boolean IsEmpty(){
		return(true);
	}
	[XmlAttributeAttribute]
	public string Name {
		set{_name = value;}
		get{return(_name);}
	}
}

public class LinkRange : TextRange{

	private string _URL = "";
	public LinkRange(OfficePart parent) : base(parent){
	}

	public LinkRange() : this(null){
	}

	public LinkRange(OfficePart parent, string s, string url) :this(parent){
		TextRangeContent = s;
		URL = url;
	}

	[XmlAttributeAttribute]
	public string URL {
		get{return(_URL);}
		set{_URL = value;}
	}

	/// <summary>
	/// A link with a URL but no text still counts as content.
	/// </summary>
	public override bool IsEmpty(){
		if(URL.Trim().Length > 0)
			return(false);
		else
			return(base.IsEmpty());
	}
	
}

} //namespace OfficeExportWizardAddin

/*
 * Carries a document's title, author and comments as strings. It takes no part in content: it
 * always reports itself as empty, and ToString prints the three values on labelled lines.
 */
using System;

namespace OfficeExportWizardAddin{
public class MetaInfo : OfficePart{
	private String _title = "";
	private String _author = "";
	private String _comments = "";

	public MetaInfo(OfficePart parent): base(parent){
	}

	public MetaInfo() : this(null){
	}

	public MetaInfo(OfficePart parent, String title, String author, String comments): base(parent){
		// A null argument becomes "", but the setters below accept null unchanged.
		_title=title == null? "" : title;
		_author=author == null? "" : author;
		_comments=comments == null? "" : comments;
	}

	/// <summary>
	/// Because this always returns true, OfficeParts.IsEmpty treats metadata as having no content.
	/// </summary>
	public override bool IsEmpty(){
		return(true);
	}

	public String Title {
		set{_title = value;}
		get{return(_title);}
	}

	public String Author {
		set{_author = value;}
		get{return(_author);}
	}

	public String Comments {
		set{_comments = value;}
		get{return(_comments);}
	}

	public override String ToString(){
			String s = "Title: " + Title + Environment.NewLine +
			"Author: " + Author + Environment.NewLine +
			"Comments: " + Comments + Environment.NewLine;
		return(s);
	}
}

} //namespace OfficeExportWizardAddin

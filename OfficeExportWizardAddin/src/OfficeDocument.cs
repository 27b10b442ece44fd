/*
 * Base for exported documents. It owns a MetaInfo that is linked back to it, and a table of
 * TextStyles keyed by name.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml.Serialization;

namespace OfficeExportWizardAddin{

[XmlIncludeAttribute(typeof(Presentation))]
[XmlIncludeAttribute(typeof(WordDocument))]
[XmlIncludeAttribute(typeof(Spreadsheet))]
public abstract class OfficeDocument : OfficeParts{

	private MetaInfo _meta = null;
	private Hashtable _styles = new Hashtable();

	public OfficeDocument(OfficePart parent): base(parent){
		Meta = new MetaInfo(this);
	}

	/// <summary>
	/// Chains to a null parent, so this constructor also creates a fresh MetaInfo.
	/// </summary>
	public OfficeDocument() : this(null){
	}

	/// <summary>
	/// If m is null, Meta stays null and no parent link is set.
	/// </summary>
	public OfficeDocument(OfficePart parent, MetaInfo m): base(parent){
		Meta = m;
	}

	public TextStyle GetStyle(string s){
		return((TextStyle)_styles[s]);
	}
	public void AddStyle(string s, TextStyle t){
		// Hashtable.Add throws ArgumentException on a duplicate name, and GetStyle returns null
		// for an unknown one.
		_styles.Add(s, t);
	}
	public void RemoveStyle(string s){
		_styles.Remove(s);
	}
    [XmlIgnoreAttribute]
    public ICollection Styles{
        get{return(_styles.Values);}
    }

	public MetaInfo Meta {
		// Setting Meta also points its Parent at this document.
		set{_meta = value;
			if(_meta != null)
				_meta.Parent = this;
		}
		get{return(_meta);}
	}


	public override string ToString(){
		StringBuilder sb = new StringBuilder();
		sb.Append(Meta);
		sb.Append(Environment.NewLine);
		sb.Append(base.ToString());
		return(sb.ToString());
	}

}

} //namespace OfficeExportWizardAddin

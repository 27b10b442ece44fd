/*
 * Defines one list entry, which is a container of parts carrying an ItemNumber that is serialized
 * as an XML attribute.
 */
using System;
using System.Xml.Serialization;

namespace OfficeExportWizardAddin{
public class ListItem : OfficeParts{

	/// <summary>
	/// Stays -1 unless a number is given; ListBuilder passes 0 for bulleted items.
	/// </summary>
	private Int32 _itemNumber = -1;
	[XmlAttributeAttribute]
	public Int32 ItemNumber {
		set{_itemNumber = value;}
		get{return(_itemNumber);}
	}
	public ListItem(OfficePart parent): base(parent){
		ItemNumber = -1;
	}

	public ListItem() : this(null){
	}

	public ListItem(OfficePart parent, Int32 n): base(parent){
		ItemNumber = n;
	}

	public ListItem(OfficePart parent, OfficePart o): base(parent){
		ItemNumber = -1;
		Add(o);
	}

	public ListItem(OfficePart parent, Int32 n, OfficePart o): base(parent){
        ItemNumber = n;
        Add(o);
    }
}

}

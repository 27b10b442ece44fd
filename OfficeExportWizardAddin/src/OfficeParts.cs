/*
 * The generic container node of the document tree holds child OfficePart objects in an ArrayList.
 * Add reparents each child to this container. The container's text, emptiness and image lookup are
 * all computed by walking the children in order.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml.Serialization;

namespace OfficeExportWizardAddin{

/// <summary>
/// These declare the container subclasses to XmlSerializer so that any of them can appear where an
/// OfficeParts is expected.
/// </summary>
[XmlIncludeAttribute(typeof(TableData))]
[XmlIncludeAttribute(typeof(List))]
[XmlIncludeAttribute(typeof(TextRangeContainer))]
[XmlIncludeAttribute(typeof(ListItem))]
[XmlIncludeAttribute(typeof(OfficeDocument))]
[XmlIncludeAttribute(typeof(Slide))]
[XmlIncludeAttribute(typeof(Sheet))]
[XmlIncludeAttribute(typeof(Section))]
public class OfficeParts : OfficePart{

	public   ArrayList PartList = null;

	public OfficeParts(OfficePart parent): base(parent){
		PartList = new ArrayList();
	}

	public OfficeParts() : this(null){
	}

	public override String ToString(){
		StringBuilder sb = new StringBuilder();
		foreach(OfficePart part in PartList)
			sb.Append(part.ToString());
		return sb.ToString();
	}

	[XmlIgnoreAttribute]
	public OfficePart this[int k] {
		get{return((OfficePart)PartList[k]);}
		set{PartList[k] = value;}
	}
	[XmlIgnoreAttribute]
	public int Count{
		get{return(PartList.Count);}
	}

	/// <summary>
	/// A null part is ignored silently, and Parent is set before the part is stored.
	/// </summary>
	public void Add(OfficePart newPart){
		if(newPart != null){
			newPart.Parent = this;
			PartList.Add(newPart);
		}
	}


	public virtual void Remove(OfficePart part){
		PartList.Remove(part);
	}

	// Throws when oldPart is not in the list or newPart is null; a null is never stored.
	public virtual void Replace(OfficePart oldPart, OfficePart newPart){
		newPart.Parent = this;
		PartList[PartList.IndexOf(oldPart)] = newPart;
	}

	/// <summary>
	/// Each part is added here and reparented to this container, but ops still lists those parts.
	/// </summary>
	public void Merge(OfficeParts ops){
		for(int i=0; i < ops.Count; ++i)
			Add(ops[i]);
	}

	/// <summary>
	/// A container with no children, or only children that are empty, counts as empty. For example,
	/// a container holding just a Break is empty.
	/// </summary>
	public override Boolean IsEmpty(){
		foreach(OfficePart part in PartList){
			if(!part.IsEmpty())
				return(false);
		}
		return(true);
	}

	/// <summary>
	/// Searches depth first in list order and returns the first Image whose Serial matches, or
	/// null.
	/// </summary>
	public Image FindImageBySerial(String serial){
		foreach(OfficePart part in PartList){
			if(part is Image){
				Image image = part as Image;
				if(image.Serial == serial)
					return(image);
			}else if(part is OfficeParts){
				OfficeParts ops = part as OfficeParts;
				Image image = ops.FindImageBySerial(serial);
				if(image != null)
					return(image);
			}
		}
		return(null);
	}


}

} //namespace OfficeExportWizardAddin

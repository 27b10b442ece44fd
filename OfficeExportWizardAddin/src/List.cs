/*
 * Builds nested bulleted and numbered lists from a flat run of items that each name a nesting
 * level. ListBuilder keeps a stack of open List objects whose depth is the current level. Each add
 * call walks that stack one level per pass until it matches the requested level, then appends a
 * ListItem that wraps the body. Top-level lists collect in TheLists, and every nested list lives
 * inside a ListItem of its enclosing list.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace OfficeExportWizardAddin{
/// <summary>
/// These attributes let XmlSerializer write and read both subclasses wherever a List is declared.
/// </summary>
[XmlIncludeAttribute(typeof(UnOrderedList))]
[XmlIncludeAttribute(typeof(OrderedList))]
public class List : OfficeParts{

	public List(OfficePart parent) : base(parent){
	}

	public List() : this(null){
	}

}

public class UnOrderedList : List{
    public UnOrderedList(OfficePart parent) : base(parent){
    }
	public UnOrderedList() : this(null){
	}
}

public class OrderedList : List{
    public OrderedList(OfficePart parent) : base(parent){
    }
	public OrderedList() : this(null){
	}
}


public class ListBuilder{

	/// <summary>
	/// Holds the open lists with the innermost on top; its Count is the current level, so a
	/// top-level list is level 1.
	/// </summary>
	private Stack st = null;
	private OfficeParts _theLists = null;
	private TextStyle IndentStyle = null;
	public OfficeParts TheLists {
		get{return(_theLists);}
	}

	public ListBuilder(OfficePart parent, TextStyle indentStyle){
		st = new Stack();
		_theLists = new OfficeParts(parent);
		IndentStyle = indentStyle;
	}

	public ListBuilder(TextStyle indentStyle) : this(null, indentStyle){
	}

	/// <summary>
	/// Each pass of the loop changes the depth by at most one. For example, with an empty stack and
	/// desiredLevel 2, the first pass opens a top-level list (level 1) and the second pass nests a
	/// new list inside a ListItem (level 2).
	/// </summary>
	private void AddItem(OfficePart body, TextStyle style,
			Int32 desiredLevel, Int32 itemNum, Type listType){

		List curList = null;
		Int32 curLevel;
		do{
			try{
				try{
					curLevel = st.Count;
					if(desiredLevel < curLevel){
						st.Pop();
					}
					// Peek throws InvalidOperationException on an empty stack, and the catch below
					// turns that into a new top-level list.
					curList = (List)st.Peek();
	
					curLevel = st.Count;
					// At the right depth but with the other kind of list, that list is closed so
					// that a sibling list of the requested type opens on a later pass.
					if(desiredLevel == curLevel && !curList.GetType().Equals(listType)){
						st.Pop();
					}
	
   	     			curList = (List)st.Peek();
	
					curLevel = st.Count;
	
					if(desiredLevel > curLevel){
						ListItem newIndentedItem = new ListItem(curList);
						newIndentedItem.PartStyle = IndentStyle;
						// The nested list goes into the last existing item; a new item with
						// IndentStyle is used only when the list has no items yet.
						if(curList.Count > 0 ){
							newIndentedItem = (ListItem)curList[curList.Count-1];
						}else{
							curList.Add(newIndentedItem);
						}
						// Uses the constructor that takes a single OfficePart parent.
						ConstructorInfo lstcon = listType.GetConstructor(new Type[]{Type.GetType("OfficeExportWizardAddin.OfficePart, OfficeDocument")});
						List newList = (List)lstcon.Invoke(new object[]{newIndentedItem});
						newIndentedItem.Add(newList);
						st.Push(newList);
	
						curList = newList;
						curLevel = st.Count;
					}
				}catch(System.InvalidOperationException){
					try{
						ConstructorInfo lstcon = listType.GetConstructor(new Type[]{Type.GetType("OfficeExportWizardAddin.OfficePart, OfficeDocument")});
						curList = (List)lstcon.Invoke(new object[]{TheLists});
					}catch(Exception e){
						System.Windows.Forms.MessageBox.Show(e.ToString());
					}
					st.Push(curList);
					TheLists.Add(curList);
				}
			}finally{
				// Recomputes the depth after every path, so the loop condition sees the real
				// level.
				curLevel = st.Count;
				curList = (List)st.Peek();
			}
		}while(curLevel != desiredLevel);

		//	finally, add the new list item
		ListItem newItem = new ListItem(curList);
		newItem.Add(body);
		curList.Add(newItem);
		newItem.PartStyle = style;
		newItem.ItemNumber = itemNum;
	}

	public void AddItemBulleted(OfficePart body, TextStyle style, Int32 desiredLevel){
		if(!body.IsEmpty())
			AddItem(body, style, desiredLevel, 0, Type.GetType("OfficeExportWizardAddin.UnOrderedList, OfficeDocument"));
	}

	public void AddItemNumbered(OfficePart body, TextStyle style, Int32 desiredLevel, Int32 num){
		if(!body.IsEmpty())
			AddItem(body, style, desiredLevel, num, Type.GetType("OfficeExportWizardAddin.OrderedList, OfficeDocument"));
	}
}

} //namespace OfficeExportWizardAddin

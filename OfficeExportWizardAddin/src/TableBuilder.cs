/*
 * Models a table as a Table of TableRow objects that hold TableData cells with row and column
 * spans and a header kind. TableBuilder fills one table in order. StartNewRow opens a row, and
 * each AddCell then appends a cell to that row. The ToString of each of the three node types
 * returns a fixed marker and not the text of its children.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace OfficeExportWizardAddin{
public class Table : OfficeParts {

	public Table() : this(null){
	}

	public Table(OfficePart parent) : base(parent){
	}

	public override string ToString(){
        return("TABLE");
	}
}

public class TableRow : OfficeParts {
	public TableRow() : this(null){
	}

	public TableRow(OfficePart parent) : base(parent){
	}

	public override string ToString(){
        return("TABLEROW");
	}
}

public class TableData : OfficeParts {
    public enum HeaderType{
        None, Implicit, Explicit
    }

	/// <summary>
	/// Chains to the four-argument constructor with spans of 1 and 1; the null part is dropped by
	/// Add.
	/// </summary>
	public TableData() : this(null, null){
	}

	public TableData(OfficePart parent) : this(parent, null, 1, 1){
	}

	public TableData(OfficePart parent, OfficePart thePart) : this(parent, thePart, 1, 1){
	}

    [XmlAttributeAttribute]
    public HeaderType Header = HeaderType.None;
	[XmlAttributeAttribute]
	public int RowSpan;
	[XmlAttributeAttribute]
	public int ColSpan;

	public TableData(OfficePart parent, OfficePart thePart, int rowspan, int colspan) : base(parent){
        Add(thePart);
        RowSpan = rowspan;
        ColSpan = colspan;
	}

    public override string ToString(){
        return("TABLEDATA");
    }
}

public class TableBuilder{

	private Table _theTable=null;
	public Table TheTable {
		get{return(_theTable);}
	}

	public TableBuilder() : this(null){
	}

	public TableBuilder(OfficePart parent){
		_theTable = new Table(parent);
	}

	/// <summary>
	/// Before StartNewRow this is null, and AddCell then throws when it adds the cell to the row.
	/// </summary>
	TableRow _currentRow = null;
	TableData _nextCell = null;

	public void StartNewRow(){
		_currentRow = new TableRow(TheTable);
		TheTable.Add(_currentRow);
	}

	/// <summary>
	/// Returns the pending cell, creating it on first use. Repeated calls return the same instance
	/// until AddCell consumes it, so a caller can prepare the cell in advance.
	/// </summary>
	public TableData NextCell(){
		if(_nextCell == null){
			_nextCell = new TableData(_currentRow);
		}
		return(_nextCell);
	}
	/// <summary>
	/// Completes the pending cell or a new one, appends it to the current row and clears it, so the
	/// next call starts a fresh cell.
	/// </summary>
	public void AddCell(OfficePart body, int rowspan, int colspan, TableData.HeaderType header){
		NextCell();
		if(body != null)
			_nextCell.Add(body);
		_nextCell.RowSpan = rowspan;
		_nextCell.ColSpan = colspan;
		_nextCell.Header = header;
		_currentRow.Add(_nextCell);
		_nextCell = null;
	}

	public void AddCell(OfficePart body, int rowspan, int colspan){
		AddCell(body, rowspan, colspan,TableData.HeaderType.None);
	}
}

} //namespace OfficeExportWizardAddin

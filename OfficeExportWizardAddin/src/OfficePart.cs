/*
 * Models the parts of an exported Office document as an XML-serializable tree. OfficePart is the
 * base, holding a parent link, style, note flags and layout region, and Image, Chart and the
 * described image kinds derive from it. A Chart holds a row of category headers and a list of
 * series, each with a label and one item per category. It can be built from or written to a tagged
 * text form and converted to and from a DataTable. Data items get lazily numbered ids, and each
 * chart cell lists its category and series ids in headers. Transform serializes a part, caches a
 * preprocessed form and applies a caller's XSLT to it, while ColorScheme offers nineteen named
 * sets of colour strings.
 */
using System;


using System.Collections;

using System.Xml;

using System.Xml.XPath;

using System.Xml.Xsl; // for XSLT transform

using System.Xml.Serialization; // for serializing to XML

using System.Drawing;



using System.Drawing.Imaging;



using System.IO;



namespace OfficeExportWizardAddin

{
    /// <summary>
    /// XmlInclude lists the derived types XmlSerializer must know so that members typed as
    /// OfficePart can carry any of them.
    /// </summary>
    [XmlInclude(typeof(OfficeParts))]
    [XmlInclude(typeof(Series))]
    [XmlInclude(typeof(DataItem))]
    [XmlInclude(typeof(Image))]
    [XmlInclude(typeof(Table))]
    [XmlInclude(typeof(TableRow))]
    [XmlInclude(typeof(TextRange))]
    [XmlInclude(typeof(MetaInfo))]
    [XmlInclude(typeof(Chart))] 
	public abstract class OfficePart
	{

        
        #region Enums
        /// <summary>
        /// Values count up from NoRegion = 0, so Title is 1 and QuadrantIV is 11, while NonExistant
        /// is pinned at -1 below them.
        /// </summary>
        public enum LayoutRegions
        {
            NonExistant = -1,
            NoRegion,
            Title,
            SubTitle,
            MainRegion,
            LeftHalf,
            RightHalf,
            UpHalf,
            DownHalf,
            QuadrantI,
            QuadrantII,
            QuadrantIII,
            QuadrantIV
        }
        #endregion
        OfficePart _parent = null;
		TextStyle _style = null;
		bool _isReviewNote = false;
		bool _isSpeakerNote = false;

		LayoutRegions _layoutRegion = LayoutRegions.NoRegion;



        /// <summary>
        /// Holds the preprocessed XML of this part once CreateProcessed has run, and Transform
        /// reuses it instead of serializing again.
        /// </summary>
        byte[] savedbytes = null;

        public OfficePart(OfficePart parent)
        {
            Parent = parent;
        }

        public OfficePart() : this(null) { }

        /// <summary>
        /// Parent is not serialized, so serialization does not follow the link from a child back to
        /// its parent.
        /// </summary>
        [XmlIgnore]
        public OfficePart Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }


		/// <summary>
		/// The TextStyle object itself is not serialized; only its name is written, through Style.
		/// </summary>
		[XmlIgnore]
		 public TextStyle PartStyle
		{
			get
			{
				return _style;
			}
			set
			{
				_style = value;
			}
		}
		 

        /// <summary>
        /// Written as an attribute holding the style's Name, or an empty string when no style is
        /// set.
        /// </summary>
        [XmlAttribute]
        public string Style
        {
            get
            {
                if (_style == null)
                {
                    return "";
                }
                return _style.Name;
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

		[XmlAttribute]
		 public bool  IsReviewNote
		{
			get
			{
				return _isReviewNote;
			}
			set
			{
				 _isReviewNote = value;
			}
		}

		[XmlAttribute]
		 public bool IsSpeakerNote
		{
			get
			{
				return _isSpeakerNote;
			}
			set
			{
				 _isSpeakerNote = value;
			}
		}

		[XmlAttribute]
		 public LayoutRegions LayoutRegion
		{
			get
			{
				return _layoutRegion;
			}
			set
			{
				 _layoutRegion = value;
			}
		}

        /// <summary>
        /// Serializes this part with a serializer built for OfficeDocument and reloads the XML with
        /// whitespace kept. It then runs Transforms.RawToProcessed on the result and stores the
        /// output bytes in savedbytes.
        /// </summary>
        private void CreateProcessed()
        {
            XmlSerializer xml = new XmlSerializer(typeof(OfficeDocument));
            MemoryStream source = new MemoryStream();
            xml.Serialize(source, this);
            // Serialize leaves the stream at its end; without this rewind, Load would read
            // nothing.
            source.Position = 0;
            XmlDocument raw = new XmlDocument();
            raw.PreserveWhitespace = true;
            raw.Load(source);
            MemoryStream processed = new MemoryStream();
            Transforms.RawToProcessed.Transform(raw, null, processed, null);
            savedbytes = processed.ToArray();
        }

		/// <summary>
		/// Each call loads the cached bytes into a new XmlDocument, so one cached result can feed
		/// several stylesheets. The output is buffered in memory and written to outstream without
		/// its first three bytes. outstream is then closed, so the caller cannot write to it
		/// afterwards.
		/// </summary>
		public void Transform(XslTransform trans, XsltArgumentList args, Stream outstream)
		{
            if (savedbytes == null)
            {
                CreateProcessed();
            }
            MemoryStream source = new MemoryStream(savedbytes);
            source.Position = 0;
            XmlDocument processed = new XmlDocument();
            processed.PreserveWhitespace = true;
            processed.Load(source);
			
			
			MemoryStream output = new MemoryStream();
			trans.Transform(processed, args, output, null);
			byte[] result = output.ToArray();
			outstream.Write(result, 3, result.Length - 3);
			outstream.Close();
		}


		#region Overridden methods
		/// <summary>
		/// Each part supplies its own text form and its own test for having no content.
		/// </summary>
		public abstract override string ToString();
        public abstract bool IsEmpty();
		#endregion

	}
    /// <summary>
    /// ImageWithShortDescription, InformativeImage and WordArt each check their own text before
    /// falling back to this class's PathName test. Chart uses a test of its own.
    /// </summary>
    [XmlInclude(typeof(WordArt))]
    [XmlInclude(typeof(ImageWithShortDescription))]
    public class Image : OfficePart
    {


        public Image(OfficePart parent)
            : base(parent)
        {
        }
        public Image()
            : this(null)
        {
        }



        string _serial;
        string _pathName = "";

        OfficePart _textFrame = null;
        [XmlAttribute]
        public bool UseTextFrame = false;



        string _positionDescription = "";


        public string PathName
        {
            get
            {
                return _pathName;
            }
            set
            {
                _pathName = value;
            }
        }


        public OfficePart TextFrame
        {
            get
            {
                return _textFrame;
            }
            set
            {
                _textFrame = value;
            }
        }



        public string PositionDescription
        {
            get
            {
                return _positionDescription;
            }
            set
            {
                _positionDescription = value;
            }
        }

        public string Serial
        {
            get
            {
                return _serial;
            }
            set
            {
                _serial = value;
            }

        }
        #region Overridden Methods

        public override bool IsEmpty()
        {
            // A whitespace-only path counts as empty, so a PathName of "  " gives true.
            if (PathName.Trim().Length > 0)
            {
                return false;
            }
            return true;
			
        }

        public override string ToString()
        {
            return "IMAGE";
        }

        #endregion

		
    }
	
	

	/// <summary>
	/// Categories are header items for the chart's columns, and each Series holds a label and one
	/// item per category. CategoryCount and SeriesCount resize both together.
	/// </summary>
	public class Chart : Image
	{
		public Chart()
			: this(null)
		{
		}
		/// <summary>
		/// Chains to the full constructor with an empty caption and summary and no categories or
		/// series.
		/// </summary>
		public Chart(OfficePart parent)
            : this("", "", 0, 0, parent)
        {
        }

		string _caption = "";
		string _summary = "";
		/// <summary>
		/// These initial values are what the text-parsing constructor starts from; the other
		/// constructors replace them in Init.
		/// </summary>
		public DataItemCollection Categories = new DataItemCollection();
		public SeriesCollection Serieses = new SeriesCollection();
		public Chart(string caption, string summary, int numSeries, int numCategories, OfficePart parent)
			: base(parent)
		{
			Init(caption, summary, numSeries, numCategories, parent);
		}


		/// <summary>
		/// Rebuilds the whole chart: numCategories header items all reading "Category", and
		/// numSeries series each labelled "Series Name" with numCategories empty items. For
		/// example, Init("Sales", "", 2, 3, p) gives 3 category headers and 2 series of 3 empty
		/// cells.
		/// </summary>
		public void Init(string caption, string summary, int numSeries, int numCategories, OfficePart parent)
		{
			Caption = caption;
			Summary = summary;
			Parent = parent;
			Categories = new DataItemCollection("Category", numCategories, true);
			Serieses = new SeriesCollection();
			for (int i = 0; i < numSeries; i++)
			{
				StringDataItem header = new StringDataItem("Series Name");
				header.IsHeader = true;
				Series newSeries = new Series(header, numCategories);
				Serieses.Add(newSeries);
			}
		}

		/// <summary>
		/// Parses the text form that ToWebText writes. The markers sit in a capturing group, so
		/// Regex.Split keeps each marker as its own element followed by the text after it. Each
		/// branch reads that text with tarray[++i], which also skips it in the loop. Blank pieces
		/// between markers match no branch and are ignored.
		/// </summary>
		public Chart(OfficePart parent, string TextChart)
			: base(parent)
		{
			string[] separators = 
				new string[]{@"Row[0-9]+:", @"Item[0-9]+:", @"Header[0-9]+:", @"Abbr[0-9]+:"};
			string patternstring = "(" + separators[0];
            for (int i = 1; i < separators.Length; i++)
            {
                patternstring += "|" + separators[i];
            }
            patternstring += ")";
            System.Text.RegularExpressions.Regex separatorRE =
                new System.Text.RegularExpressions.Regex(patternstring);
			Series currSeries = null;
			Serieses = new SeriesCollection();
			bool isFirstRow = false;
			int currChartColIndex = 0;
			DataItem lastheader = null, currDataItem = null;
			string[] tarray = separatorRE.Split((TextChart == null ? "" : TextChart));
			for (int i = 0; i < tarray.Length; i++)
			{
				string curr = tarray[i].Trim();
				// "Row1:" starts the category row. Any other Row marker closes the series being
				// built and starts a new one, and every row resets the column index.
				if (curr.StartsWith("Row"))
				{
					if (curr.IndexOf("Row1:") >= 0)
					{
						Categories = new DataItemCollection();
						isFirstRow = true;
					}
					else
					{
						if (currSeries != null)
						{
							Serieses.Add(currSeries);
						}
						currSeries = new Series();
						isFirstRow = false;
					}
					currChartColIndex = 0;
				}
				else if (curr.StartsWith("Header"))
				{
					// A Header in the category row adds a category. Anywhere else it becomes the
					// series label and the header that later Items refer to.
					currDataItem = new StringDataItem(tarray[++i].Trim());
					currDataItem.IsHeader = true;
					currDataItem.abbr = "";
					if (isFirstRow)
					{
						Categories.Add(currDataItem);
					}
					else
					{
						currSeries.Label = currDataItem;
						lastheader = currDataItem;
					}
				}
				else if (curr.StartsWith("Item"))
				{
					// Items take their category by position, not by the number in the marker. The
					// text therefore needs a Row1 with at least as many headers as the row has
					// items, and a series Header before them. In "Row1: Header1: Q1 Header2: Q2
					// Row2: Header1: North Item0: 5 Item1: 7", the 7 gets headers " <Q2 id> <North
					// id>".
					currDataItem = new StringDataItem(tarray[++i].Trim());
					currDataItem.headers += " " + Categories[currChartColIndex].id + " " + lastheader.id;
					currSeries.DataItems.Add(currDataItem);
					currChartColIndex++;
				}
				else if (curr.StartsWith("Abbr"))
				{
					// An Abbr applies to the most recently created header or item.
					currDataItem.abbr = tarray[++i].Trim();
				}
			}
			// The last series has no following Row marker to close it, so it is added here.
			if (currSeries != null)
			{
				Serieses.Add(currSeries);
			}
			return;
		}

		/// <summary>
		/// Writes the form the text constructor reads. First comes a Row1 of category Headers, each
		/// followed by an Abbr when it has a non-blank one. Then each series gets one Row, with its
		/// label as Header1 and its items as Item0, Item1 and so on. Categories Q1 and Q2 with a
		/// series North of 5 and 7 give the lines "Row1:", "Header1: Q1 Header2: Q2", "Row2:" and
		/// "Header1: North Item0: 5 Item1: 7", and each content line ends in a space.
		/// </summary>
		public string ToWebText()
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			int headerCount = 0;
			int rowCount = 0;
			if (Categories != null && Categories.Count > 0)
			{
				result.Append("Row" + (++rowCount) + ":" + System.Environment.NewLine);
				foreach (DataItem dataitem in Categories)
				{
					result.Append("Header" + (++headerCount) + ": " + dataitem.ToString() + " ");
					if (dataitem.abbr != null && dataitem.abbr.Trim().Length > 0)
					{
						result.Append("Abbr" + headerCount + ": " + dataitem.abbr + " ");
					}
				}
				result.Append(System.Environment.NewLine);
			}
			foreach (Series series in Serieses)
			{
				result.Append("Row" + (++rowCount) + ":" + System.Environment.NewLine);
				// headerCount is reused here as the item counter and restarts at 0 for each
				// series.
				headerCount = 0;
				result.Append("Header1: " + series.Label.ToString() + " ");
				if (series.Label.abbr != null && series.Label.abbr.Trim().Length > 0)
				{
					result.Append("Abbr1: " + series.Label.abbr + " ");
				}

				foreach (DataItem dataitem in series.DataItems)
				{
					result.Append("Item" + (headerCount++) + ": " + dataitem.ToString() + " ");
				}
				result.Append(System.Environment.NewLine);
			}
			return result.ToString();
		}


        /// <summary>
        /// Any non-blank caption or summary, or any non-empty category or series, makes the chart
        /// non-empty. PathName plays no part here.
        /// </summary>
        public override bool IsEmpty()
        {
            if (Caption.Trim().Length > 0)
			{
				return false;
			}
			if (Summary.Trim().Length > 0)
			{
				return false;
			}
			foreach (DataItem dataitem in Categories)
			{
				if (!dataitem.IsEmpty())
				{
					return false;
				}
			}
			foreach (Series series in Serieses)
			{
				if (!series.IsEmpty())
				{
					return false;
				}
			}

			return true;
        }


		/// <summary>
		/// Lays the chart out as a table. Column 0 holds series labels, and columns 1 to
		/// CategoryCount hold cells. Row 0 holds the category headers with its first cell left
		/// unset, and each series takes one further row. Two categories and one series give a table
		/// of 3 columns and 2 rows.
		/// </summary>
		public System.Data.DataTable ToDataTable()
		{
			
			System.Data.DataTable t = new System.Data.DataTable(Caption);
			t.Columns.Add(new System.Data.DataColumn("Series Name", Type.GetType("System.String")));
            for (int j = 0; j < CategoryCount; j++)
            {
                t.Columns.Add(new System.Data.DataColumn("Category " + j, Type.GetType("System.String")));
			}
			System.Data.DataRow curr = null;
			t.Rows.Add(curr = t.NewRow());

			for (int j = 0; j < CategoryCount; j++)
			{
				curr[j + 1] = Categories[j].ToString();
			}
			
			for (int i = 0; i < SeriesCount; i++)
			{
				t.Rows.Add(curr = t.NewRow());
				curr[0] = this.Serieses[i].Label.ToString();
				// A series parsed from text may hold fewer items than there are categories; its
				// last cells stay empty.
				for (int j = 0; j < CategoryCount && j < Serieses[i].DataItems.Count; j++)
				{
					curr[j + 1] = Serieses[i].DataItems[j].ToString();
				}
			}
			

			return t;
		}
		/// <summary>
		/// Reverses ToDataTable. The table name becomes Caption, row 0 from column 1 on gives the
		/// category headers, and each later row gives a series labelled by its column 0. A table
		/// with category columns needs a row 0. Abbreviations carry over by position from the old
		/// categories, series and items, and the new header items get fresh ids that each cell's
		/// headers then lists.
		/// </summary>
		public void LoadDataFromDataTable(System.Data.DataTable dt)
		{
			Caption = dt.TableName;
			DataItemCollection oldcat = Categories;
			Categories = new DataItemCollection();
			for (int j = 1; j < dt.Columns.Count; j++)
			{
				StringDataItem header = new StringDataItem(dt.Rows[0][j].ToString());
                header.IsHeader = true;
				header.abbr = j - 1 < oldcat.Count ? oldcat[j-1].abbr : "";
				Categories.Add(header);
			}
			SeriesCollection oldser = Serieses;
			Serieses = new SeriesCollection();
			for (int i = 1; i < dt.Rows.Count; i++)
			{
                StringDataItem header = new StringDataItem(dt.Rows[i][0].ToString());
                header.IsHeader = true;
				header.abbr = i - 1 < oldser.Count ? oldser[i-1].Label.abbr : "";
				Series newseries = new Series(header, 0);
				for (int j = 1; j < dt.Columns.Count; j++)
				{
					DataItem datpoint = new StringDataItem(dt.Rows[i][j].ToString());
					datpoint.headers += " " + Categories[j - 1].id + " " + header.id;
					// Rows, columns and items added since ToDataTable have no abbreviation yet.
					datpoint.abbr = i - 1 < oldser.Count && j - 1 < oldser[i-1].DataItems.Count ? oldser[i-1].DataItems[j-1].abbr : "";
					newseries.DataItems.Add(datpoint);
				}
				Serieses.Add(newseries);
			}

		}


		public string Caption
		{
			get
			{
				return _caption;
			}
			set
			{
				_caption = value;
			}

		}

		[XmlAttribute]
		public string Summary
		{
			get
			{
				return _summary;
			}
			set
			{
				_summary = value;
			}

		}

		/// <summary>
		/// A new count rebuilds Categories, keeping the first items and padding with "Category"
		/// headers. Every series is resized the same way, padded with empty cells, and keeps its
		/// label. Going from 2 to 4 adds two headers and two empty cells per series; going from 4
		/// to 2 drops the last two of each.
		/// </summary>
		public int CategoryCount
		{
			get
			{
				return Categories.Count;
			}
			set
			{
				if (value != CategoryCount)
				{
					Categories = new DataItemCollection("Category", Categories, value, true);
					for (int i = 0; i < SeriesCount; i++)
					{
						Serieses[i] = new Series(Serieses[i], value);
					}
				}
			}
		}

		public int SeriesCount
		{
			get
			{
				return Serieses.Count;
			}
			// A different count rebuilds Serieses through SeriesCollection's constructor, passing
			// the current CategoryCount.
			set
			{
				if (value != SeriesCount)
				{
					Serieses = new SeriesCollection(Serieses, value, CategoryCount);
				}
			}
		}

	}

	/// <summary>
	/// An ArrayList whose Add and indexer are typed to DataItem.
	/// </summary>
	public class DataItemCollection : System.Collections.ArrayList
	{
		public DataItemCollection()
		{
		}

		public DataItemCollection(object defaultVal, int capacity, bool isHeader)
			: this(defaultVal, null, capacity, isHeader)
		{
		}

		/// <summary>
		/// Reuses the first items of the old collection, as the same objects, and fills the rest
		/// from DataItemFactory with defaultVal. With 3 old items and capacity 5, the result holds
		/// those 3 and 2 new defaults; with capacity 2, only the first 2 remain. A defaultVal that
		/// the factory does not handle adds nulls.
		/// </summary>
		public DataItemCollection(object defaultVal, DataItemCollection oldCollection, int capacity, bool isHeader)
			: base(capacity)
			{
				int oldCapacity = (oldCollection == null ? 0 : oldCollection.Count);
				for (int i = 0; i < capacity; i++)
				{
					DataItem curr = null;
					if (i < oldCapacity)
					{
						curr = oldCollection[i];
					}
					else
					{
						curr = DataItem.DataItemFactory(defaultVal, isHeader);
					}
					Add(curr);
				}
		}

		public int Add(DataItem newDataItem)
		{
			return base.Add(newDataItem);
		}


		/// <summary>
		/// Hides ArrayList's indexer. Both directions go through IList to the stored object, and
		/// the getter casts it to DataItem.
		/// </summary>
		public new DataItem this[int index]
		{
			set
			{
				((IList)this)[index] = value;
			}
			get
			{
				return (DataItem)((IList)this)[index];
			}
		}

	}
    [XmlInclude(typeof(StringDataItem))]
    [XmlInclude(typeof(RealDataItem))]
    [XmlInclude(typeof(BooleanDataItem))]
    [XmlInclude(typeof(IntegerDataItem))]
    public class DataItem
    {
        public object Content = null;
        public DataItem()
        {
            Content = null;
        }

        /// <summary>
        /// Chooses the item type from the runtime type of arg. null gives an empty string item, and
        /// float and double both give a RealDataItem, so 2.5f becomes 2.5. Any other type, such as
        /// long or decimal, gives null.
        /// </summary>
        public static DataItem DataItemFactory(object arg, bool isHeader)
        {
            DataItem result;

            if (arg == null)
            {
                result = new StringDataItem();
            }
            else if (arg is string)
            {
                result = new StringDataItem((string)arg);
            }
            else if (arg is int)
            {
                result = new IntegerDataItem((int)arg);
            }
            else if (arg is bool)
            {
                result = new BooleanDataItem((bool)arg);
            }
            else if (arg is float || arg is double)
            {
                result = new RealDataItem(Convert.ToDouble(arg));
            }
            else
            {
                result = null;
            }
            if (result != null)
            {
                result.IsHeader = isHeader;
            }
            return result;
        }

        /// <summary>
        /// Content must be non-null here; each subclass's parameterless constructor sets a default
        /// value.
        /// </summary>
        public override string ToString()
        {
            return Content.ToString();
        }

        /// <summary>
        /// Only a null Content counts as empty here, so an IntegerDataItem holding 0 is not empty.
        /// StringDataItem also treats an empty string as empty.
        /// </summary>
        public virtual bool IsEmpty()
        {
            if (Content == null)
            {
                return true;
            }
            return false;
        }

        bool _isHeader = false;
        [XmlAttribute]
        public bool IsHeader
        {
            get
            {
                return _isHeader;
            }
            set
            {
                _isHeader = value;
            }
        }


        string _id = null;
        /// <summary>
        /// The first read draws a number from NextID and keeps it, so ids follow the order in which
        /// items are first asked for them, such as ID0 and then ID1.
        /// </summary>
        [XmlAttribute]
        public string id
        {
            get
            {
                if (_id == null)
                {
                    _id = NextID;
                }
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Every read consumes a number from the counter that all items share.
        /// </summary>
        public static string NextID
        {
            get
            {
                return "ID" + (_currentID++);
            }
        }
        private static uint _currentID = 0;

        /// <summary>
        /// Holds a space-separated list of ids, with each addition starting with a space. " ID3
        /// ID7" marks a cell under category ID3 in the series labelled ID7.
        /// </summary>
        string _headers = "";
        [XmlAttribute]
        public string headers
        {
            get
            {
                return _headers;
            }
            set
            {
                _headers = value;
            }
        }

        string _abbr = "";
        [XmlAttribute]
        public string abbr
        {
            get
            {
                return _abbr;
            }
            set
            {
                _abbr = value;
            }
        }

    }

    public class IntegerDataItem : DataItem
	{
		public IntegerDataItem(int x)
			: base()
		{
			Content = x;
		}
        public IntegerDataItem()
        {
            Content = 0;
        }
	}
	public class StringDataItem : DataItem
	{
		public StringDataItem(string s)
			: base()
		{
			Content = s;
		}


        public StringDataItem()
        {
            Content = "";
        }
		/// <summary>
		/// A string of spaces is not empty, because only the length is checked.
		/// </summary>
		public override bool IsEmpty()
		{
			if (Content == null)
			{
				return true;
			}
			else if (((string)Content).Length > 0)
			{
				return false;
			}
			return true;
		}
	}
	public class RealDataItem : DataItem
	{
		public RealDataItem(double d)
			: base()
		{
			Content = d;
		}
        public RealDataItem()
        {
            Content = 0.0;
        }
	}
	public class BooleanDataItem : DataItem
	{
		public BooleanDataItem(bool b)
			: base()
		{
			Content = b;
		}
        public BooleanDataItem()
        {
            Content = false;
        }
	}

	/// <summary>
	/// Every assignment through the Label setter, which each constructor uses, marks the label as a
	/// header.
	/// </summary>
	public class Series
	{
		DataItem _label = new StringDataItem("");
		
		public Series()
		{
			Label = new StringDataItem("");
			Label.IsHeader = true;
			DataItems = new DataItemCollection();
		}
		public Series(DataItem label, int capacity)
		{
			Label = label;
			Label.IsHeader = true;
			DataItems = new DataItemCollection("", capacity, false);
		}
		/// <summary>
		/// Keeps the same label object and resizes the items the way DataItemCollection does,
		/// padding with empty strings.
		/// </summary>
		public Series(Series oldSeries, int capacity)
		{
			Label = oldSeries.Label;
			Label.IsHeader = true;
			DataItems = new DataItemCollection("", oldSeries.DataItems, capacity, false);

		}
		/// <summary>
		/// A series is empty only when its label and every one of its items are empty.
		/// </summary>
		public bool IsEmpty()
		{
			if (!Label.IsEmpty())
			{
				return false;
			}
			foreach (DataItem item in DataItems)
			{
				if (!item.IsEmpty())
				{
					return false;
				}
			}
			return true;
		}
		public DataItem Label
		{
			get
			{
				return _label;
			}
			set
			{
				_label = value;
				_label.IsHeader = true;
			}
		}

		public DataItemCollection DataItems = new DataItemCollection();

	}



	/// <summary>
	/// Holds fifteen colour strings for three page regions, header, main and footer, each with
	/// text, background, link, hover and inactive colours. The constructor takes them in that
	/// order.
	/// </summary>
	public class ColorScheme
	{
		string _headertextcolor, _headerbgcolor, _headerlinkcolor, _headerhovercolor, _headerinactivecolor;
		string _maintextcolor, _mainbgcolor, _mainlinkcolor, _mainhovercolor, _maininactivecolor;
		string _footertextcolor, _footerbgcolor, _footerlinkcolor, _footerhovercolor, _footerinactivecolor;

		ColorScheme(string ht, string hb, string hl, string hh, string hi, string mt, string mb, string ml, string mh, string mi,  string ft, string fb, string fl, string fh, string fi) 
		{
			_headertextcolor = ht;
			_headerbgcolor = hb;
			_headerlinkcolor = hl;
			_headerhovercolor = hh;						
			_headerinactivecolor = hi;

			_maintextcolor = mt;
			_mainbgcolor = mb;
			_mainlinkcolor = ml;
			_mainhovercolor = mh;						
			_maininactivecolor = mi;

			_footertextcolor = ft;
			_footerbgcolor = fb;
			_footerlinkcolor = fl;
			_footerhovercolor = fh;						
			_footerinactivecolor = fi;
		}

		public string HeaderTextColor
		{
			get{return _headertextcolor;}
		}
		public string HeaderBgColor
		{
			get{return _headerbgcolor;}
		}
		public string HeaderLinkColor
		{
			get{return _headerlinkcolor;}
		}
		public string HeaderHoverColor
		{
			get{return _headerhovercolor;}
		}
		public string HeaderInactiveColor
		{
			get{return _headerinactivecolor;}
		}
		
		public string MainTextColor
		{
			get{return _maintextcolor;}
		}
		public string MainBgColor
		{
			get{return _mainbgcolor;}
		}
		public string MainLinkColor
		{
			get{return _mainlinkcolor;}
		}
		public string MainHoverColor
		{
			get{return _mainhovercolor;}
		}
		public string MainInactiveColor
		{
			get{return _maininactivecolor;}
		}
		
		public string FooterTextColor
		{
			get{return _footertextcolor;}
		}
		public string FooterBgColor
		{
			get{return _footerbgcolor;}
		}
		public string FooterLinkColor
		{
			get{return _footerlinkcolor;}
		}
		public string FooterHoverColor
		{
			get{return _footerhovercolor;}
		}
		public string FooterInactiveColor
		{
			get{return _footerinactivecolor;}
		}


		/// <summary>
		/// The constructor is private, so no other code can create a scheme; this fills the
		/// nineteen public fields. The strings are kept exactly as written, including the
		/// lower-case hex in some.
		/// </summary>
		static ColorScheme()
		{
			Default = new ColorScheme("#FFFFFF", "#336699", "#FFFFFF", "#FFFFFF", "#DDDDDD", "#336699", "#FFFFFF", "#336699", "#112233", "#DDDDDD", "#000000", "#E7EBF0", "#336699", "#112233", "#DDDDDD");
			Balance = new ColorScheme("#DBBD71", "#996600", "#DBBD71", "#FFFFFF", "#DDDDDD", "#663300", "#FFFFFF", "#663300", "#DBBD71", "#DDDDDD", "#FFFFFF", "#663300", "#FFFFFF", "#DBBD71", "#DDDDDD");
			CrayonBlend = new ColorScheme("#FFFFFF", "#000099", "#FFFFFF", "#FF3333", "#DDDDDD", "#000000", "#FFFFFF", "#000000", "#FF3333", "#DDDDDD", "#000000", "#FFCC00", "#000000", "#FF3333", "#DDDDDD");
			Capsules = new ColorScheme("#003366", "#99CC99", "#003366", "#FFFFFF", "#DDDDDD", "#003366", "#FFFFFF", "#003366", "#99CC99", "#DDDDDD", "#FFFFFF", "#003366", "#99CC99", "#FFFFFF", "#DDDDDD");
			Compass = new ColorScheme("#FFFFCC", "#575968", "#FFFFCC", "#FFFFFF", "#DDDDDD", "#575968", "#FFFFFF", "#575968", "#FFFFCC", "#DDDDDD", "#000000", "#CCCCCC", "#FFFFCC", "#FFFFFF", "#DDDDDD");
			Edge = new ColorScheme("#CCCCCC", "#006633", "#CCCCCC", "#FFCC33", "#DDDDDD", "#006633", "#FFFFFF", "#006633", "#FFCC33", "#DDDDDD", "#000000", "#FFCC33", "#006633", "#CCCCCC", "#DDDDDD");
			FadingGrid = new ColorScheme("#CCCCFF", "#666699", "#CCCCFF", "#CCECFF", "#DDDDDD", "#333366", "#FFFFFF", "#333366", "#CCECFF", "#DDDDDD", "#FFFFFF", "#333366", "#CCCCFF", "#CCECFF", "#DDDDDD");
			Fireworks = new ColorScheme("#FFFFFF", "#000000", "#FFFFFF", "#cc3300", "#DDDDDD", "#CC3300", "#FFFFFF", "#CC3300", "#000000", "#DDDDDD", "#000000", "#FF9900", "#CC3300", "#FFFFFF", "#DDDDDD");
			GlassLayers = new ColorScheme("#FFCC66", "#00CC00", "#003366", "#FFFFFF", "#DDDDDD", "#009900", "#FFFFFF", "#009900", "#FFCC66", "#DDDDDD", "#000000", "#009900", "#FFCC66", "#FFFFFF", "#DDDDDD");
			Globe = new ColorScheme("#CCECFF", "#0056AD", "#CCECFF", "#ffffff", "#DDDDDD", "#0056ad", "#FFFFFF", "#0056AD", "#003366", "#DDDDDD", "#FFFFFF", "#003366", "#CCECff", "#FFFFFF", "#DDDDDD");
			Maple = new ColorScheme("#FFCC66", "#AD5D1A", "#FFCC66", "#FEEC94", "#DDDDDD", "#AD5D1A", "#FFFFFF", "#AD5D1A", "#FEEC94", "#DDDDDD", "#FFFFFF", "#996600", "#feec94", "#ffffff", "#DDDDDD");
			MountainTop = new ColorScheme("#33CCCC", "#003366", "#33CCCC", "#ffffff", "#DDDDDD", "#706451", "#FFFFFF", "#706451", "#33CCCC", "#DDDDDD", "#33CCCC", "#706451", "#00FFCC", "#33CCCC", "#DDDDDD");
			Network = new ColorScheme("#330066", "#669999", "#330066", "#FF99FF", "#DDDDDD", "#CCCC00", "#FFFFFF", "#CCCC00", "#330066", "#DDDDDD", "#FFFFFF", "#FF99FF", "#CCCC00", "#D8D8EC", "#DDDDDD");
			Kimono = new ColorScheme("#FFCC66", "#CC6666", "#FFCC66", "#669966", "#DDDDDD", "#669966", "#FFFFFF", "#669966", "#FFCC66", "#DDDDDD", "#000000", "#D88343", "#FFCC66", "#669966", "#DDDDDD");
			Profile = new ColorScheme("#FFFFFF", "#CC0000", "#FFFFFF", "#CCCCCC", "#DDDDDD", "#CC0000", "#FFFFFF", "#CC0000", "#000000", "#DDDDDD", "#CCCCCC", "#000000", "#CC0000", "#FFFFFF", "#DDDDDD");
			Proposal = new ColorScheme("#000000", "#FFFFCC", "#000000", "#FF99FF", "#DDDDDD", "#000000", "#FFFFFF", "#000000", "#CCFFCC", "#DDDDDD", "#000000", "#FF99FF", "#FFFFFF", "#FFFFCC", "#DDDDDD");
			Slit = new ColorScheme("#FFFFCC", "#990000", "#FFFFCC", "#FFFFFF", "#DDDDDD", "#663300", "#FFFFFF", "#663300", "#990000", "#DDDDDD", "#FFFFFF", "#663300", "#FFFFFF", "#FFFFCC", "#DDDDDD");
			Stream = new ColorScheme("#D8D8F0", "#000066", "#D8D8F0", "#ffffff", "#dddddd", "#003399", "#FFFFFF", "#003399", "#000066", "#DDDDDD", "#FFFFFF", "#003399", "#D6D6EB", "#FFFFFF", "#DDDDDD");
			Watermark = new ColorScheme("#FFFFFF", "#CCCCFF", "#FFFFFF", "#000000", "#DDDDDD", "#000000", "#FFFFFF", "#000000", "#CCCCFF", "#DDDDDD", "#000000", "#FFFFFF", "#CCCCFF", "#000000", "#DDDDDD");

		}
        public static ColorScheme Default, Balance, CrayonBlend, Capsules, Compass, Edge, FadingGrid, Fireworks, GlassLayers, Globe, Maple, MountainTop, Network, Kimono, Profile, Proposal, Slit, Stream, Watermark;
	}
    [XmlInclude(typeof(InformativeImage))]
    [XmlInclude(typeof(DecorativeImage))]
    public class ImageWithShortDescription : Image
    {
        public ImageWithShortDescription(OfficePart parent) : base(parent) { }
        public ImageWithShortDescription() : this(null) { }
        public ImageWithShortDescription(OfficePart parent, string desc)
            : this(parent)
        {
            Description = desc;
        }
        string _description = "";
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        /// <summary>
        /// A non-blank Description makes the image non-empty; otherwise the PathName test decides.
        /// </summary>
        public override bool IsEmpty()
        {
            if (Description.Trim().Length > 0)
            {
                return false;
            }
            return base.IsEmpty();
        }
    }

    public class InformativeImage : ImageWithShortDescription
    {
        public InformativeImage(OfficePart parent) : base(parent) { }
        public InformativeImage() : this(null) { }
        public InformativeImage(OfficePart parent, string desc)
            : base(parent, desc)
        {
        }
        public InformativeImage(OfficePart parent, string desc, string longdesc)
            : this(parent, desc)
        {
            LongDescription = longdesc;
        }
        string _longDescription = "";
        /// <summary>
        /// Checks LongDescription, then Description, then PathName.
        /// </summary>
        public override bool IsEmpty()
        {
            if (LongDescription.Trim().Length > 0)
            {
                return false;
            }
            return base.IsEmpty();
        }
        public string LongDescription
        {
            get
            {
                return _longDescription;
            }
            set
            {
                _longDescription = value;
            }
        }
    }

    public class WordArt : Image
    {
        public WordArt(OfficePart parent) : base(parent) { }
        public WordArt() : this(null) { }
        public WordArt(OfficePart parent, string text)
            : this(parent)
        {
            Text = text;
        }
        string _text = "";
        /// <summary>
        /// The WordArt text counts first, then the PathName test.
        /// </summary>
        public override bool IsEmpty()
        {
            if (Text.Trim().Length > 0)
            {
                return false;
            }
            return base.IsEmpty();
        }
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }
    }
}

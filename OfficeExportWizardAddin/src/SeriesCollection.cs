using System.Collections;
using System.Xml.XPath;

namespace OfficeExportWizardAddin
{
	/// <summary>
	/// Maintains a collection of Series.
	/// </summary>
	public class SeriesCollection : ArrayList
	{
		public SeriesCollection() {}

		public SeriesCollection(int capacity, int itemsPerSeries) : this(null, capacity, itemsPerSeries) { }

		public SeriesCollection(SeriesCollection oldCollection, int capacity, int itemsPerSeries) : base(capacity)
		{
			int countInOldCollection = (oldCollection == null) ? 0 : oldCollection.Count;
			for (int loop = 0; loop < capacity; loop++)
			{
				Series newSeries = null;

				if (loop < countInOldCollection)
				{
					newSeries = new Series(oldCollection[loop], itemsPerSeries);
				}
				else
				{
					StringDataItem sdi = new StringDataItem("Series " + loop.ToString());
					sdi.IsHeader = true;
					newSeries = new Series(sdi, itemsPerSeries);
				}
				this.Add(newSeries);
			}
		}

		/// <summary>
		/// Adds a new Series object to the collection.
		/// </summary>
		public int Add(Series newSeries)
		{
			return base.Add(newSeries);
		}

		/// <summary>
		/// Allows you to index the collection.
		/// </summary>
		public new Series this[int index]
		{
			get
			{
				return (Series)base[index];
			}
			set
			{
				base[index] = value;
			}
		}
	}
}

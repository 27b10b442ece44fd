using System.Xml.XPath;

namespace OfficeExportWizardAddin
{
	/// <summary>
	/// ImageWithShortDescription that represents a decorative image.
	/// </summary>
	public class DecorativeImage : ImageWithShortDescription
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DecorativeImage(OfficePart parent) : base(parent)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DecorativeImage() : this(null)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DecorativeImage(OfficePart parent, string desc) : base(parent, desc)
		{
		}
	}
}

using System;
using System.Xml.Xsl;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace OfficeExportWizardAddin {
	/// <summary>
	/// Transforms.cs - This class provides static members that contain the finalized XSLT
	/// files used to translate the PowerPoint XML into web pages.
	/// </summary>
	public class Transforms {

		#region Private member variables

		// Static member variables that contain the actual compiled, draft versions
		// of each XSLT stylesheets.
		private static XslTransform			_ProcessedToImage;
		private static XslTransform			_ProcessedToIndex;
		private static XslTransform			_ProcessedToIntroIndex;
		private static XslTransform			_ProcessedToTextMostly;
		private static XslTransform			_ProcessedToTextOnly;
		private static XslTransform			_ProcessedToOutline;
		private static XslTransform			_ProcessedToHandout;

		// The BuildXML stage also utilizes a stylesheet. Nested pictures need
		// to be extracted and placed on a higher level of the PowerPoint XML
		// so the media files (images) can be acquired.
		private static XslTransform			_RawToProcessed;

		#endregion

		#region Constructor

		private Transforms() {
		}

		#endregion

		#region Static properties

		public static XslTransform ProcessedToImage {
			get {
				return _ProcessedToImage;
			}
		}

		public static XslTransform ProcessedToIndex {
			get {
				return _ProcessedToIndex;
			}
		}

		public static XslTransform ProcessedToIntroIndex {
			get {
				return _ProcessedToIntroIndex;
			}
		}

		public static XslTransform ProcessedToTextMostly {
			get {
				return _ProcessedToTextMostly;
			}
		}

		public static XslTransform ProcessedToTextOnly {
			get {
				return _ProcessedToTextOnly;
			}
		}

		public static XslTransform ProcessedToOutline {
			get {
				return _ProcessedToOutline;
			}
		}

		public static XslTransform ProcessedToHandout {
			get {
				return _ProcessedToHandout;
			}
		}

		public static XslTransform RawToProcessed {
			get {
				return _RawToProcessed;
			}
		}
		#endregion

		#region Static methods

		public static void Load(string dir) {

			try {
				_ProcessedToImage = new XslTransform();
				_ProcessedToImage.Load(Path.Combine(dir, "ProcessedToImage.xslt"));

				_ProcessedToIndex = new XslTransform();
				_ProcessedToIndex.Load(Path.Combine(dir, "ProcessedToIndex.xslt"));

				_ProcessedToIntroIndex = new XslTransform();
				_ProcessedToIntroIndex.Load(Path.Combine(dir, "ProcessedToIntroIndex.xslt"));

				_ProcessedToTextMostly = new XslTransform();
				_ProcessedToTextMostly.Load(Path.Combine(dir, "ProcessedToTextMostly.xslt"));

				_ProcessedToTextOnly = new XslTransform();
				_ProcessedToTextOnly.Load(Path.Combine(dir, "ProcessedToTextOnly.xslt"));

				_ProcessedToOutline = new XslTransform();
				_ProcessedToOutline.Load(Path.Combine(dir, "ProcessedToOutline.xslt"));

				_ProcessedToHandout = new XslTransform();
				_ProcessedToHandout.Load(Path.Combine(dir, "ProcessedToHandout.xslt"));

				_RawToProcessed = new XslTransform();
				_RawToProcessed.Load(Path.Combine(dir, "RawToProcessedXML.xslt"));
			}
			catch (FileNotFoundException e) {
				MessageBox.Show("The wizard cannot read the file " + e.FileName + ".  Please reinstall the Wizard.", "File Not Found");
				throw e;
			}
			catch (UnauthorizedAccessException e) {
				MessageBox.Show(e.Message, "Access Denied");
				throw e;
			}
			catch (XmlException e) {
				MessageBox.Show("One of the Wizard's internal files is corrupt. Please reinstall the Wizard.", "File Corrupt");
				throw e;
			}
		}

		#endregion
	}
}

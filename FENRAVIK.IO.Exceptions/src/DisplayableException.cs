/*
 * Base exception holding a caption and text; both properties are virtual so subclasses can supply
 * them from elsewhere instead of the stored fields.
 */
using System;

namespace FENRAVIK.IO.Exceptions
{
	public class DisplayableException : Exception
	{
		private string caption;
		private string text;

		protected DisplayableException ()
			: base()
		{
		}

		protected DisplayableException ( string caption, string text )
			: base()
		{
			this.caption = caption;
			this.text = text;
		}

		public virtual string Caption
		{
			get { return caption; }
		}

		public virtual string Text
		{
			get { return text; }
		}
	}
}

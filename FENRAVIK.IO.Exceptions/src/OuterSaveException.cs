/*
 * Wraps an inner save failure; Caption and Text forward to it, ignoring the base fields, which
 * stay null.
 */
namespace FENRAVIK.IO.Exceptions
{
	public abstract class OuterSaveException : DisplayableException
	{
		private InnerSaveException inner;

		protected OuterSaveException ( InnerSaveException e )
			: base ()
		{
			// A null e makes later Caption or Text reads throw.
			inner = e;
		}

		public override string Caption
		{
			get
			{
				return inner.Caption;
			}
		}

		public override string Text
		{
			get
			{
				return inner.Text;
			}
		}

		public virtual InnerSaveException Inner
		{
			get
			{
				return inner;
			}
		}
	}
}

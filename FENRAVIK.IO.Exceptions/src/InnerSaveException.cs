/*
 * Base for concrete save failures whose Hurl rethrows them as an outer exception chosen by a
 * ThrowingStrategy.
 */
namespace FENRAVIK.IO.Exceptions
{
	public abstract class InnerSaveException : DisplayableException
	{
		public abstract void Hurl ( ThrowingStrategy ts );

		protected InnerSaveException ( string caption, string text )
			: base ( caption, text )
		{

		}
	}
}

/*
 * Displayable error with caller-given caption and text, outside the inner/outer wrapping scheme.
 */
namespace FENRAVIK.IO.Exceptions
{
	public class SaveAbortedException : DisplayableException
	{
		public SaveAbortedException ( string caption, string text )
			: base ( caption, text )
		{

		}
	}
}

/*
 * Displayable exception whose caption and text are both null.
 */
namespace FENRAVIK.IO.Exceptions
{
	public class SaveCancelledNotification : DisplayableException
	{
		public SaveCancelledNotification ()
			: base ( null, null )
		{

		}
	}
}

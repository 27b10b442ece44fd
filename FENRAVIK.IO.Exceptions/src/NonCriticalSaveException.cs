/*
 * Outer wrapper thrown by Hurl when the strategy flag for that failure is false.
 */
namespace FENRAVIK.IO.Exceptions
{
	public class NonCriticalSaveException : OuterSaveException
	{
		public NonCriticalSaveException ( InnerSaveException e )
			: base ( e )
		{
		}
	}
}

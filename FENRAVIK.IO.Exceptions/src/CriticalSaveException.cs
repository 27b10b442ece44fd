/*
 * Outer wrapper thrown by Hurl when the strategy flag for that failure is true.
 */
namespace FENRAVIK.IO.Exceptions
{
	public class CriticalSaveException : OuterSaveException
	{
		public CriticalSaveException ( InnerSaveException inner )
			: base ( inner )
		{
		}
	}
}

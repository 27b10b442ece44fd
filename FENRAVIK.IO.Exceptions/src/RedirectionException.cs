/*
 * Redirection save failure with a fixed caption; Hurl always throws, critical when the strategy's
 * Redirection flag is set.
 */
namespace FENRAVIK.IO.Exceptions
{
	public class RedirectionException : InnerSaveException
	{
		public RedirectionException ( string text )
			: base ( "Redirection", text )
		{

		}

		public override void Hurl ( ThrowingStrategy ts )
		{
			if ( ts.Redirection )
				throw new CriticalSaveException ( this );
			else
				throw new NonCriticalSaveException ( this );
		}
	}
}

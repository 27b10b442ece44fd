/*
 * Reports a denied-access save failure; Hurl never returns, rethrowing it wrapped as critical when
 * the strategy's AccessDenied flag is set.
 */
namespace FENRAVIK.IO.Exceptions
{
	public class AccessDeniedException : InnerSaveException
	{
		public AccessDeniedException ( string caption, string text )
			: base ( caption, text )
		{

		}

		public override void Hurl ( ThrowingStrategy ts )
		{
			if ( ts.AccessDenied )
				throw new CriticalSaveException ( this );
			else
				throw new NonCriticalSaveException ( this );
		}
	}
}

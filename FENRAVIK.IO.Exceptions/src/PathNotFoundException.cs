/*
 * Path-not-found save failure with a fixed caption; Hurl always throws, critical when the
 * strategy's PathNotFound flag is set.
 */
namespace FENRAVIK.IO.Exceptions
{
	public class PathNotFoundException : InnerSaveException
	{
		public PathNotFoundException ( string text )
			: base ( "Path Not Found", text )
		{
			
		}

		public override void Hurl ( ThrowingStrategy ts )
		{
			if ( ts.PathNotFound )
				throw new CriticalSaveException ( this );
			else
				throw new NonCriticalSaveException ( this );
		}
	}
}

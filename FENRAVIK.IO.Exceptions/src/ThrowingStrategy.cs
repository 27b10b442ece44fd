/*
 * Flag sets telling each Hurl whether a failure kind is critical; the private constructor makes
 * the three static presets the only instances.
 */
namespace FENRAVIK.IO.Exceptions
{
	public class ThrowingStrategy
	{
		public bool PathNotFound;
		public bool AccessDenied;
		public bool Redirection;

		private ThrowingStrategy ()
		{

		}

		public static ThrowingStrategy Validate;
		public static ThrowingStrategy Save;
		public static ThrowingStrategy Delete;

		static ThrowingStrategy ()
		{
			// Validate makes only access denial non-critical.
			Validate = new ThrowingStrategy ();
			Validate.PathNotFound = true;
			Validate.AccessDenied = false;
			Validate.Redirection = true;

			// Save makes every kind critical.
			Save = new ThrowingStrategy ();
			Save.PathNotFound = true;
			Save.AccessDenied = true;
			Save.Redirection = true;

			// Delete makes only a missing path non-critical.
			Delete = new ThrowingStrategy ();
			Delete.PathNotFound = false;
			Delete.AccessDenied = true;
			Delete.Redirection = true;
		}
	}
}

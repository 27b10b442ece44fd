/*
 * Exception types that License.Check throws so that Validate can tell which test failed: a blank,
 * expired or invalid key, or a mismatched licensee.
 */
using System;

namespace MELDATIA.Licensing
{
	public class KeyException : Exception
	{
		public KeyException()
		{
		}
	}

	public class KeyBlankException : KeyException
	{
		public KeyBlankException()
		{
		}
	}

	public class KeyExpiredException : KeyException
	{
		public KeyExpiredException()
		{
		}
	}

	public class KeyInvalidException : KeyException
	{
		public KeyInvalidException()
		{
		}
	}

	public class LicenseeInvalidException : KeyException
	{
		public LicenseeInvalidException()
		{
		}
	}
}

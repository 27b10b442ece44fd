/*
 * Checks product keys and keeps them in the registry. Check tests a plain key in three steps. It
 * verifies a checksum held in the key's last characters. It reads an expiry month and year from
 * positions picked by the key's first characters. When licensee data is present, it compares a
 * SHA-1 hash of the key plus the licensee. Store and Load keep the key encrypted under
 * RegistryRoot in HKLM or HKCU, sealed with a checksum mixed with the BIOS date, so a stored value
 * only decrypts on a machine that reports the same date. Validate wraps Check and turns each
 * failure into a message and, for some failures, a license dialog.
 */
using System;
using Microsoft.Win32;
using System.Text;
using System.Globalization;

namespace MELDATIA.Licensing
{
	/// <summary>
	/// Provides license key processing and checking.
	/// 
	/// This class is designed to be easily ported to other platforms (by
	/// making sure we use only base platform functions & objects). When porting
	/// to a new language do not change the encoding & decoding algorithms; otherwise,
	/// license keys generated in the new code base may not be readable in the original
	/// base code.
	/// </summary>
	public class License
	{
		private static int PRODUCT_KEY = 16843264;

		// contains all possible characters, except 'O', which is easily confused with
		// '0' and has been omitted
		private static string alpha25 = "ABCDEFGHIJKLMNPQRSTUVWXYZ";

		// contains all possible characters (including 'O')
		private static string alpha26 = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

		/// <summary>
		/// Set only by Check: it is false at the start and after any thrown failure, and true once
		/// every test passes.
		/// </summary>
		private bool valid;
		/// <summary>
		/// Filled in by Check from the key and read by Expiry; a month of 0 means no expiry.
		/// </summary>
		private int expmonth, expyear;

		private string licstr;
		/// <summary>
		/// Expected hex SHA-1 of the key followed by the licensee, read with the licensee by
		/// ProcessSiteLic.
		/// </summary>
		private string hashcheck;
        
		public string  licensee;

		public string RegistryRoot;

		public License(string regRoot)
		{
			valid = false;
			licstr = "";

			licensee = hashcheck = null;
			expmonth = expyear = 0;
			RegistryRoot = regRoot;
		}

		/// <summary>
		/// Verifies the license key; returns true if it's valid, false if not.
		/// </summary>
		public bool Check()
		{
			// Resetting first means any exception below leaves Valid false.
			valid = false;

			if (licstr == null || licstr.Trim().Length <= 0)
				throw new KeyBlankException();


			// 1. verify the checksum

			ulong calcChk;
			// A key shorter than 36 characters makes Substring throw, which is reported as an
			// invalid key; the 31-bit mask keeps the value in range for ToBase25.
			try { calcChk = (Checksum(licstr.Substring(0, 36)) ^ (ulong) PRODUCT_KEY) & 0x7FFFFFFF; }
			catch (ArgumentOutOfRangeException e)
			{
				throw new KeyInvalidException();
			}

			string hexChk = ToBase25(calcChk);
			// ToBase25 always yields eight digits, and the last five must equal everything from
			// index 36 on, so a valid key is exactly 41 characters long.
			if (hexChk.Substring(3) != licstr.Substring(36))
				throw new KeyInvalidException();


			// 2. verify the expiry date

			int j, ii;
			int[] d = new int[5];
			for (j=0;j<5;j++)
			{
				// Each of the first five characters picks one of five positions in a later block:
				// for j = 0 and a first character of 'C' (value 2), ii = 6 + 2 = 8. A character
				// outside alpha25 gives -1, so ii lands one position before the block.
				ii =  6*(j+1) + C2N(licstr[j])%5;
				d[j] = C2N(licstr[ii]);
			}

			expmonth = d[0];

			// A month of 0 means no expiry; otherwise the next two values give the year, e.g.
			// values 1 and 3 give 2000 + 10 + 3.
			if (expmonth != 0)
				expyear = 2000+d[1]*10+d[2];
			else
				expyear = 0;

			DateTime now = DateTime.Now;
			// The key stays good through the whole expiry month and fails from the first day of
			// the next month.
			if (expmonth != 0)
				if (now.Year > expyear || (now.Year == expyear && now.Month > expmonth))
					throw new KeyExpiredException();


			// 3. verify the licensee

			if (! (licensee == null && hashcheck == null))
			{
				// Runs when either licensee or hashcheck is set. The text is encoded with the
				// system default encoding, so for non-ASCII names the hash depends on the
				// machine's code page.
				string orig = (licstr == null ? "" : licstr) + (licensee == null ? "" : licensee);
				string ret = "";

				byte[] data = System.Text.Encoding.Default.GetBytes(orig);

				System.Security.Cryptography.SHA1Managed sha1 = new 
					System.Security.Cryptography.SHA1Managed();
				sha1.TransformFinalBlock(data, 0, data.Length);
				
				foreach ( byte b in sha1.Hash)
				{
					// Convert gives lowercase hex without leading zeros, so ToUpper and PadLeft
					// make each byte two uppercase digits, the form hashcheck must have to match.
					ret += Convert.ToString(b, 16).ToUpper().PadLeft(2, '0');
				}
				sha1.Clear();

				if (ret == hashcheck)
					return valid = true;
				else
					throw new LicenseeInvalidException();	
			}


			return valid = true;
		}


		/// <summary>
		/// Writes num as exactly eight base-25 digits over alpha25, most significant first, from
		/// 25^7 down to 25^0; e.g. 26 becomes AAAAAABB.
		/// </summary>
		private static string ToBase25(ulong num)
		{
			int i;
			ulong pow = (ulong) Math.Pow(25, 7);
			string ret = "";

			while (pow >= 1)
			{
				i = (int) (num / pow);
				ret += alpha25[i];
				num %= pow;
				pow /= 25;
			}
			return ret;
		}

		private static readonly uint[] table = {   
     	    0x5D6E9374, 0xF009DAFC, 0x19FED6C3, 0x958E35D1,
            0xDB6FD0B0, 0xBE15EB88, 0xAFB63FB2, 0xC79F4F61,
            0xC8040F29, 0x9D858F9B, 0x486FCF8D, 0x3D5C94F0,
            0x0961DE34, 0x44C16F90, 0x4770AFDE, 0xD3F82295 };

        /// <summary>
        /// CRC-style running value. Each character's low byte is mixed with the inverted state,
        /// only the low four bits of the result select a table entry, and the state is shifted
        /// right by eight. Empty input returns 0. Check, Encrypt and Decrypt all depend on this
        /// exact sequence.
        /// </summary>
        private static uint Checksum(string licstr)
		{
			uint ret = 0;
			for (int i = 0; i < licstr.Length; i++)
			{
				ret ^= 0xffffffff;
				ret ^= table[(ret ^ (byte)licstr[i]) & 0x0f] ^ (ret >> 8);
				ret ^= 0xffffffff;
			}
			return ret;
		}


		/// <summary>
		/// Returns the index in alpha25, so 'A' is 0 and 'Z' is 24; 'O', lowercase letters and any
		/// other character give -1.
		/// </summary>
		private static int C2N(char c)
		{
			// return number for char
			for (int i=0; i<alpha25.Length; i++)
				if (alpha25[i] == c)
					return i;
			return -1;
		}

		/// <summary>
		/// Drops the characters at indices 5, 11, 17 and so on. It shifts each kept letter by 13
		/// plus the previous kept letter's offset from 'A', modulo 26; the first letter is shifted
		/// by 13 only. A '-' follows every seven output letters. A 41-character key thus becomes
		/// five groups of seven letters, each followed by '-', and then the first seven base-25
		/// digits of that text's checksum mixed with BiosDate are appended.
		/// </summary>
		private string Encrypt(string str)
		{
			char l = ' ';
			char[] buf = new char[str.Length*2];
			int i, j;

			for (i=j=0; i<str.Length;i++)
			{
				if ((i+1)%6 == 0)
					continue;
				char c = str[i];
				buf[j++] = this.Roll(str[i], i == 0 ? 0 : l - 'A');
				if ((j+1)%8 == 0)
					buf[j++] = '-';
				// l keeps the previous plain letter, which Decrypt rebuilds from its own output.
				l = c;
			}
			string ret = new string(buf, 0, j);
			ret += ToBase25(Checksum(ret) ^ this.BiosDate()).Substring(0, 7);
			return ret;
		}

		private char Roll(char c, int add)
		{
			int t = c - 'A' + add + 13; while(t >= alpha26.Length) t -= alpha26.Length;
			return alpha26[t];
		}

		/// <summary>
		/// Undoes Encrypt. It first checks the last seven characters against a checksum of the
		/// first 40, recalculated with this machine's BiosDate, so a value stored where a different
		/// BIOS date was reported is rejected. It then drops the trailing '-', skips every eighth
		/// character and unrolls each letter against the previously decoded one. It puts '-' after
		/// every five letters and removes the final one, so 47 characters give back the
		/// 41-character key.
		/// </summary>
		private string Decrypt(string str)
		{
			char l = ' ';

			if (str == null)
				throw new ArgumentNullException();

			string key = str.Substring(str.Length-7);
			str = str.Substring(0, 40);
			string calc = ToBase25(Checksum(str) ^ this.BiosDate()).Substring(0, 7);

			if (key != calc)
				throw new KeyInvalidException();

			str = str.Substring(0, 39);
			char[] buf = new char[str.Length*2];
			int i, j;

			for (i=j=0; i<str.Length;i++)
			{
				if ((i+1)%8 == 0)
					continue;
				buf[j++] = this.Unroll(str[i], i == 0 ? 0 : l - 'A');
				l = buf[j-1];
				if ((j+1)%6 == 0)
					buf[j++] = '-';

			}

			return new string(buf, 0, j-1);
		}

		private char Unroll(char c, int add)
		{
			// Reverses Roll by subtracting the shift and 13, then adding 26 until the value is not
			// negative; e.g. Roll('A', 0) gives 'N' and Unroll('N', 0) gives 'A'.
			int t = c - 'A' - add - 13; while(t < 0) t += alpha26.Length;
			return alpha26[t];
		}

		/// <summary>
		/// Parses SystemBiosDate by length as MM/dd/yy or MM/dd/yyyy. A missing key or value, or
		/// any other length, throws inside the try, and the fixed fallback date is used instead.
		/// Returns the low 32 bits of the file time, which treats the date as local time, so the
		/// result also depends on the time zone.
		/// </summary>
		private ulong BiosDate()
		{
			string date = null;
			string format;

			try
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey("HARDWARE\\DESCRIPTION\\System");
				if (key != null)
					date = key.GetValue("SystemBiosDate") as string;

				switch (date.Length)
				{
					case 8:
						format = "MM/dd/yy";
						break;
					case 10:
						format = "MM/dd/yyyy";
						break;
					case 9:
					default:
						format = null;
						break;
				}

				DateTime dt = 
					DateTime.ParseExact(date, format, CultureInfo.InvariantCulture); 

				return ((ulong) dt.ToFileTime() % 0x0100000000);
			}
			catch (Exception e)
			{
				DateTime dt = 
					DateTime.ParseExact("01/01/70", "MM/dd/yy", CultureInfo.InvariantCulture);

				return ((ulong) dt.ToFileTime() % 0x0100000000);
			}
		}


		//************************************************************** publics



		public string Expiry
		{
			get
			{
				if (expmonth == 0)
					return "none";

				// Shows the last day of the expiry month by taking the first of the month, adding
				// one month and subtracting one day; month 2 of a leap year gives the 29th. Before
				// Check runs, expmonth is 0 and the result is "none".
				DateTime dtex = new DateTime(expyear, expmonth, 1);

				dtex = dtex.AddMonths(1);
				dtex = dtex.AddDays(-1);
				return dtex.ToShortDateString();
			}
		}

		public string Data
		{
			get { return licstr;}
			set { licstr = value;}
		}

		public bool Valid
		{
			get { return valid; }
		}

		/// <summary>
		/// Prefers HKLM and falls back to HKCU when HKLM cannot be opened for writing. If
		/// RegistryRoot exists in neither hive, nothing is written and no error is raised.
		/// </summary>
		public void Store()
		{
			RegistryKey key = null;

			try { key = Registry.LocalMachine.OpenSubKey(RegistryRoot, true); }
			catch(Exception e) { key = null; }

			if (key == null)
			{
				try { key = Registry.CurrentUser.OpenSubKey(RegistryRoot, true);  }
				catch (Exception e) { key = null; }
			}

			if (key != null)
				key.SetValue("License", Encrypt(licstr));
		}

		/// <summary>
		/// Takes pending site values, and all three of NewLicense, Licensee and Check are needed.
		/// On success it stores the encrypted key as License and deletes NewLicense, so later loads
		/// use the stored License. Fields are assigned as they are read, so even a false result can
		/// leave licensee and hashcheck set from this key.
		/// </summary>
		private bool ProcessSiteLic(RegistryKey key)
		{
			if (key != null)
			{
				try
				{
					Data = key.GetValue("NewLicense") as string;
					licensee = key.GetValue("Licensee") as string;
					hashcheck = key.GetValue("Check") as string;

					if(Data == null || licensee == null || hashcheck == null)
						return false;

					key.SetValue("License", Encrypt(licstr));
					key.DeleteValue("NewLicense", false);

					return true;
				}
				catch(Exception e) { return false;}
			}
			else
				return false;
		}

		/// <summary>
		/// Tries the pending site values in HKLM and then HKCU, then the stored License in HKLM and
		/// then HKCU; the first source that succeeds wins. If none does, all three fields are
		/// cleared, so Check reports a blank key.
		/// </summary>
		public void Load()
		{
			// this routine will read the License & HARDWARE\DESCRIPTION\System\SystemBiosDate
			RegistryKey key = null;

			// Preference for license: 
			// 1) look for new license information
			// 2) HKEY_LOCAL_MACHINE
			// 3) HKEY_CURRENT_USER
	
			// 1: review sitewide (site.lic) values
			try { key = Registry.LocalMachine.OpenSubKey(RegistryRoot, true); }
			catch(Exception e) { key = null; }

			if(ProcessSiteLic(key))
				return;


			try { key = Registry.CurrentUser.OpenSubKey(RegistryRoot, true);  }
			catch (Exception e) { key = null; }

			if(ProcessSiteLic(key))
				return;


			// 2: we're here -- sitewide data not found; look in persistent storage

			try
			{
				// A missing key, a missing value or a failed Decrypt throws and is ignored, moving
				// on to the next source.
				licstr = Decrypt(Registry.LocalMachine.OpenSubKey(RegistryRoot, false).
					GetValue("License") as string);
				return;
			}
			catch (Exception e) { }

			try
			{
				licstr = Decrypt(Registry.CurrentUser.OpenSubKey(RegistryRoot, false).
					GetValue("License") as string);
				return;
			}
			catch (Exception e) { }

			licstr = licensee = hashcheck = null;
		}

		/// <summary>
		/// Returns true if key is valid; or, if not, what to do about it.
		/// </summary>
		/// <param name="CareAboutCorrectness">
		/// Use this parameter to determine if the attached license window should
		/// be modal and yell at the user if they made a mistake.</param>
		/// <returns></returns>
		public bool Validate(bool CareAboutCorrectness)
		{
			// Returns true only when Check passes. A blank key is reported only when
			// CareAboutCorrectness is set. Expired and invalid keys always show a message and the
			// LicenseInfo dialog, and other failures show a message only. After a failure, the
			// method returns valid as it stands once the dialogs close.
			try
			{
				this.Check();
				return true;
			}
			catch(KeyBlankException e)
			{
				if (CareAboutCorrectness)
				{
					System.Windows.Forms.MessageBox.Show(
						"Your have not entered a Product Key. You will need to enter "+
						"one to fully unlock this software. Otherwise, the software "+
						"will run in demo mode.",
						"No Product Key");
					LicenseInfo info = new LicenseInfo(this);
					info.ShowDialog();
				}
			}
			catch(KeyExpiredException e)
			{
				System.Windows.Forms.MessageBox.Show(
					"Your current Product Key is expired.  You will need to enter "+
					"a new one to fully use this software. "+
					"Otherwise, the software will run in demo mode.",
					"Product Key Expired");		
				LicenseInfo info = new LicenseInfo(this);
				info.ShowDialog();
			}
			catch(KeyInvalidException e)
			{
				System.Windows.Forms.MessageBox.Show(
					"Your current Product Key is invalid.  You will need to enter "+
					"a new one to fully use this software. "+
					"Otherwise, the software will run in demo mode.",
					"Product Key Invalid");
				
				LicenseInfo info = new LicenseInfo(this);
				info.ShowDialog();
			}
			catch(LicenseeInvalidException e)
			{
				System.Windows.Forms.MessageBox.Show(
					"Your current Organization Information is invalid.  Please contact "+
					"Customer Support for more information. The "+
					"software will run in demo mode.",
					"Organization Information Invalid");
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(
					"There has been an error in processing your product key. "+
					"Please contact Customer Support for more information. "+
					"The software will run in demo mode.",
					"Product Key Error");
			}

			return valid;
		}
	}
}

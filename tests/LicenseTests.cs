/*
 * Tests the product-key licence against a fresh registry root under the current user. Check has to
 * reject blank, short and badly checked keys. Load has to move a newly placed key into a stored
 * form that a second instance reads back. Validate, LicenseInfo and the installer raise message
 * boxes and dialogs, which Ui.Answer answers in turn while recording their captions.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using MELDATIA.Licensing;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
	public class LicenseTests
	{
		/// <summary>
		/// Has the full key shape but fails the check, as the first test asserts.
		/// </summary>
		const string WellFormed = "ABCDE-FGHIJ-KLMNP-QRSTU-VWXYZ-ABCDE-AAAAA";

		/// <summary>
		/// A new GUID subkey per call keeps tests from sharing registry state.
		/// </summary>
		static string Root() { return "SOFTWARE\\Tests\\" + Guid.NewGuid(); }

		[Fact]
		public void CheckRefusesBlankShortAndWrongChecksum()
		{
			License lic = new License(Root());
			lic.Data = " ";
			Assert.Throws<KeyBlankException>(() => lic.Check());
			lic.Data = "ABCDE-FGHIJ";
			Assert.Throws<KeyInvalidException>(() => lic.Check());
			lic.Data = WellFormed;
			Assert.Throws<KeyInvalidException>(() => lic.Check());
			Assert.False(lic.Valid);
		}

		[Fact]
		public void LoadTakesSiteLicenceAndReadsItBack()
		{
			string root = Root();
			License lic = new License(root);
			lic.Load();
			Assert.Null(lic.Data);

			RegistryKey key = Registry.CurrentUser.CreateSubKey(root);
			key.SetValue("NewLicense", WellFormed);
			key.SetValue("Licensee", "Evronia");
			key.SetValue("Check", "00");
			// Load takes the NewLicense value, deletes it and writes a 47-character "License"
			// value that does not hold the key as typed.
			lic.Load();
			Assert.Equal(WellFormed, lic.Data);
			key = Registry.CurrentUser.OpenSubKey(root);
			Assert.Null(key.GetValue("NewLicense"));
			string stored = (string)key.GetValue("License");
			Assert.Equal(47, stored.Length);
			Assert.DoesNotContain("ABCDE", stored);

			License again = new License(root);
			again.Load();
			Assert.Equal(WellFormed, again.Data);
			Registry.CurrentUser.DeleteSubKeyTree(root);
		}

		[Fact]
		public void ValidateBlankShowsMessageThenDialogOnlyWhenAsked()
		{
			License lic = new License(Root());
			bool ok = true;
			// For a blank key, the "No Product Key" message is answered OK, then the key dialog is
			// cancelled, so Validate returns false; with false, nothing is shown.
			var seen = Ui.Answer(() => ok = lic.Validate(true), Ui.Click("OK"), Ui.Click("Cancel"));
			Assert.False(ok);
			Assert.Equal(new[] { "No Product Key", "Enter Product Key" }, seen);

			ok = true;
			Assert.Empty(Ui.Answer(() => ok = lic.Validate(false)));
			Assert.False(ok);
		}

		[Fact]
		public void LicenseInfoKeepsDialogOpenOnWrongKey()
		{
			License lic = new License(Root());
			LicenseInfo info = new LicenseInfo(lic);
			System.Windows.Forms.DialogResult r = System.Windows.Forms.DialogResult.None;
			// A wrong key shows the invalid message and reopens the dialog; cancelling there
			// creates no registry key.
			var seen = Ui.Answer(() => r = info.ShowDialog(), Ui.Type(WellFormed, "OK"), Ui.Click("OK"), Ui.Click("Cancel"));
			Assert.Equal(new[] { "Enter Product Key", "Product Key Invalid", "Enter Product Key" }, seen);
			Assert.Equal(System.Windows.Forms.DialogResult.Cancel, r);
			Assert.Null(Registry.CurrentUser.OpenSubKey(lic.RegistryRoot));
		}

		[Fact]
		public void InstallerRefusesWrongKeyAndStoresNothing()
		{
			KeyInserterInstaller installer = new KeyInserterInstaller();
			installer.Context = new InstallContext();
			installer.Context.Parameters["WizardKey"] = WellFormed;
			var seen = Ui.Answer(() => installer.Install(new Hashtable()), Ui.Click("OK"), Ui.Click("Cancel"));
			Assert.Equal(new[] { "Product Key Invalid", "Enter Product Key" }, seen);
			string root = "SOFTWARE\\Univ. of Evronia U-C DRES\\Accessible Web Publishing Wizard\\2.0";
			// Neither hive may hold a License value for the product after the refused key.
			foreach (RegistryKey hive in new[] { Registry.CurrentUser, Registry.LocalMachine })
			{
				RegistryKey key = hive.OpenSubKey(root);
				Assert.True(key == null || key.GetValue("License") == null);
			}
		}
	}
}

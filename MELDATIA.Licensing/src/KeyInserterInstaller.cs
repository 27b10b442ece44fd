/*
 * Custom install action that takes a product key from the WizardKey install parameter, or from the
 * registry when none is given, and stores it encrypted under a fixed registry root if it
 * validates.
 */
using System.Configuration.Install;
using Microsoft.Win32;   // Win32 API access
using System.ComponentModel;
using System.Collections;

namespace MELDATIA.Licensing
{
	[RunInstaller(true)]
	public class KeyInserterInstaller : Installer
	{
        private string REGISTRY_ROOT = "SOFTWARE\\Univ. of Evronia U-C DRES\\Accessible Web Publishing Wizard\\2.0";

		public KeyInserterInstaller()
		{
		}

		public override void Install(IDictionary savedState)
		{
			base.Install(savedState);

            License lic = new License(REGISTRY_ROOT);
			string key = Context.Parameters["WizardKey"];

			if(key != null && key.Length > 0)
			{
				lic.Data = key;
			}
			else
			{
				lic.Load();
			}

			// Passing false skips the blank-key prompt, but expired or invalid keys still show
			// their dialogs during installation.
			if(lic.Validate(false))
			{
				lic.Store();
			}
	
		}
	}
}

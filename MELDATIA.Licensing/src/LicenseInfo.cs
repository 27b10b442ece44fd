/*
 * A fixed-size dialog collects a product key and applies it to the License object passed to the
 * constructor. Pressing OK, or Enter as the accept button, assigns the typed text to the license,
 * checks it and then stores it. The dialog hides only when Check and Store both return without
 * throwing. Otherwise a message explains the failure and the dialog stays up for another attempt.
 * Cancel, or Escape, sets DialogResult.Cancel without touching the license.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELDATIA.Licensing
{
	/// <summary>
	/// Summary description for LicenseInfo.
	/// </summary>
	public class LicenseInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button ok_button;
		private System.Windows.Forms.Label ProductKeyLabel;
		private System.Windows.Forms.TextBox key_field;
		private System.Windows.Forms.Button cancel_button;

		/// <summary>
		/// Supplied by the caller and changed in place by the OK handler, so the caller sees the
		/// entered key afterwards.
		/// </summary>
		private License lic;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public LicenseInfo(License lic)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.lic = lic;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.key_field = new System.Windows.Forms.TextBox();
			this.ok_button = new System.Windows.Forms.Button();
			this.ProductKeyLabel = new System.Windows.Forms.Label();
			this.cancel_button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// key_field
			// 
			this.key_field.AccessibleDescription = "Product Key Input";
			this.key_field.AccessibleName = "Product Key Input";
			this.key_field.Location = new System.Drawing.Point(32, 40);
			this.key_field.Name = "key_field";
			this.key_field.Size = new System.Drawing.Size(296, 20);
			this.key_field.TabIndex = 2;
			this.key_field.Text = "";
			// 
			// ok_button
			// 
			this.ok_button.Location = new System.Drawing.Point(192, 80);
			this.ok_button.Name = "ok_button";
			this.ok_button.TabIndex = 3;
			this.ok_button.Text = "OK";
			this.ok_button.Click += new System.EventHandler(this.ok_button_Click);
			// 
			// ProductKeyLabel
			// 
			this.ProductKeyLabel.AccessibleDescription = "Enter Product Key";
			this.ProductKeyLabel.AccessibleName = "Enter Product Key";
			this.ProductKeyLabel.Location = new System.Drawing.Point(24, 16);
			this.ProductKeyLabel.Name = "ProductKeyLabel";
			this.ProductKeyLabel.Size = new System.Drawing.Size(320, 23);
			this.ProductKeyLabel.TabIndex = 1;
			this.ProductKeyLabel.Text = "Enter your Product Key";
			this.ProductKeyLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// cancel_button
			// 
			this.cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel_button.Location = new System.Drawing.Point(96, 80);
			this.cancel_button.Name = "cancel_button";
			this.cancel_button.TabIndex = 4;
			this.cancel_button.Text = "Cancel";
			// 
			// LicenseInfo
			// 
			this.AcceptButton = this.ok_button;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancel_button;
			this.ClientSize = new System.Drawing.Size(368, 120);
			this.Controls.Add(this.cancel_button);
			this.Controls.Add(this.ProductKeyLabel);
			this.Controls.Add(this.ok_button);
			this.Controls.Add(this.key_field);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenseInfo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Enter Product Key";
			this.ResumeLayout(false);

		}
		#endregion

		private void ok_button_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Data must be set before Check so the check sees the typed key; Store follows
				// Check, so a key whose check throws is never stored.
				lic.Data = this.key_field.Text;
				lic.Check();
				lic.Store();
				this.Hide();
			}
			catch(KeyBlankException)
			{
				MessageBox.Show("Your have not entered a Product Key. You will need to enter one to fully unlock this software. Otherwise, the software will run in demo mode." , "No Product Key");
			}
			catch(KeyExpiredException)
			{
				MessageBox.Show("Your current Product Key is expired.  You will need to enter a new one to fully use this software. Otherwise, the software will run in demo mode." , "Product Key Expired");
			}
			catch(KeyInvalidException)
			{
				MessageBox.Show("Your current Product Key is invalid.  You will need to enter a new one to fully use this software. Otherwise, the software will run in demo mode." , "Product Key Invalid");
			}
			catch(LicenseeInvalidException)
			{
				MessageBox.Show("Your current Organization Information is invalid.  Please contact Customer Support for more information. The software will run in demo mode." , "Organization Information Invalid");
			}
			catch(Exception)
			{
				// This catch comes last so the specific key exceptions above keep their own
				// messages; any other exception type ends up here.
				MessageBox.Show("There has been an error in processing your product key. Please contact Customer Support for more information. The software will run in demo mode." , "Product Key Error");
			}
	
		}
	}
}

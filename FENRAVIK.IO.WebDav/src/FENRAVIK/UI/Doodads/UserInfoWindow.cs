/*
 * A modal login dialog. Run shows it over an owner window, and the caller then reads Cancelled,
 * Username and Password; Info and Status fill the explanation and error lines.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FENRAVIK.UI.Doodads
{
	/// <summary>
	/// Asks for the user name and password that a server wants.
	/// </summary>
	public class UserInfoWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label info_label;
		private System.Windows.Forms.Label username_label;
		private System.Windows.Forms.TextBox username_field;
		private System.Windows.Forms.Label password_label;
		private System.Windows.Forms.TextBox password_field;
		private System.Windows.Forms.Label status_label;
		private System.Windows.Forms.Button ok_button;
		private System.Windows.Forms.Button cancel_button;

		private bool cancelled;

		public UserInfoWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.info_label = new System.Windows.Forms.Label();
			this.username_label = new System.Windows.Forms.Label();
			this.username_field = new System.Windows.Forms.TextBox();
			this.password_label = new System.Windows.Forms.Label();
			this.password_field = new System.Windows.Forms.TextBox();
			this.status_label = new System.Windows.Forms.Label();
			this.ok_button = new System.Windows.Forms.Button();
			this.cancel_button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// info_label
			// 
			this.info_label.Location = new System.Drawing.Point(24, 16);
			this.info_label.Name = "info_label";
			this.info_label.Size = new System.Drawing.Size(320, 32);
			this.info_label.TabIndex = 0;
			// 
			// username_label
			// 
			this.username_label.Location = new System.Drawing.Point(24, 60);
			this.username_label.Name = "username_label";
			this.username_label.Size = new System.Drawing.Size(96, 20);
			this.username_label.TabIndex = 1;
			this.username_label.Text = "User name:";
			// 
			// username_field
			// 
			this.username_field.AccessibleName = "User name";
			this.username_field.Location = new System.Drawing.Point(128, 58);
			this.username_field.Name = "username_field";
			this.username_field.Size = new System.Drawing.Size(216, 20);
			this.username_field.TabIndex = 2;
			// 
			// password_label
			// 
			this.password_label.Location = new System.Drawing.Point(24, 90);
			this.password_label.Name = "password_label";
			this.password_label.Size = new System.Drawing.Size(96, 20);
			this.password_label.TabIndex = 3;
			this.password_label.Text = "Password:";
			// 
			// password_field
			// 
			this.password_field.AccessibleName = "Password";
			this.password_field.Location = new System.Drawing.Point(128, 88);
			this.password_field.Name = "password_field";
			this.password_field.PasswordChar = '*';
			this.password_field.Size = new System.Drawing.Size(216, 20);
			this.password_field.TabIndex = 4;
			// 
			// status_label
			// 
			this.status_label.Location = new System.Drawing.Point(24, 118);
			this.status_label.Name = "status_label";
			this.status_label.Size = new System.Drawing.Size(320, 20);
			this.status_label.TabIndex = 5;
			// 
			// ok_button
			// 
			this.ok_button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok_button.Location = new System.Drawing.Point(192, 148);
			this.ok_button.Name = "ok_button";
			this.ok_button.TabIndex = 6;
			this.ok_button.Text = "OK";
			// 
			// cancel_button
			// 
			this.cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel_button.Location = new System.Drawing.Point(96, 148);
			this.cancel_button.Name = "cancel_button";
			this.cancel_button.TabIndex = 7;
			this.cancel_button.Text = "Cancel";
			// 
			// UserInfoWindow
			// 
			this.AcceptButton = this.ok_button;
			this.CancelButton = this.cancel_button;
			this.ClientSize = new System.Drawing.Size(368, 188);
			this.Controls.Add(this.info_label);
			this.Controls.Add(this.username_label);
			this.Controls.Add(this.username_field);
			this.Controls.Add(this.password_label);
			this.Controls.Add(this.password_field);
			this.Controls.Add(this.status_label);
			this.Controls.Add(this.ok_button);
			this.Controls.Add(this.cancel_button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserInfoWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Password Required";
			this.ResumeLayout(false);

		}
		#endregion

		public string Info
		{
			set { info_label.Text = value; }
		}

		public string Status
		{
			get { return status_label.Text; }
			set { status_label.Text = value; }
		}

		public string Username
		{
			get { return username_field.Text; }
		}

		public string Password
		{
			get { return password_field.Text; }
			// The setter lets a reused window clear the old password before it is shown again.
			set { password_field.Text = value; }
		}

		public bool Cancelled
		{
			get { return cancelled; }
		}

		/// <summary>
		/// Shows the window until OK or Cancel; Cancelled tells which.
		/// </summary>
		public void Run(IWin32Window owner)
		{
			// Any result other than OK counts as cancelled, including closing the window. OK and
			// Cancel are the AcceptButton and CancelButton, so Enter and Escape work as well.
			cancelled = this.ShowDialog(owner) != DialogResult.OK;
		}
	}
}

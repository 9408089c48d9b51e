/*
 * Collects an e-mail address, a problem description and a zip-only choice in a modal dialog, with
 * its captions translated through the main form's translator. Create closes the dialog with OK,
 * but unless zip-only is ticked it first insists on a non-blank e-mail and description; Cancel
 * closes it with Cancel. The caller then reads ZipOnly and may call CreateTicketWithAttachment,
 * which reads the two text boxes, so it must be called while the form's controls still exist.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net.Http;
using System.Windows.Forms;
using Zenlefen.Launcher.Controls;
using Zenlefen.Patcher;

namespace Zenlefen.DiagUI
{
	/// <summary>
	/// Support case dialog: the player's e-mail address, a description of the problem, and whether
	/// only the zip file is wanted.
	/// </summary>
	public class SupportForm : Form
	{
		/// <summary>The main form, for translation, fonts and message boxes.</summary>
		private MainForm MainParent = null;

		/// <summary>
		/// Normal creator.
		/// </summary>
		/// <param name="parent">Main form</param>
		public SupportForm(MainForm parent)
		{
			MainParent = parent;
			// Must run before the lines below, which use each control's designer text as the key
			// to look up its translation.
			InitializeComponent();

			Translator translate = parent.GetTranslator();
			Text = translate[Text];
			labEmail.Text = translate[labEmail.Text];
			labDescription.Text = translate[labDescription.Text];
			cbZipOnly.Text = translate[cbZipOnly.Text];
			btnCreate.Caption = translate[btnCreate.Caption];
			btnCancel.Caption = translate[btnCancel.Caption];
			parent.FixupFont(this);
		}

		/// <summary>True if only the zip file is to be made, and no case sent.</summary>
		public bool ZipOnly
		{
			get { return cbZipOnly.Checked; }
		}

		/// <summary>
		/// Sends the case to the ticket server of the SupportTicketURL setting: the e-mail, the
		/// subject followed by the description, and the file, as one multipart request.
		/// </summary>
		/// <param name="file">Zip to attach</param>
		/// <param name="subject">Subject text</param>
		/// <returns>True if the server took the case.</returns>
		public bool CreateTicketWithAttachment(string file, string subject)
		{
			try
			{
				using (HttpClient client = new HttpClient())
				using (MultipartFormDataContent content = new MultipartFormDataContent())
				{
					content.Add(new StringContent(tbEmail.Text), "email");
					// The subject and description share one field, so a subject of "Crash" and a
					// description of "Freezes at start" are sent as "Crash\r\nFreezes at start".
					content.Add(new StringContent(subject + "\r\n" + tbDescription.Text), "subject");
					content.Add(new ByteArrayContent(File.ReadAllBytes(file)), "attachment", Path.GetFileName(file));
					// Result blocks the caller until the server answers, and any non-success
					// status gives false.
					return client.PostAsync(ConfigurationManager.AppSettings["SupportTicketURL"], content).Result.IsSuccessStatusCode;
				}
			}
			catch
			{
				// Any failure, such as an unreadable file or a network error, counts as the case
				// not being taken.
				return false;
			}
		}

		private void btnCreate_Click(object sender, EventArgs e)
		{
			// A case to be sent needs both an e-mail address and a description.
			if (cbZipOnly.Checked == false && (tbEmail.Text.Trim().Length == 0 || tbDescription.Text.Trim().Length == 0))
			{
				// Because of Trim, text of only spaces counts as empty, and with zip-only ticked
				// neither field is needed.
				MainParent.ShowMessageBox(MainParent.GetTranslator()["Please enter your e-mail address and a description of the problem."], null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		#region Windows Form Designer generated code

		/// <summary>Required method for Designer support.</summary>
		private void InitializeComponent()
		{
			this.labEmail = new System.Windows.Forms.Label();
			this.tbEmail = new System.Windows.Forms.TextBox();
			this.labDescription = new System.Windows.Forms.Label();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.cbZipOnly = new System.Windows.Forms.CheckBox();
			this.btnCreate = new Zenlefen.Launcher.Controls.ImageButton();
			this.btnCancel = new Zenlefen.Launcher.Controls.ImageButton();
			this.SuspendLayout();
			// 
			// labEmail
			// 
			this.labEmail.ForeColor = System.Drawing.Color.White;
			this.labEmail.Location = new System.Drawing.Point(12, 12);
			this.labEmail.Name = "labEmail";
			this.labEmail.Size = new System.Drawing.Size(456, 20);
			this.labEmail.Text = "Your e-mail address:";
			// 
			// tbEmail
			// 
			this.tbEmail.BackColor = System.Drawing.Color.FromArgb(32, 35, 50);
			this.tbEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbEmail.ForeColor = System.Drawing.Color.White;
			this.tbEmail.Location = new System.Drawing.Point(12, 34);
			this.tbEmail.Name = "tbEmail";
			this.tbEmail.Size = new System.Drawing.Size(456, 23);
			this.tbEmail.TabIndex = 1;
			// 
			// labDescription
			// 
			this.labDescription.ForeColor = System.Drawing.Color.White;
			this.labDescription.Location = new System.Drawing.Point(12, 66);
			this.labDescription.Name = "labDescription";
			this.labDescription.Size = new System.Drawing.Size(456, 20);
			this.labDescription.Text = "Description of the problem:";
			// 
			// tbDescription
			// 
			this.tbDescription.BackColor = System.Drawing.Color.FromArgb(32, 35, 50);
			this.tbDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbDescription.ForeColor = System.Drawing.Color.White;
			this.tbDescription.Location = new System.Drawing.Point(12, 88);
			this.tbDescription.Multiline = true;
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbDescription.Size = new System.Drawing.Size(456, 120);
			this.tbDescription.TabIndex = 2;
			// 
			// cbZipOnly
			// 
			this.cbZipOnly.ForeColor = System.Drawing.Color.White;
			this.cbZipOnly.Location = new System.Drawing.Point(12, 218);
			this.cbZipOnly.Name = "cbZipOnly";
			this.cbZipOnly.Size = new System.Drawing.Size(456, 24);
			this.cbZipOnly.TabIndex = 3;
			this.cbZipOnly.Text = "Create the zip file only";
			// 
			// btnCreate
			// 
			this.btnCreate.BitmapDisabled = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Disabled;
			this.btnCreate.BitmapHighlight = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Mouseover;
			this.btnCreate.BitmapNormal = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_normal;
			this.btnCreate.BitmapPressed = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_PRESSED;
			this.btnCreate.BlackIsTransparent = true;
			this.btnCreate.Caption = "Create";
			this.btnCreate.ForeColor = System.Drawing.Color.FromArgb(88, 143, 199);
			this.btnCreate.HighlightColor = System.Drawing.Color.White;
			this.btnCreate.Location = new System.Drawing.Point(190, 250);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new System.Drawing.Size(135, 35);
			this.btnCreate.TabIndex = 4;
			this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BitmapDisabled = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Disabled;
			this.btnCancel.BitmapHighlight = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Mouseover;
			this.btnCancel.BitmapNormal = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_normal;
			this.btnCancel.BitmapPressed = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_PRESSED;
			this.btnCancel.BlackIsTransparent = true;
			this.btnCancel.Caption = "Cancel";
			this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(88, 143, 199);
			this.btnCancel.HighlightColor = System.Drawing.Color.White;
			this.btnCancel.Location = new System.Drawing.Point(333, 250);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(135, 35);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// SupportForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(51, 56, 78);
			this.ClientSize = new System.Drawing.Size(480, 297);
			this.Controls.Add(this.labEmail);
			this.Controls.Add(this.tbEmail);
			this.Controls.Add(this.labDescription);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.cbZipOnly);
			this.Controls.Add(this.btnCreate);
			this.Controls.Add(this.btnCancel);
			this.Font = new System.Drawing.Font("Arial", 10F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SupportForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create Support Case";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label labEmail;
		private System.Windows.Forms.TextBox tbEmail;
		private System.Windows.Forms.Label labDescription;
		private System.Windows.Forms.TextBox tbDescription;
		private System.Windows.Forms.CheckBox cbZipOnly;
		private Zenlefen.Launcher.Controls.ImageButton btnCreate;
		private Zenlefen.Launcher.Controls.ImageButton btnCancel;

		#endregion
	}
}

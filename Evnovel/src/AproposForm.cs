/*
 * Shows a fixed-size About dialog whose label reads "Evnovel" followed by the executing assembly's
 * version. Its OK button carries DialogResult.OK and is the accept button, so Enter or a click
 * closes a modal showing.
 */
namespace Evnovel
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Reflection;

	/// <summary>
	/// About box: the program's name and version.
	/// </summary>
	public class AproposForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelNom;
		private System.Windows.Forms.Button buttonOK;

		public AproposForm()
		{
			InitializeComponent();
			labelNom.Text = "Evnovel " + Assembly.GetExecutingAssembly().GetName().Version;
		}

		#region Code généré par le Concepteur Windows Form
		private void InitializeComponent()
		{
			this.labelNom = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelNom
			// 
			this.labelNom.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelNom.Location = new System.Drawing.Point(12, 15);
			this.labelNom.Name = "labelNom";
			this.labelNom.Size = new System.Drawing.Size(210, 20);
			this.labelNom.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(147, 45);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 24);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// AproposForm
			// 
			this.AcceptButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(234, 81);
			this.ControlBox = false;
			this.Controls.Add(this.labelNom);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "AproposForm";
			this.ShowInTaskbar = false;
			this.Text = "About Evnovel";
			this.ResumeLayout(false);
		}
		#endregion
	}
}

/*
 * Lists sixteen cephalometric measures passed in by the caller, one line each with its unit, in a
 * fixed-size window that closes itself when OK is clicked.
 */
namespace Evnovel
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Report of the cephalometric angles computed by MainForm on the 21 landmarks.
	/// </summary>
	public class TweedForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBoxAngles;
		private System.Windows.Forms.Button buttonOK;

		public TweedForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clears the list before adding, so a second call replaces the lines rather than appending
		/// to them. The items follow the parameter order. Every double is formatted with "0.0", one
		/// decimal in the current culture, so 24.214 shows as "24.2". pourcent is an int and is
		/// printed as is with a mm unit, so -2 gives "AO-BO : -2 mm", the fourteenth line (index
		/// 13).
		/// </summary>
		public void AfficheAngles(double fmia, double fma, double impa, double axeFacial, double facialDepth, double sna, double snb, double anb, double gognSn, double occ, double isupfm, double isupiinf, double basn, int pourcent, double indexFacial, double maxiBas)
		{
			listBoxAngles.Items.Clear();
			listBoxAngles.Items.AddRange(new object[] {
				"FMIA : " + fmia.ToString("0.0") + "°",
				"FMA : " + fma.ToString("0.0") + "°",
				"IMPA : " + impa.ToString("0.0") + "°",
				"Facial axis : " + axeFacial.ToString("0.0") + "°",
				"Facial depth : " + facialDepth.ToString("0.0") + "°",
				"SNA : " + sna.ToString("0.0") + "°",
				"SNB : " + snb.ToString("0.0") + "°",
				"ANB : " + anb.ToString("0.0") + "°",
				"GoGn-SN : " + gognSn.ToString("0.0") + "°",
				"Occlusal plane-FH : " + occ.ToString("0.0") + "°",
				"Upper incisor-FH : " + isupfm.ToString("0.0") + "°",
				"Interincisal : " + isupiinf.ToString("0.0") + "°",
				"Ba-S-N : " + basn.ToString("0.0") + "°",
				"AO-BO : " + pourcent + " mm",
				"Facial index : " + indexFacial.ToString("0.0") + " %",
				"Palatal plane-MP : " + maxiBas.ToString("0.0") + "°"});
		}

		#region Code généré par le Concepteur Windows Form
		private void InitializeComponent()
		{
			this.listBoxAngles = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBoxAngles
			// 
			this.listBoxAngles.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listBoxAngles.Location = new System.Drawing.Point(12, 12);
			this.listBoxAngles.Name = "listBoxAngles";
			this.listBoxAngles.Size = new System.Drawing.Size(230, 290);
			this.listBoxAngles.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(167, 310);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 24);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.ButtonOKClick);
			// 
			// TweedForm
			// 
			this.ClientSize = new System.Drawing.Size(254, 346);
			this.Controls.Add(this.listBoxAngles);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "TweedForm";
			this.ShowInTaskbar = false;
			this.Text = "Cephalometric angles";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The OK button has no DialogResult, so this handler is what closes the window.
		/// </summary>
		private void ButtonOKClick(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}

/*
 * Lays out eighteen label and spinner pairs in two columns of nine. Labels are read from the
 * MainMessages resources as Pt1 to Pt18, and each spinner holds a weight from 0 to 1 in steps of
 * 0.1. Confirming copies the values, by index, into the owner's weightsvector and asks the owner
 * to redo the weighted superimposition with it.
 */
namespace Evnovel
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Resources;
	using System.Reflection;

	/// <summary>
	/// Weights (0 to 1) of the 18 landmarks in the comparison's superimposition; confirming puts
	/// them into the owner's weightsvector and runs the superimposition again.
	/// </summary>
	public class WeightsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label[] labelsPoints;
		private System.Windows.Forms.NumericUpDown[] poids;
		private System.Windows.Forms.Button buttonConfirme;
		private ResourceManager rM;

		public WeightsForm()
		{
			rM = new ResourceManager("Evnovel.MainMessages",Assembly.GetExecutingAssembly());
			InitializeComponent();
		}

		// Remet tous les poids à 1
		public void reinitialise()
		{
			// Only the spinners change here; the owner's weightsvector keeps its values until the
			// next confirmation.
			foreach (NumericUpDown p in poids)
				p.Value = 1;
		}

		#region Code généré par le Concepteur Windows Form
		private void InitializeComponent()
		{
			this.labelsPoints = new System.Windows.Forms.Label[18];
			this.poids = new System.Windows.Forms.NumericUpDown[18];
			this.buttonConfirme = new System.Windows.Forms.Button();
			this.SuspendLayout();
			for (int i=0;i<18;i++) {
				int x = 12+(i/9)*240, y = 12+(i%9)*28;
				this.labelsPoints[i] = new System.Windows.Forms.Label();
				this.labelsPoints[i].Location = new System.Drawing.Point(x, y+3);
				this.labelsPoints[i].Size = new System.Drawing.Size(170, 20);
				this.labelsPoints[i].Text = rM.GetString("Pt"+(i+1));
				this.poids[i] = new System.Windows.Forms.NumericUpDown();
				this.poids[i].DecimalPlaces = 1;
				this.poids[i].Increment = 0.1m;
				this.poids[i].Maximum = 1;
				this.poids[i].Location = new System.Drawing.Point(x+175, y);
				this.poids[i].Size = new System.Drawing.Size(50, 20);
				this.poids[i].Value = 1;
				this.Controls.Add(this.labelsPoints[i]);
				this.Controls.Add(this.poids[i]);
			}
			// 
			// buttonConfirme
			// 
			this.buttonConfirme.Location = new System.Drawing.Point(387, 268);
			this.buttonConfirme.Name = "buttonConfirme";
			this.buttonConfirme.Size = new System.Drawing.Size(75, 24);
			this.buttonConfirme.Text = "OK";
			this.buttonConfirme.Click += new System.EventHandler(this.ButtonConfirmeClick);
			// 
			// WeightsForm
			// 
			this.ClientSize = new System.Drawing.Size(474, 304);
			this.ControlBox = false;
			this.Controls.Add(this.buttonConfirme);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "WeightsForm";
			this.ShowInTaskbar = false;
			this.Text = "Weights";
			this.ResumeLayout(false);
		}
		#endregion

		private void ButtonConfirmeClick(object sender, System.EventArgs e)
		{
			// Owner must be a MainForm: another type makes the cast throw, and no owner makes the
			// next lines fail.
			MainForm fenprincipale = (MainForm) this.Owner;
			for (int i=0;i<poids.Length;i++)
				fenprincipale.weightsvector[i] = (double) poids[i].Value;
			fenprincipale.SuperPond2Traces(fenprincipale.weightsvector);
		}
	}
}

/*
 * Lets the user edit the main window's four tracing colours, background colour and line thickness.
 * The constructor loads the resource table, and Load then uses it to label every control. Load
 * also reads the owner into fenprincipale, which every handler below relies on. Each colour button
 * opens the one shared ColorDialog and, on OK, writes the picked colour both to its own background
 * and to the matching owner field. The two radio buttons write thickness 1 or 2. OK closes the
 * dialog and asks the owner to repaint.
 */
namespace Evnovel
{
	using System;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using System.Resources;
	using System.Reflection;

	/// <summary>
	/// Dialog that edits the main window's tracing colours and line thickness directly; every
	/// change is written to the owner at once, so there is no cancel or rollback.
	/// </summary>
	public class OptionsForm : System.Windows.Forms.Form 
	{
		private System.Windows.Forms.RadioButton radioButtonFin;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.Button buttonColorTtt;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonColorRef;
		private System.Windows.Forms.Button buttonColorInd;
		private System.Windows.Forms.RadioButton radioButtonEpais;
		private System.Windows.Forms.Button buttonColorFin;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button buttonColorFond;
		private ResourceManager rM;
		/// <summary>
		/// Null until OptionsFormLoad assigns it, so any handler that ran before Load would throw
		/// on its first dereference.
		/// </summary>
		private MainForm fenprincipale;
      	
		public OptionsForm() 
		{
			InitializeComponent();
			// Created here, before Load, because Load reads every caption through it using the
			// current UI culture; if the resource set cannot be found, the first GetString throws
			// instead of returning text.
			rM = new ResourceManager("Evnovel.OptionsMessages",Assembly.GetExecutingAssembly());		
		}

		private void OptionsFormLoad(object sender, System.EventArgs e)
		{
			// Owner must be set by the caller (for example through ShowDialog(owner)) before Load,
			// or this cast yields null and every handler below fails.
			fenprincipale = (MainForm) this.Owner;
			
			// Each colour button's background is the only on-screen preview of the owner's current
			// colour, and the click handlers keep the two equal.
			buttonColorInd.BackColor = fenprincipale.couleur1;
			buttonColorRef.BackColor = fenprincipale.couleur2;
			buttonColorFin.BackColor = fenprincipale.couleur3;
			buttonColorTtt.BackColor = fenprincipale.couleur4;
			buttonColorFond.BackColor = fenprincipale.couleurFond;
			
			// Only a thickness of 1 maps to the thin button; any other value, not just 2, shows as
			// thick.
			if (fenprincipale.epaisseur == 1) {
				// Checking a radio button here fires its CheckedChanged handler, which rewrites
				// the same thickness back to the owner, so the order after the owner assignment
				// matters.
				radioButtonFin.Checked = true;
			} else {
				// Worked case: an owner thickness of 3 checks this button, its handler then writes
				// 2 back, so simply opening the dialog turns any thickness other than 1 into 2.
				radioButtonEpais.Checked = true;
			}
			
			// Localisation des messages
			this.Text = rM.GetString("Titre"); 
			label7.Text = rM.GetString("Lignes");
			radioButtonEpais.Text = rM.GetString("Epais");
			radioButtonFin.Text = rM.GetString("Fin");
			buttonOK.Text = rM.GetString("OK");
			label1.Text = rM.GetString("Couleur");
			buttonColorFond.Text = rM.GetString("BoutonFond");
			buttonColorFin.Text  = rM.GetString("BoutonFin");
			buttonColorInd.Text = rM.GetString("BoutonInd");
			buttonColorRef.Text = rM.GetString("BoutonRef");
			buttonColorTtt.Text = rM.GetString("BoutonTtt");
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent() 
		{
			this.buttonColorFond = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonColorTtt = new System.Windows.Forms.Button();
			this.buttonColorFin = new System.Windows.Forms.Button();
			this.buttonColorRef = new System.Windows.Forms.Button();
			this.buttonColorInd = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.radioButtonEpais = new System.Windows.Forms.RadioButton();
			this.radioButtonFin = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonColorFond
			// 
			this.buttonColorFond.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.buttonColorFond.Location = new System.Drawing.Point(16, 123);
			this.buttonColorFond.Name = "buttonColorFond";
			this.buttonColorFond.Size = new System.Drawing.Size(75, 23);
			this.buttonColorFond.TabIndex = 19;
			this.buttonColorFond.Click += new System.EventHandler(this.buttonColorFondClick);
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(139, 9);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(75, 15);
			this.label7.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(30, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(75, 15);
			this.label1.TabIndex = 1;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.buttonColorFond);
			this.panel1.Controls.Add(this.buttonColorTtt);
			this.panel1.Controls.Add(this.buttonColorFin);
			this.panel1.Controls.Add(this.buttonColorRef);
			this.panel1.Controls.Add(this.buttonColorInd);
			this.panel1.Location = new System.Drawing.Point(12, 27);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(110, 153);
			this.panel1.TabIndex = 3;
			// 
			// buttonColorTtt
			// 
			this.buttonColorTtt.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.buttonColorTtt.Location = new System.Drawing.Point(16, 94);
			this.buttonColorTtt.Name = "buttonColorTtt";
			this.buttonColorTtt.Size = new System.Drawing.Size(75, 23);
			this.buttonColorTtt.TabIndex = 18;
			this.buttonColorTtt.Click += new System.EventHandler(this.buttonColorTttClick);
			// 
			// buttonColorFin
			// 
			this.buttonColorFin.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.buttonColorFin.Location = new System.Drawing.Point(16, 65);
			this.buttonColorFin.Name = "buttonColorFin";
			this.buttonColorFin.Size = new System.Drawing.Size(75, 23);
			this.buttonColorFin.TabIndex = 17;
			this.buttonColorFin.Click += new System.EventHandler(this.buttonColorFinClick);
			// 
			// buttonColorRef
			// 
			this.buttonColorRef.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.buttonColorRef.Location = new System.Drawing.Point(16, 36);
			this.buttonColorRef.Name = "buttonColorRef";
			this.buttonColorRef.Size = new System.Drawing.Size(75, 23);
			this.buttonColorRef.TabIndex = 16;
			this.buttonColorRef.Click += new System.EventHandler(this.buttonColorRefClick);
			// 
			// buttonColorInd
			// 
			this.buttonColorInd.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.buttonColorInd.Location = new System.Drawing.Point(16, 7);
			this.buttonColorInd.Name = "buttonColorInd";
			this.buttonColorInd.Size = new System.Drawing.Size(75, 23);
			this.buttonColorInd.TabIndex = 15;
			this.buttonColorInd.Click += new System.EventHandler(this.buttonColorIndClick);
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Controls.Add(this.radioButtonEpais);
			this.panel2.Controls.Add(this.radioButtonFin);
			this.panel2.Location = new System.Drawing.Point(128, 27);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(95, 72);
			this.panel2.TabIndex = 5;
			// 
			// radioButtonEpais
			// 
			this.radioButtonEpais.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButtonEpais.Location = new System.Drawing.Point(24, 38);
			this.radioButtonEpais.Name = "radioButtonEpais";
			this.radioButtonEpais.Size = new System.Drawing.Size(69, 24);
			this.radioButtonEpais.TabIndex = 3;
			this.radioButtonEpais.CheckedChanged += new System.EventHandler(this.RadioButtonEpaisCheckedChanged);
			// 
			// radioButtonFin
			// 
			this.radioButtonFin.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButtonFin.Location = new System.Drawing.Point(24, 8);
			this.radioButtonFin.Name = "radioButtonFin";
			this.radioButtonFin.Size = new System.Drawing.Size(64, 24);
			this.radioButtonFin.TabIndex = 2;
			this.radioButtonFin.CheckedChanged += new System.EventHandler(this.RadioButtonFinCheckedChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonOK.Location = new System.Drawing.Point(139, 123);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 24);
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Click += new System.EventHandler(this.ButtonOKClick);
			// 
			// OptionsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(234, 196);
			this.ControlBox = false;
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "OptionsForm";
			this.ShowInTaskbar = false;
			this.Text = "Options des tracés";
			this.Load += new System.EventHandler(this.OptionsFormLoad);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void buttonColorIndClick(object sender, System.EventArgs e)
		{
			// The same ColorDialog is reused, so it opens on the last colour picked for any
			// button, not on this button's current colour.
			if (colorDialog1.ShowDialog() == DialogResult.OK) {
				// The button and the owner field take the same dialog value in one step, so they
				// cannot drift apart; Cancel or closing the picker leaves both unchanged.
				buttonColorInd.BackColor = colorDialog1.Color;
				fenprincipale.couleur1 = colorDialog1.Color;
			}
		}
		
		private void buttonColorRefClick(object sender, System.EventArgs e)
		{
			if (colorDialog1.ShowDialog() == DialogResult.OK) {
				buttonColorRef.BackColor = colorDialog1.Color;
				fenprincipale.couleur2 = colorDialog1.Color;
			}
		}

		private void buttonColorFinClick(object sender, System.EventArgs e)
		{
			if (colorDialog1.ShowDialog() == DialogResult.OK) {
				buttonColorFin.BackColor = colorDialog1.Color;
				fenprincipale.couleur3 = colorDialog1.Color;
			}
		}

		private void buttonColorTttClick(object sender, System.EventArgs e)
		{
			if (colorDialog1.ShowDialog() == DialogResult.OK) {
				buttonColorTtt.BackColor = colorDialog1.Color;
				// Same pattern as the other colour buttons, here for couleur4.
				fenprincipale.couleur4 = colorDialog1.Color;
			}
		}
		
		private void buttonColorFondClick(object sender, System.EventArgs e)
		{
			if (colorDialog1.ShowDialog() == DialogResult.OK) {
				buttonColorFond.BackColor = colorDialog1.Color;
				// The background colour follows the same immediate-write rule, so the owner keeps
				// it even without pressing OK.
				fenprincipale.couleurFond = colorDialog1.Color;
			}
		}

		private void RadioButtonEpaisCheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires on both checking and unchecking, and this handler writes 2
			// without testing Checked.
			fenprincipale.epaisseur = 2;
		}

		private void RadioButtonFinCheckedChanged(object sender, System.EventArgs e)
		{
			fenprincipale.epaisseur = 1;
		}
		
		/// <summary>
		/// No control in this form is wired to this handler or the next one, so the ethnic value is
		/// never changed from this dialog.
		/// </summary>
		private void RadioButtonEuropeCheckedChanged(object sender, System.EventArgs e)
		{
			fenprincipale.ethnic = 0;
		}

		private void RadioButtonMarocCheckedChanged(object sender, System.EventArgs e)
		{
			fenprincipale.ethnic = 1;
		}

		private void ButtonOKClick(object sender, System.EventArgs e)
		{
			// The owner is repainted after the dialog closes so the new colours and thickness take
			// effect on screen.
			Close();
			// On a dialog shown with ShowDialog, Close only ends the modal loop, so this line
			// still runs and fenprincipale is still set.
			fenprincipale.Invalidate();
		}
	}
}

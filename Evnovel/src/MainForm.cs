/*
 * Runs the main window of a point-digitising tool: the user loads a background image, clicks up to
 * pointfinal landmarks in order, and their coordinates, scaled by the image height, are kept in
 * Indi. Later steps build more shapes from Indi: VTO from a reference consensus during analysis,
 * IndiTtt from a treatment or from a second case, and Tweed from all 21 points for the angle
 * report. The fields dessin and TWEED choose what the Paint handler draws over the image.
 * Coordinates go to .dt2 and text files, and archives bundle the image and .dt2 through numbered
 * folders under the temp directory.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using Algo2D;
using Crypto2D;
using System.IO;
using System.Data;
using System.Diagnostics;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Checksums;
using ICSharpCode.SharpZipLib.Zip;

namespace Evnovel {
	public class MainForm : System.Windows.Forms.Form {
		private System.Windows.Forms.SaveFileDialog SaveDt2Dialog;
		private System.Windows.Forms.OpenFileDialog openImageDialog;
		private System.Windows.Forms.SaveFileDialog SaveApsDialog;
		private System.Data.DataSet dataSetOptions;
		private System.Windows.Forms.OpenFileDialog openBinDialog;
		/// <summary>
		/// Container for designer components; Dispose releases it together with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		// Gestionnaire de ressources
		private ResourceManager rM = new ResourceManager("Evnovel.MainMessages", Assembly.GetExecutingAssembly());
		/// <summary>
		/// Angle report window from the last angle computation; it is disposed whenever a new image
		/// or new coordinates are loaded, so an old report never stays open beside a different
		/// case.
		/// </summary>
		private TweedForm rapportTweed = null;
		private OptionsForm options = null;
		/// <summary>
		/// Background image loaded from disk. It stays null until the first image opens, and the
		/// Paint handler draws nothing at all while it is null.
		/// </summary>
		private System.Drawing.Image imageFond = null;
		/// <summary>
		/// Overlay layer the points are drawn on, sized to the zoomed image. It is cleared and
		/// redrawn on every paint, and its height is the divisor that turns mouse positions into
		/// stored coordinates.
		/// </summary>
		private System.Drawing.Bitmap bmp;
		/// <summary>
		/// Size at which the background is drawn, the image size times zoom; copy and export build
		/// their bitmaps at this size.
		/// </summary>
		private System.Drawing.Rectangle curRect;

		private Algo2D.AlgoClass2D algo2d = new Algo2D.AlgoClass2D();
		/// <summary>
		/// Source of the consensus shapes, the typology and growth vectors, and the per-population
		/// references read during analysis.
		/// </summary>
		private Reference dataReferences = new Reference();
		/// <summary>
		/// Indi holds the points the user placed; IndiTtt receives the result of a treatment or
		/// comparison; VTO receives the shape built by the analysis.
		/// </summary>
		private Data22 Indi = new Data22();
		private Data22 IndiTtt = new Data22();
		private Data22 VTO = new Data22();
		/// <summary>
		/// Number of points placed so far, which is also the index the next click writes to. It
		/// runs from 0 up to pointfinal, and most commands check it against point18 or pointfinal
		/// before doing anything.
		/// </summary>
		private int pointcourant = 0;
		public int ndim = 2;
		/// <summary>
		/// Scale factor shared by the background and the overlay. The toolbar buttons change it by
		/// 0.2 and the PageUp and PageDown keys by 0.25, and fonctionZoom rebuilds the overlay
		/// after each change.
		/// </summary>
		private float zoom = 1;
		/// <summary>
		/// When true, painting clears to couleurFond instead of drawing the image; copy and export
		/// honour the same flag.
		/// </summary>
		public bool fondblanc = false;
		/// <summary>
		/// Set when the points combo is clicked or dropped down; the next left click then replaces
		/// the point selected in the combo instead of appending one, and the flag drops back to
		/// false.
		/// </summary>
		public bool corrige = false;
		/// <summary>
		/// Marks work that may need saving. A left click on the image or loading coordinates sets
		/// it, a saved archive clears it, and closing the window asks to save while it is true.
		/// </summary>
		private bool click = false;
		public bool MODIF = false;
		private int dessin = 0;//0 rien, 1 VTO, 2 Ttt, 3 VTO+Ttt
		private bool tracelien = true; //true lien indiTtt/VTO 
		// Stockage des informations pour transformation
		private double amplitudetraitement;
		private double[][] consTraitement;
		private double[][] vecTraitement;
		/// <summary>
		/// True only after an analysis has built VTO; while set, drawing a treatment also realigns
		/// VTO through ReAjusteConsensus. Opening an image or coordinates sets it back to false.
		/// </summary>
		private bool diagnostic = false;
		// consensus pour projections des vie
		private double[][] matConsOriginal;
		private double[][] vecTypologie;
		private double[][] vecCroissance;
		/// <summary>
		/// Weights window owned by this form; it is shown after a comparison and hidden when an
		/// image or archive is opened or when VTO is drawn.
		/// </summary>
		private WeightsForm weights = new WeightsForm();
		public Tweed22 Tweed = new Tweed22();
		/// <summary>
		/// While TWEED is true, Dessine draws only the Tweed lines. The angle command sets it; any
		/// mouse press, an analysis, loading coordinates or a failed angle command clears it.
		/// </summary>
		public bool TWEED = false; // tracé Tweed?
		public string utilisateur = "", dateLimite = "";
		// options
		public int epaisseur = 2;
		/// <summary>
		/// point18 is the number of points used by analysis, treatment, comparison and .dt2 saving;
		/// pointfinal is the number the text export and the angle report need, and clicking stops
		/// once it is reached.
		/// </summary>
		public int point18 = 18;
		public int pointfinal = 21;
		public System.Drawing.Color couleur1 = System.Drawing.Color.CornflowerBlue;
		public System.Drawing.Color couleur2 = System.Drawing.Color.Lime;
		public System.Drawing.Color couleur3 = System.Drawing.Color.Red;
		public System.Drawing.Color couleur4 = System.Drawing.Color.Orange;
		public System.Drawing.Color couleurFond = System.Drawing.Color.Black;

		/// <summary>
		/// Reference choice, 0 to 2, copied from the reference combo index; the analysis switch
		/// picks its consensus by this value.
		/// </summary>
		public uint ethnic = 0;
		/// <summary>
		/// Options file under the user's application data folder; EnregistreFichierXml creates its
		/// folder before writing.
		/// </summary>
		private string nomfichieroptionsxml = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Evnovel/optionsevnovel.xml";
		/// <summary>
		/// One weight per analysed point (18 entries); each comparison resets the first point18 of
		/// them to 1 before the first superposition.
		/// </summary>
		public double[] weightsvector = new double[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		/// <summary>
		/// fichierimage is the image copied into saved archives; fichier2compare is the extracted
		/// .dt2 that SuperPond2Traces reads; nomarchive is the command-line archive whose name
		/// becomes the title at load.
		/// </summary>
		private string fichierimage = "", fichier2compare = "", nomarchive = "";
		private System.Windows.Forms.ToolStripMenuItem ExportJpegToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolStripButtonBackground;
		private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
		private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
		private System.Windows.Forms.ToolStripMenuItem computeToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolStripButtonPreferences;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
		private System.Windows.Forms.ToolStripButton toolStripButtonTttMoins;
		private System.Windows.Forms.ToolStripButton toolStripButtonTttPlus;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxReference;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxTraitement;
		private System.Windows.Forms.ToolStripButton toolStripButtonOuvreImage;
		private System.Windows.Forms.ToolStripButton toolStripButtonPlus;
		private System.Windows.Forms.ToolStripButton toolStripButtonMoins;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxPoints;
		private System.Windows.Forms.ToolStripButton toolStripButtonOuvreArchive;
		private System.Windows.Forms.ToolStripButton toolStripButtonEnregistreArchive;
		private System.Windows.Forms.ToolStripButton toolStripButtonAnalyse;
		private System.Windows.Forms.ToolStripButton toolStripButtonAngles;
		private System.Windows.Forms.ToolStripButton toolStripButtonCompare;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Data.DataSet dataSetTraitements;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem cancelAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem cancelLastToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pointsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem backgroundToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem anglesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem treatmentToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem comparisonToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem analyseToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem quitToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem copyImageToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem saveArchiveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openArchiveToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem dt2FileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem apsFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveCoordinatesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openCoordinatesToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem openImageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.MenuStrip menuStrip1;

		/// <summary>
		/// InitializeComponent must run before AfficheMenus because that method sets texts on the
		/// controls it creates. The five point18 by ndim arrays are allocated here because the
		/// analysis and treatment code write into them by index and never allocate them.
		/// </summary>
		public MainForm() {
			// 
			// Requis pour la prise en charge du concepteur
			// 
			InitializeComponent();
			// Setting the reference combo to index 0 inside AfficheMenus already fires its
			// SelectedIndexChanged handler, wired in InitializeComponent, which sets ethnic to 0.
			AfficheMenus();
			weights.Owner = this;
			// Pour améliorer le graphisme des lignes inclinées
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			matConsOriginal = new double[point18][];
			for (int j=0;j<point18;j++) {
				matConsOriginal[j] = new double[ndim];
			}
			vecTypologie = new double[point18][];
			for (int j=0;j<point18;j++) {
				vecTypologie[j] = new double[ndim];
			}
			vecCroissance = new double[point18][];
			for (int j=0;j<point18;j++) {
				vecCroissance[j] = new double[ndim];
			}
			consTraitement = new double[point18][];
			for (int j=0;j<point18;j++) {
				consTraitement[j] = new double[ndim];
			}
			vecTraitement = new double[point18][];
			for (int j=0;j<point18;j++) {
				vecTraitement[j] = new double[ndim];
			}
		} // fin constructeur

		/// <summary> 
		/// Constructeur avec un fichier à ouvrir en argument
		/// </summary>
		public MainForm(string file): this() {
			// A missing file leaves the window empty; nomarchive then stays empty and the title
			// set at load does not change.
			if(!File.Exists(file))
				return;
			OpenArchive(file);
			nomarchive=file;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Point d'entrée principal de l'application.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			// Only the first argument is used, as the path of an archive to open at start.
			if (args.Length == 0)
				Application.Run(new MainForm());
			else
				Application.Run(new MainForm(args[0]));
		}
		/// <summary>
		/// Options are read before the window is maximised. Temp folders from earlier runs are
		/// cleared with any failure ignored, and the treatment list is loaded last so its combo is
		/// filled once the window is ready.
		/// </summary>
		void MainFormLoad(object sender, System.EventArgs e) {
			// Récupération des options et positionnement
			try {
				lectureoptionsXML();
				WindowState = System.Windows.Forms.FormWindowState.Maximized;
				toolStripContainer1.Location = new Point(0,0);
				AfficheNomPatient(nomarchive);
			}
			catch(Exception) {
				// If the steps in the try fail, the user is asked whether to compose a mail
				// through the shell; the application exits on either answer.
				DialogResult optionsManquantes = MessageBox.Show(rM.GetString("ChargerLicence"),rM.GetString("LicenceAbsente"),MessageBoxButtons.YesNo);
				if (optionsManquantes == DialogResult.Yes) {
					string url="mailto:contact@vendor.example?subject=Licence&body=";
					Process P = new Process();
					P.StartInfo.FileName = url;
					P.Start();
					Application.Exit();
				}
				else if (optionsManquantes == DialogResult.No)
					Application.Exit();
			}
			// élimine les fichiers temporaires
			try {
				Nettoie();
			} catch { }
			// lit la liste des traitements disponibles
			lecturetraitementsXML();
		}
		/// <summary>
		/// Walks numbered subfolders from 0 upward while they exist and stops at the first missing
		/// number. Each folder only loses evnovel.jpg and evnovel.dt2 before the non-recursive
		/// Directory.Delete, so a folder holding any other file makes Delete throw; MainFormLoad
		/// swallows that and the walk ends there.
		/// </summary>
		private void Nettoie() {
			string nom = Path.GetTempPath()+"/Evnovel";
			for(int k=0; Directory.Exists(nom+"/"+k); k++) {
				File.Delete(nom+"/"+k+"/evnovel.jpg");
				File.Delete(nom+"/"+k+"/evnovel.dt2");
				Directory.Delete(nom+"/"+k);
			}
		}
		/// <summary>
		/// Applies localised texts from MainMessages to the menus, tooltips and combos. If reading
		/// the resources throws, the remaining items keep their designer texts and a plain message
		/// is shown.
		/// </summary>
		private void AfficheMenus() {
			try {
				fileToolStripMenuItem.Text=rM.GetString("M_File");
				openImageToolStripMenuItem.Text=rM.GetString("M_Open1");
				openCoordinatesToolStripMenuItem.Text=rM.GetString("M_Open2");
				saveCoordinatesToolStripMenuItem.Text=rM.GetString("M_Save1");
				apsFileToolStripMenuItem.Text=rM.GetString("M_Aps");
				dt2FileToolStripMenuItem.Text=rM.GetString("M_Dt2");
				openArchiveToolStripMenuItem.Text=rM.GetString("M_Open3");
				saveArchiveToolStripMenuItem.Text=rM.GetString("M_Save2");
				copyImageToolStripMenuItem.Text=rM.GetString("M_Copy");
				quitToolStripMenuItem.Text=rM.GetString("M_Quit");
				// traitements
				computeToolStripMenuItem.Text=rM.GetString("M_Compute");
				analyseToolStripMenuItem.Text=rM.GetString("M_Analyse");
				comparisonToolStripMenuItem.Text=rM.GetString("M_Compare");
				treatmentToolStripMenuItem.Text=rM.GetString("M_Treatment");
				anglesToolStripMenuItem.Text=rM.GetString("M_Classical");
				// affichage
				viewToolStripMenuItem.Text=rM.GetString("M_View");
				preferencesToolStripMenuItem.Text=rM.GetString("M_Preferences");
				backgroundToolStripMenuItem.Text=rM.GetString("M_Background");
				pointsToolStripMenuItem.Text=rM.GetString("M_Points");
				cancelLastToolStripMenuItem.Text=rM.GetString("M_Last");
				cancelAllToolStripMenuItem.Text=rM.GetString("M_All");
				// help
				toolStripMenuItem6.Text="?";
				helpToolStripMenuItem.Text=rM.GetString("M_Help");
				aboutToolStripMenuItem.Text=rM.GetString("M_About");
				// toolbar tips
				toolStripButtonOuvreImage.ToolTipText=rM.GetString("M_Open1");
				toolStripButtonOuvreArchive.ToolTipText=rM.GetString("M_Open3");
				toolStripButtonEnregistreArchive.ToolTipText=rM.GetString("M_Save2");
				toolStripButtonAnalyse.ToolTipText=rM.GetString("M_Analyse");
				toolStripButtonAngles.ToolTipText=rM.GetString("Angles");
				toolStripButtonCompare.ToolTipText=rM.GetString("M_Compare");
				toolStripButtonBackground.ToolTipText=rM.GetString("M_Background");
				toolStripButtonPreferences.ToolTipText=rM.GetString("M_Preferences");
				toolStripButtonCopy.ToolTipText=rM.GetString("M_Copy");
				toolStripButtonHelp.ToolTipText=rM.GetString("M_Help");
				toolStripComboBoxPoints.ToolTipText=rM.GetString("M_Points");
				// 21 point labels plus "OK" make 22 entries: index i names point i, and index 21
				// ("OK") is selected once all pointfinal points are placed, which is why the code
				// can set SelectedIndex to pointcourant all the way up to pointfinal.
				toolStripComboBoxPoints.Items.AddRange(new object[]{
										rM.GetString("Pt1"),
										rM.GetString("Pt2"),
										rM.GetString("Pt3"),
										rM.GetString("Pt4"),
										rM.GetString("Pt5"),
										rM.GetString("Pt6"),
										rM.GetString("Pt7"),
										rM.GetString("Pt8"),
										rM.GetString("Pt9"),
										rM.GetString("Pt10"),
										rM.GetString("Pt11"),
										rM.GetString("Pt12"),
										rM.GetString("Pt13"),
										rM.GetString("Pt14"),
										rM.GetString("Pt15"),
										rM.GetString("Pt16"),
										rM.GetString("Pt17"),
										rM.GetString("Pt18"),
										rM.GetString("Pt19"),
										rM.GetString("Pt20"),
										rM.GetString("Pt21"),
										"OK"});
				// The order of the three references matches the values 0, 1 and 2 that the
				// reference handler puts in ethnic and that the analysis switch reads.
				toolStripComboBoxReference.Items.AddRange(new object[]{
											rM.GetString("Caucase"),
											rM.GetString("Mediterranee"),
											rM.GetString("Chine")});
				toolStripComboBoxReference.SelectedIndex=pointcourant;
				toolStripComboBoxTraitement.ToolTipText=rM.GetString("Traitement");
			}
			catch(Exception) {
				System.Windows.Forms.MessageBox.Show("Ressources not available");
			}
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.openBinDialog = new System.Windows.Forms.OpenFileDialog();
			this.dataSetOptions = new System.Data.DataSet();
			this.SaveApsDialog = new System.Windows.Forms.SaveFileDialog();
			this.openImageDialog = new System.Windows.Forms.OpenFileDialog();
			this.SaveDt2Dialog = new System.Windows.Forms.SaveFileDialog();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.openCoordinatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveCoordinatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.apsFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dt2FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.openArchiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveArchiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.copyImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ExportJpegToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.computeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.analyseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.comparisonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.treatmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.anglesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.backgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.pointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cancelLastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cancelAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dataSetTraitements = new System.Data.DataSet();
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonOuvreImage = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonMoins = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonPlus = new System.Windows.Forms.ToolStripButton();
			this.toolStripComboBoxPoints = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripButtonOuvreArchive = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonEnregistreArchive = new System.Windows.Forms.ToolStripButton();
			this.toolStripComboBoxReference = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripButtonAnalyse = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonCompare = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonAngles = new System.Windows.Forms.ToolStripButton();
			this.toolStripComboBoxTraitement = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripButtonTttMoins = new System.Windows.Forms.ToolStripButton();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripButtonTttPlus = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonBackground = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonPreferences = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
			((System.ComponentModel.ISupportInitialize)(this.dataSetOptions)).BeginInit();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataSetTraitements)).BeginInit();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// openBinDialog
			// 
			this.openBinDialog.Filter = "Bin files|*.bin";
			// 
			// dataSetOptions
			// 
			this.dataSetOptions.DataSetName = "OptionsDataSet";
			this.dataSetOptions.Locale = new System.Globalization.CultureInfo("");
			// 
			// SaveApsDialog
			// 
			this.SaveApsDialog.Filter = "Aps (*.dat)|*.dat";
			// 
			// openImageDialog
			// 
			this.openImageDialog.Filter = "Images (*.bmp;*.jpg;*.png;*.gif;*. tif)|*.bmp;*.jpg;*.png;*.gif;*.tif";
			// 
			// SaveDt2Dialog
			// 
			this.SaveDt2Dialog.Filter = "Donnes (*.dt2)|*.dt2";
			// 
			// menuStrip1
			// 
			this.menuStrip1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.menuStrip1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.computeToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolStripMenuItem6});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(805, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openImageToolStripMenuItem,
            this.toolStripMenuItem1,
            this.openCoordinatesToolStripMenuItem,
            this.saveCoordinatesToolStripMenuItem,
            this.toolStripMenuItem2,
            this.openArchiveToolStripMenuItem,
            this.saveArchiveToolStripMenuItem,
            this.toolStripMenuItem3,
            this.copyImageToolStripMenuItem,
            this.ExportJpegToolStripMenuItem,
            this.toolStripMenuItem4,
            this.quitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// openImageToolStripMenuItem
			// 
			this.openImageToolStripMenuItem.Name = "openImageToolStripMenuItem";
			this.openImageToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.openImageToolStripMenuItem.Click += new System.EventHandler(this.OpenImageToolStripMenuItemClick);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
			// 
			// openCoordinatesToolStripMenuItem
			// 
			this.openCoordinatesToolStripMenuItem.Name = "openCoordinatesToolStripMenuItem";
			this.openCoordinatesToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.openCoordinatesToolStripMenuItem.Click += new System.EventHandler(this.OpenCoordinatesToolStripMenuItemClick);
			// 
			// saveCoordinatesToolStripMenuItem
			// 
			this.saveCoordinatesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.apsFileToolStripMenuItem,
            this.dt2FileToolStripMenuItem});
			this.saveCoordinatesToolStripMenuItem.Name = "saveCoordinatesToolStripMenuItem";
			this.saveCoordinatesToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			// 
			// apsFileToolStripMenuItem
			// 
			this.apsFileToolStripMenuItem.Name = "apsFileToolStripMenuItem";
			this.apsFileToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
			this.apsFileToolStripMenuItem.Click += new System.EventHandler(this.ApsFileToolStripMenuItemClick);
			// 
			// dt2FileToolStripMenuItem
			// 
			this.dt2FileToolStripMenuItem.Name = "dt2FileToolStripMenuItem";
			this.dt2FileToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
			this.dt2FileToolStripMenuItem.Click += new System.EventHandler(this.Dt2FileToolStripMenuItemClick);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(149, 6);
			// 
			// openArchiveToolStripMenuItem
			// 
			this.openArchiveToolStripMenuItem.Name = "openArchiveToolStripMenuItem";
			this.openArchiveToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.openArchiveToolStripMenuItem.Click += new System.EventHandler(this.OpenArchiveToolStripMenuItemClick);
			// 
			// saveArchiveToolStripMenuItem
			// 
			this.saveArchiveToolStripMenuItem.Name = "saveArchiveToolStripMenuItem";
			this.saveArchiveToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.saveArchiveToolStripMenuItem.Click += new System.EventHandler(this.SaveArchiveToolStripMenuItemClick);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(149, 6);
			// 
			// copyImageToolStripMenuItem
			// 
			this.copyImageToolStripMenuItem.Name = "copyImageToolStripMenuItem";
			this.copyImageToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.copyImageToolStripMenuItem.Click += new System.EventHandler(this.copyImageToolStripMenuItemClick);
			// 
			// ExportJpegToolStripMenuItem
			// 
			this.ExportJpegToolStripMenuItem.Name = "ExportJpegToolStripMenuItem";
			this.ExportJpegToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.ExportJpegToolStripMenuItem.Text = "Export Jpeg";
			this.ExportJpegToolStripMenuItem.Click += new System.EventHandler(this.ExportJpegToolStripMenuItemClick);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(149, 6);
			// 
			// quitToolStripMenuItem
			// 
			this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
			this.quitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.quitToolStripMenuItem.Click += new System.EventHandler(this.QuitToolStripMenuItemClick);
			// 
			// computeToolStripMenuItem
			// 
			this.computeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.analyseToolStripMenuItem,
            this.comparisonToolStripMenuItem,
            this.treatmentToolStripMenuItem,
            this.anglesToolStripMenuItem});
			this.computeToolStripMenuItem.Name = "computeToolStripMenuItem";
			this.computeToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
			this.computeToolStripMenuItem.Text = "Compute";
			// 
			// analyseToolStripMenuItem
			// 
			this.analyseToolStripMenuItem.Name = "analyseToolStripMenuItem";
			this.analyseToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
			this.analyseToolStripMenuItem.Click += new System.EventHandler(this.analyseToolStripMenuItemClick);
			// 
			// comparisonToolStripMenuItem
			// 
			this.comparisonToolStripMenuItem.Name = "comparisonToolStripMenuItem";
			this.comparisonToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
			this.comparisonToolStripMenuItem.Click += new System.EventHandler(this.comparisonToolStripMenuItemClick);
			// 
			// treatmentToolStripMenuItem
			// 
			this.treatmentToolStripMenuItem.Name = "treatmentToolStripMenuItem";
			this.treatmentToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
			this.treatmentToolStripMenuItem.Click += new System.EventHandler(this.treatmentToolStripMenuItemClick);
			// 
			// anglesToolStripMenuItem
			// 
			this.anglesToolStripMenuItem.Name = "anglesToolStripMenuItem";
			this.anglesToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
			this.anglesToolStripMenuItem.Click += new System.EventHandler(this.anglesToolStripMenuItemClick);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferencesToolStripMenuItem,
            this.backgroundToolStripMenuItem,
            this.toolStripMenuItem5,
            this.pointsToolStripMenuItem});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
			this.viewToolStripMenuItem.Text = "View";
			// 
			// preferencesToolStripMenuItem
			// 
			this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
			this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
			this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.PreferencesToolStripMenuItemClick);
			// 
			// backgroundToolStripMenuItem
			// 
			this.backgroundToolStripMenuItem.Name = "backgroundToolStripMenuItem";
			this.backgroundToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
			this.backgroundToolStripMenuItem.Click += new System.EventHandler(this.BackgroundToolStripMenuItemClick);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(75, 6);
			// 
			// pointsToolStripMenuItem
			// 
			this.pointsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cancelLastToolStripMenuItem,
            this.cancelAllToolStripMenuItem});
			this.pointsToolStripMenuItem.Name = "pointsToolStripMenuItem";
			this.pointsToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
			// 
			// cancelLastToolStripMenuItem
			// 
			this.cancelLastToolStripMenuItem.Name = "cancelLastToolStripMenuItem";
			this.cancelLastToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
			this.cancelLastToolStripMenuItem.Click += new System.EventHandler(this.CancelLastToolStripMenuItemClick);
			// 
			// cancelAllToolStripMenuItem
			// 
			this.cancelAllToolStripMenuItem.Name = "cancelAllToolStripMenuItem";
			this.cancelAllToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
			this.cancelAllToolStripMenuItem.Click += new System.EventHandler(this.CancelAllToolStripMenuItemClick);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.toolStripMenuItem7,
            this.aboutToolStripMenuItem});
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(34, 20);
			this.toolStripMenuItem6.Text = "???";
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
			this.helpToolStripMenuItem.Click += new System.EventHandler(this.HelpToolStripMenuItemClick);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(75, 6);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItemClick);
			// 
			// dataSetTraitements
			// 
			this.dataSetTraitements.DataSetName = "Traitements";
			this.dataSetTraitements.Locale = new System.Globalization.CultureInfo("en");
			// 
			// toolStripContainer1
			// 
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(805, 0);
			this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.Size = new System.Drawing.Size(805, 49);
			this.toolStripContainer1.TabIndex = 1;
			this.toolStripContainer1.Text = "toolStripContainer1";
			// 
			// toolStripContainer1.TopToolStripPanel
			// 
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip1);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.toolStrip1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonOuvreImage,
            this.toolStripButtonMoins,
            this.toolStripButtonPlus,
            this.toolStripComboBoxPoints,
            this.toolStripButtonOuvreArchive,
            this.toolStripButtonEnregistreArchive,
            this.toolStripComboBoxReference,
            this.toolStripButtonAnalyse,
            this.toolStripButtonCompare,
            this.toolStripButtonAngles,
            this.toolStripComboBoxTraitement,
            this.toolStripButtonTttMoins,
            this.toolStripProgressBar1,
            this.toolStripButtonTttPlus,
            this.toolStripButtonBackground,
            this.toolStripButtonPreferences,
            this.toolStripButtonCopy,
            this.toolStripButtonHelp});
			this.toolStrip1.Location = new System.Drawing.Point(3, 24);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(802, 25);
			this.toolStrip1.TabIndex = 1;
			// 
			// toolStripButtonOuvreImage
			// 
			this.toolStripButtonOuvreImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonOuvreImage.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOuvreImage.Image")));
			this.toolStripButtonOuvreImage.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonOuvreImage.Name = "toolStripButtonOuvreImage";
			this.toolStripButtonOuvreImage.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonOuvreImage.Text = "toolStripButton1";
			this.toolStripButtonOuvreImage.ToolTipText = "Ouvre Image";
			this.toolStripButtonOuvreImage.Click += new System.EventHandler(this.ToolStripButtonOuvreImageClick);
			// 
			// toolStripButtonMoins
			// 
			this.toolStripButtonMoins.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonMoins.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonMoins.Image")));
			this.toolStripButtonMoins.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonMoins.Name = "toolStripButtonMoins";
			this.toolStripButtonMoins.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonMoins.Text = "toolStripButton3";
			this.toolStripButtonMoins.ToolTipText = "Zoom -";
			this.toolStripButtonMoins.Click += new System.EventHandler(this.ToolStripButtonMoinsClick);
			// 
			// toolStripButtonPlus
			// 
			this.toolStripButtonPlus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonPlus.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPlus.Image")));
			this.toolStripButtonPlus.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonPlus.Name = "toolStripButtonPlus";
			this.toolStripButtonPlus.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonPlus.Text = "toolStripButton2";
			this.toolStripButtonPlus.ToolTipText = "Zoom +";
			this.toolStripButtonPlus.Click += new System.EventHandler(this.ToolStripButtonPlusClick);
			// 
			// toolStripComboBoxPoints
			// 
			this.toolStripComboBoxPoints.Name = "toolStripComboBoxPoints";
			this.toolStripComboBoxPoints.Size = new System.Drawing.Size(121, 25);
			this.toolStripComboBoxPoints.ToolTipText = "Liste des points";
			this.toolStripComboBoxPoints.Click += new System.EventHandler(this.ToolStripComboBoxPointsClick);
			this.toolStripComboBoxPoints.DropDown += new System.EventHandler(this.ToolStripComboBoxPointsClick);
			// 
			// toolStripButtonOuvreArchive
			// 
			this.toolStripButtonOuvreArchive.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonOuvreArchive.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOuvreArchive.Image")));
			this.toolStripButtonOuvreArchive.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonOuvreArchive.Name = "toolStripButtonOuvreArchive";
			this.toolStripButtonOuvreArchive.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonOuvreArchive.Text = "toolStripButton4";
			this.toolStripButtonOuvreArchive.ToolTipText = "Ouvre Archive";
			this.toolStripButtonOuvreArchive.Click += new System.EventHandler(this.ToolStripButtonOuvreArchiveClick);
			// 
			// toolStripButtonEnregistreArchive
			// 
			this.toolStripButtonEnregistreArchive.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonEnregistreArchive.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEnregistreArchive.Image")));
			this.toolStripButtonEnregistreArchive.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonEnregistreArchive.Name = "toolStripButtonEnregistreArchive";
			this.toolStripButtonEnregistreArchive.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonEnregistreArchive.Text = "toolStripButton5";
			this.toolStripButtonEnregistreArchive.ToolTipText = "Enregistre archive";
			this.toolStripButtonEnregistreArchive.Click += new System.EventHandler(this.ToolStripButtonEnregistreArchiveClick);
			// 
			// toolStripComboBoxReference
			// 
			this.toolStripComboBoxReference.Name = "toolStripComboBoxReference";
			this.toolStripComboBoxReference.Size = new System.Drawing.Size(121, 25);
			this.toolStripComboBoxReference.ToolTipText = "References";
			this.toolStripComboBoxReference.SelectedIndexChanged += new System.EventHandler(this.ToolStripComboBoxReferenceSelectedIndexChanged);
			// 
			// toolStripButtonAnalyse
			// 
			this.toolStripButtonAnalyse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonAnalyse.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAnalyse.Image")));
			this.toolStripButtonAnalyse.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonAnalyse.Name = "toolStripButtonAnalyse";
			this.toolStripButtonAnalyse.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonAnalyse.Text = "toolStripButton6";
			this.toolStripButtonAnalyse.ToolTipText = "Diagnostic Evnovel";
			this.toolStripButtonAnalyse.Click += new System.EventHandler(this.ToolStripButtonAnalyseClick);
			// 
			// toolStripButtonCompare
			// 
			this.toolStripButtonCompare.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCompare.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCompare.Image")));
			this.toolStripButtonCompare.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCompare.Name = "toolStripButtonCompare";
			this.toolStripButtonCompare.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonCompare.Text = "toolStripButton8";
			this.toolStripButtonCompare.ToolTipText = "Comparaison";
			this.toolStripButtonCompare.Click += new System.EventHandler(this.ToolStripButtonCompareClick);
			// 
			// toolStripButtonAngles
			// 
			this.toolStripButtonAngles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonAngles.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAngles.Image")));
			this.toolStripButtonAngles.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonAngles.Name = "toolStripButtonAngles";
			this.toolStripButtonAngles.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonAngles.Text = "toolStripButton7";
			this.toolStripButtonAngles.ToolTipText = "Angles céphalométriques";
			this.toolStripButtonAngles.Click += new System.EventHandler(this.ToolStripButtonAnglesClick);
			// 
			// toolStripComboBoxTraitement
			// 
			this.toolStripComboBoxTraitement.Name = "toolStripComboBoxTraitement";
			this.toolStripComboBoxTraitement.Size = new System.Drawing.Size(121, 25);
			this.toolStripComboBoxTraitement.ToolTipText = "Treatments";
			this.toolStripComboBoxTraitement.SelectedIndexChanged += new System.EventHandler(this.ToolStripComboBoxTraitementSelectedIndexChanged);
			// 
			// toolStripButtonTttMoins
			// 
			this.toolStripButtonTttMoins.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonTttMoins.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTttMoins.Image")));
			this.toolStripButtonTttMoins.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonTttMoins.Name = "toolStripButtonTttMoins";
			this.toolStripButtonTttMoins.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonTttMoins.Text = "toolStripButton2";
			this.toolStripButtonTttMoins.ToolTipText = "--";
			this.toolStripButtonTttMoins.Click += new System.EventHandler(this.ToolStripButtonTttMoinsClick);
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.Maximum = 5;
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 22);
			this.toolStripProgressBar1.Step = 1;
			// 
			// toolStripButtonTttPlus
			// 
			this.toolStripButtonTttPlus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonTttPlus.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTttPlus.Image")));
			this.toolStripButtonTttPlus.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonTttPlus.Name = "toolStripButtonTttPlus";
			this.toolStripButtonTttPlus.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonTttPlus.Text = "toolStripButton1";
			this.toolStripButtonTttPlus.ToolTipText = "++";
			this.toolStripButtonTttPlus.Click += new System.EventHandler(this.ToolStripButtonTttPlusClick);
			// 
			// toolStripButtonBackground
			// 
			this.toolStripButtonBackground.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.toolStripButtonBackground.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonBackground.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonBackground.Image")));
			this.toolStripButtonBackground.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonBackground.Name = "toolStripButtonBackground";
			this.toolStripButtonBackground.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonBackground.Text = "Uniform Background";
			this.toolStripButtonBackground.Click += new System.EventHandler(this.ToolStripButtonBackgroundClick);
			// 
			// toolStripButtonPreferences
			// 
			this.toolStripButtonPreferences.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonPreferences.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPreferences.Image")));
			this.toolStripButtonPreferences.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonPreferences.Name = "toolStripButtonPreferences";
			this.toolStripButtonPreferences.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonPreferences.ToolTipText = "Options des tracés";
			this.toolStripButtonPreferences.Click += new System.EventHandler(this.ToolStripButtonPreferencesClick);
			// 
			// toolStripButtonCopy
			// 
			this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCopy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCopy.Image")));
			this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCopy.Name = "toolStripButtonCopy";
			this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonCopy.Text = "Copy Image";
			this.toolStripButtonCopy.Click += new System.EventHandler(this.ToolStripButtonCopyClick);
			// 
			// toolStripButtonHelp
			// 
			this.toolStripButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonHelp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonHelp.Image")));
			this.toolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonHelp.Name = "toolStripButtonHelp";
			this.toolStripButtonHelp.Size = new System.Drawing.Size(23, 20);
			this.toolStripButtonHelp.Text = "Online Help";
			this.toolStripButtonHelp.Click += new System.EventHandler(this.ToolStripButtonHelpClick);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(803, 446);
			this.Controls.Add(this.toolStripContainer1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Text = "Evnovel";
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainFormPaint);
			this.Closed += new System.EventHandler(this.MainFormClosed);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainFormMouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainFormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainFormKeyDown);
			((System.ComponentModel.ISupportInitialize)(this.dataSetOptions)).EndInit();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataSetTraitements)).EndInit();
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		// LECTURE FICHER XML OPTIONS
		private void lectureoptionsXML() {
			// Reads row 0 of table "Evnovel": column 0 is the line thickness, columns 1 to 4 the
			// line colours and column 5 the background, each colour as an ARGB integer; Color.Red,
			// for instance, is stored as -65536 and FromArgb(-65536) gives opaque red again. On
			// any failure the defaults are restored and written back, so the next start finds a
			// file.
			try {
				dataSetOptions.ReadXml(nomfichieroptionsxml);
				epaisseur=int.Parse(dataSetOptions.Tables["Evnovel"].Rows[0][0].ToString());
				couleur1=Color.FromArgb(int.Parse(dataSetOptions.Tables["Evnovel"].Rows[0][1].ToString()));
				couleur2=Color.FromArgb(int.Parse(dataSetOptions.Tables["Evnovel"].Rows[0][2].ToString()));
				couleur3=Color.FromArgb(int.Parse(dataSetOptions.Tables["Evnovel"].Rows[0][3].ToString()));
				couleur4=Color.FromArgb(int.Parse(dataSetOptions.Tables["Evnovel"].Rows[0][4].ToString()));
				couleurFond=Color.FromArgb(int.Parse(dataSetOptions.Tables["Evnovel"].Rows[0][5].ToString()));
				ethnic=0;
			}
			catch (Exception) {
				epaisseur=2; couleur1=Color.CornflowerBlue; couleur2=Color.Lime; couleur3=Color.Red; couleur4=Color.Orange; couleurFond=Color.Black; ethnic=0;
				EnregistreFichierXml();
			}
		}
		// LECTURE FICHIER XML TRAITEMENTS
		private void lecturetraitementsXML() {
			//Chargement fichier si existant
			try {
				// Each row of tableTraitements becomes one combo entry named by column 0, so a
				// combo index is the same as a row index, which the treatment handler relies on.
				dataSetTraitements.ReadXml(Application.StartupPath+"/Traitements.xml");
				foreach(DataRow ligne in dataSetTraitements.Tables["tableTraitements"].Rows) {
					toolStripComboBoxTraitement.Items.Add(ligne[0].ToString());
				}
			}
			catch (Exception) {
				MessageBox.Show("Pas de traitements disponibles");
			}
		}

		/// <summary>
		/// Draws all current shapes onto the bitmap it is given. Paint, the clipboard copy and the
		/// JPEG export all use it, so they show the same picture. Indi gets pointcourant so that
		/// only the points placed so far appear; the other shapes always get point18.
		/// </summary>
		private void Dessine(Bitmap bmp) {
			// On initialise l'image de fond
			if (!TWEED) {
				Indi.Dessine(bmp,pointcourant,couleur1,epaisseur,1,tracelien);
				// dessin 0 draws Indi alone, 1 adds VTO, 2 adds the treated or compared shape in
				// couleur3, and 3 adds VTO plus the treated shape in couleur4.
				switch (dessin) {
				case 0 : break;
				case 1 : 
					VTO.Dessine(bmp,point18,couleur2,epaisseur,1,true);
					weights.Hide();
					break;
				case 2 :
					IndiTtt.Dessine(bmp,point18,couleur3,epaisseur,1,true);
					break;
				case 3 :
					VTO.Dessine(bmp,point18,couleur2,epaisseur,1,true);
					IndiTtt.Dessine(bmp,point18,couleur4,epaisseur,1,true);
					weights.Hide();
					break;
				}
			}
			else { // Tracé de la ligne de Tweed
				Tweed.Dessine(bmp,pointcourant,Color.Navy,2);
			}
		}
		// Génère le dessin du jpg suivi d'une ligne
		private void MainFormPaint(object sender, System.Windows.Forms.PaintEventArgs e) {
			if (imageFond!=null) {
				int auto_x, auto_y;
				auto_x=this.AutoScrollPosition.X;
				auto_y=this.AutoScrollPosition.Y;
				// On affiche l'image de fond
				if (!fondblanc)
					e.Graphics.DrawImage(imageFond, auto_x, auto_y, curRect.Width, curRect.Height);
				else
					e.Graphics.Clear(couleurFond); 
				// The overlay is cleared to transparent before each redraw because the same bitmap
				// is reused from one paint to the next; with no points placed it is not drawn at
				// all.
				if (pointcourant>0) {
					// Dessin points
					System.Drawing.Graphics newGraphics= System.Drawing.Graphics.FromImage(bmp);
					// On nettoie le calque
					newGraphics.Clear(Color.Transparent);
					newGraphics.Dispose();
					Dessine(bmp);
					e.Graphics.DrawImage(bmp, auto_x, auto_y,bmp.Width,bmp.Height);
				}
				// La forme réagit au scrollbar
				toolStripContainer1.Location=new Point(0,0);
			} // fin du test de fond non vide
		}

		/// <summary>
		/// A left press with an image loaded stores one point, a right press removes the last one,
		/// and any press clears TWEED so that the next repaint shows the points again instead of
		/// the angle lines.
		/// </summary>
		private void MainFormMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (bmp!=null && e.Button == MouseButtons.Left) { // Il y a une image
				click=true;
				int auto_x, auto_y;
				int taille;
				double x,y;
				
				auto_x=this.AutoScrollPosition.X;
				auto_y=this.AutoScrollPosition.Y;
				// The height scales both axes, so x and y share one unit. With a 1000-pixel-high
				// image, an unscrolled click at (250,400) gives x=0.25 and y=0.4, and the next
				// lines flip y so it grows upward, giving 0.6.
				taille=bmp.Height; // forme carrée
				// On contrôle qu'on est dans l'image
				if (e.X>bmp.Width || e.Y>bmp.Height) {
					MessageBox.Show(rM.GetString("PointDehors"));
					return;
				}
				// Subtracting the negative scroll offset turns a window position into a position
				// in the image.
				x=(double)(e.X-auto_x)/taille;
				y=(double)(e.Y-auto_y)/taille;
				y=1-y;
				// Correction mode writes at the index chosen in the points combo and leaves
				// pointcourant unchanged.
				if (corrige==true) {
					int co=toolStripComboBoxPoints.SelectedIndex;
					Indi.GetPoint(x,y,co);
					corrige=false;
					MODIF=true;
					this.Invalidate();
				}
				else {
					// Once all pointfinal points are in, further clicks only show a message.
					if (pointcourant==pointfinal)
						MessageBox.Show(rM.GetString("PointsTermines"));
					if (pointcourant<pointfinal) {
						// The point goes to index pointcourant, then the combo moves to the next
						// point's label, or to the "OK" entry when this was the last one.
						Indi.GetPoint(x,y,pointcourant); // coordonnées enregistrées dans l'objet Indi
						pointcourant=pointcourant+1;
						if (pointcourant!=pointfinal)
							toolStripComboBoxPoints.SelectedIndex=pointcourant;
						MODIF=true;
						this.Invalidate();
					}
					if (pointcourant==pointfinal)
						toolStripComboBoxPoints.SelectedIndex=pointcourant;
				}
			} // fin du test s'il ya un bitmap
			// Click bouton droit
			if (e.Button == MouseButtons.Right) {
				// Right-click acts as undo and works even when no image is loaded.
				CancelLastToolStripMenuItemClick(sender,e); // point suivant
			}
			// remet à false la variable tracer
			TWEED=false;
		} // fin du gestionnaire clic

		// Permet de mettre en titre le nom du fichier contenant l'archive
		private void AfficheNomPatient(string s) {
			// Keeps the text after the last backslash and before the last dot, so
			// "C:\cases\sample.zip" gives "sample". Only a backslash counts as a separator here. A
			// name without a dot, or an empty string, makes Remove throw, and the title then stays
			// unchanged.
			try {
				int index;
				index=s.LastIndexOf("\\");
				s=s.Remove(0,index+1);
				index=s.LastIndexOf(".");
				s=s.Remove(index,s.Length-index);
				Text=s;
			}
			catch(Exception) {}
		}
		
		/// <summary>
		/// Loading a new image starts a new acquisition: the point count, overlays, plain
		/// background, diagnostic and treatment bar are all reset. The old image and overlay are
		/// disposed only after the new file has loaded, so a failed load keeps the current picture.
		/// </summary>
		private void OpenImage(string file) { //nécessite nomfichier
			if (rapportTweed!=null)
				rapportTweed.Dispose();
			toolStripProgressBar1.Value=0;
			try {
				// The designer's background image is removed so that only the loaded image shows
				// behind the points.
				this.BackgroundImage=null;
				Image nouvelle=Image.FromFile(file);
				if (imageFond!=null)
					imageFond.Dispose();
				imageFond=nouvelle;
				fichierimage=file;
				// curRect and the overlay start at the image's own size, whatever the zoom was
				// before.
				curRect = new Rectangle(0,0,imageFond.Width,imageFond.Height);
				AutoScrollMinSize=imageFond.Size;
				if (bmp!=null)
					bmp.Dispose();
				bmp = new Bitmap(imageFond.Width,imageFond.Height);
				dessin=0;
				fondblanc=false;
				pointcourant=0;
				diagnostic=false;
				this.Invalidate();
			}
			catch (Exception) {
				MessageBox.Show(rM.GetString("FormatImage"));
			}
		} // fin de Fichier:Ouvrir
		/// <summary>
		/// Reads a binary coordinate file made of three header doubles (an unused value, the point
		/// count, the dimension) followed by x,y pairs.
		/// </summary>
		private void OpenCoordinates(string file) {
			if (rapportTweed!=null)
				rapportTweed.Dispose();
			// The buffer holds pointfinal rows, so a file with more points is cut to the first
			// pointfinal.
			double[][] mat=new double[pointfinal][];
			for(int i=0;i<pointfinal;i++) {
				mat[i]=new double[ndim];
			}
			FileStream fsIn = null;
			try {
				fsIn = new System.IO.FileStream(file, FileMode.Open, FileAccess.Read);
				BinaryReader memoire =new System.IO.BinaryReader(fsIn);
				memoire.ReadDouble(); // 1
				double nbpoints=memoire.ReadDouble();
				double deux=memoire.ReadDouble(); // 2
				// The count is read as a double and truncated; a file that stops before that many
				// pairs makes ReadDouble throw, and the catch below reports it.
				int lus=(int)nbpoints; // Chargement coordonnees initiales
				if (lus>pointfinal)
					lus=pointfinal;
				for(int i=0;i<lus;i++) {
					for(int j=0;j<ndim;j++)
						mat[i][j]=memoire.ReadDouble();
				}
				memoire.Close();
				// The file is rejected when it holds fewer than point18 points or is not 2D;
				// the points already placed are then kept.
				if (nbpoints<point18 || deux!=2) {
					MessageBox.Show(rM.GetString("FichierIncorrect"));
					return;
				}
				// The loaded points replace the acquisition, so clicking continues at the next
				// index, or stops if all 21 were read.
				pointcourant=lus;
				Indi.LireMatrice(mat, pointcourant);
				dessin=0;
				TWEED=false;// à partir du moment où on charge un nouveau fichier
				diagnostic=false;
			} // fin try
			catch (Exception fe) {
				MessageBox.Show(fe.Message);
			} // fin catch
			finally {
				if (fsIn!=null)
					fsIn.Close();
			}
		}

		/// <summary>
		/// Rebuilds the overlay and the display rectangle at the new scale. Sizes are truncated: an
		/// 801-pixel-wide image at 1.25 becomes 1001 pixels. Stored points stay valid because they
		/// are divided by the overlay height when captured.
		/// </summary>
		private void fonctionZoom(float zoom) {
			if (bmp==null)
				return;
			bmp.Dispose();
			bmp = new Bitmap((int)(imageFond.Width*zoom),(int)(imageFond.Height*zoom));
			curRect = new Rectangle(0,0,(int)(imageFond.Width*zoom),(int)(imageFond.Height*zoom));
			AutoScrollMinSize=curRect.Size;
			this.Invalidate();
		}

		// Permet de faire le dessin du traitement à partir des données vecTrt et en initialisant matIndiTtt avec la forme
		// magni est le facteur de magnitude compris entre 0 et 1
		public void DessineTraitement(double magni) {
			// Copies Indi into a working array, applies the stored treatment with
			// amplitudetraitement times magni, and loads the result into IndiTtt; magni 0
			// therefore draws the treated shape with zero amplitude.
			double[][] matIndiTtt=new double[point18][];
			for(int i=0;i<point18;i++) {
				matIndiTtt[i]=new double[ndim];
			}
			Indi.EcrireMatrice(matIndiTtt, point18);
			algo2d.AppliqueTraitement2D(matIndiTtt,consTraitement,vecTraitement,point18,amplitudetraitement*magni);
			// Ecri dans tables et dessine
			IndiTtt.LireMatrice(matIndiTtt,point18);
			// After an analysis VTO is realigned to the treated shape so both overlays stay
			// comparable, and dessin 3 then shows both of them.
			if (diagnostic) { // s'il y a un diagnostic, reajuste la forme consensus
				ReAjusteConsensus(matIndiTtt);
				dessin=3;
			}
			else
				dessin=2;
			// Rafraichi Dessin
			this.Refresh();
		}
		// Ajuste la forme consensus pour mieux coller à la forme, avec dessin correspondant
		// matIndiTtt peut être modifié lors d'un calcul de second alignement sur les vie
		private void ReAjusteConsensus(double[][] matIndiTtt) {
			// VTO is first reset to the reference consensus and read back into consVTO, which
			// serves as the buffer for the new alignment.
			VTO.LireMatrice(matConsOriginal,point18);
			int i,j;
			double[][] consVTO=new double[point18][];
			// Get consensus from VTO (because could have been modified)
			for(i=0;i<point18;i++) {
				consVTO[i]=new double[ndim];
			}
			VTO.EcrireMatrice(consVTO,point18);
			// Copy consensus original separately else they are passed by reference and algo seems to modify it
			double[][] matCons=new double[point18][];
			for(i=0;i<point18;i++) {
				matCons[i]=new double[ndim];
			}
			for(i=0;i<point18;i++) {
				for(j=0;j<ndim;j++) {
					matCons[i][j]=matConsOriginal[i][j];
				}
			}
			// Projections
			double projTyp=algo2d.projection2D(matIndiTtt,matConsOriginal,vecTypologie,point18);
			// The treated shape is projected onto the typology and growth vectors of the
			// reference, and matCons is the reference moved along both vectors by those amounts;
			// for example, a projection of 0.5 on a component of 0.02 moves that coordinate by
			// 0.01.
			double projCro=algo2d.projection2D(matIndiTtt,matConsOriginal,vecCroissance,point18);
			for(i=0;i<point18;i++) {
				for(j=0;j<ndim;j++) {
					matCons[i][j]=matCons[i][j]+(projTyp*vecTypologie[i][j]);} }
			for(i=0;i<point18;i++) {
				for(j=0;j<ndim;j++) {
					matCons[i][j]=matCons[i][j]+(projCro*vecCroissance[i][j]);} }
			// 2nd transformation
			algo2d.superpo2D(matIndiTtt,matCons,consVTO,point18);
			// consVTO now holds the output of the second superposition and becomes the new VTO.
			VTO.LireMatrice(consVTO,point18);
		}

		// Permet d'initialiser la table Subject avec le résultat de comparaison à la forme consensus
		// des deux coordonnées
		public void SuperPond2Traces(double[] poids) { // s'appelle :case frmWeights.Confirme 
			// Loads the .dt2 in fichier2compare, superposes the user's point18 points onto it with
			// the given weights, and shows the result as IndiTtt over a plain background.
			double[][] matIndi=new double[point18][];
			for(int i=0;i<point18;i++) {
				matIndi[i]=new double[ndim];
			}
			Indi.EcrireMatrice(matIndi, point18);
			double[][] matConsensus=new double[point18][];
			for(int i=0;i<point18;i++) {
				matConsensus[i]=new double[ndim];
			}
			double[][] matDonnee=new double[point18][];
			for(int i=0;i<point18;i++) {
				matDonnee[i]=new double[ndim];
			}
			// Lecture du fichier ou écriture conso
			FileStream fsIn = null;
			try {
				fsIn = new System.IO.FileStream(fichier2compare, FileMode.Open, FileAccess.Read);
				BinaryReader memoire =new System.IO.BinaryReader(fsIn);
				// Exactly point18 pairs are read whatever count the header states; the header is
				// checked only after reading, and a short file throws before the check.
				double un=memoire.ReadDouble();
				double nbpoints=memoire.ReadDouble();
				double deux=memoire.ReadDouble();
				for(int i=0;i<point18;i++)
					for(int j=0;j<ndim;j++)
						matConsensus[i][j]=memoire.ReadDouble();
				memoire.Close();
				// The file is rejected unless its header is that of a 2D .dt2 of at least point18
				// points.
				if (un!=1 || nbpoints<point18 || deux!=2) {
					MessageBox.Show(rM.GetString("FichierIncorrect"));
					return;
				}
			} // fin try
			catch (Exception fe) {
				MessageBox.Show(fe.Message);
				return;
			} // fin catch
			finally {
				if (fsIn!=null)
					fsIn.Close();
			}
			// Superposition avec réflexion
			algo2d.WSuperpo2D(matIndi,matConsensus,matDonnee,point18,poids);
			// on les fait passer dans IndiTtt
			IndiTtt.LireMatrice(matDonnee,point18);
			// Rafraichir l'affichage
			pointcourant=point18;
			// The count is set to point18 so drawing and later commands treat the acquisition as
			// complete for 18 points.
			dessin=2;
			fondblanc=true;
			this.Invalidate();
		}

		/// <summary>
		/// KeyPreview is set, so the form sees these keys before the toolbar controls do. The
		/// AutoScrollPosition getter returns negative values and the setter takes positive ones,
		/// which is why each arrow branch negates: at Y=-100, Down sets 150, scrolling 50 pixels
		/// further down.
		/// </summary>
		private void MainFormKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (e.KeyCode == Keys.Down) {
				Point auto_position = new Point();
				auto_position.X=this.AutoScrollPosition.X;
				auto_position.X=-auto_position.X;
				auto_position.Y=this.AutoScrollPosition.Y;
				auto_position.Y=-(auto_position.Y-50);
				AutoScrollPosition=auto_position;
			}
			if (e.KeyCode == Keys.Up) {
				Point auto_position=new Point();
				auto_position.X=this.AutoScrollPosition.X;
				auto_position.X=-auto_position.X;
				auto_position.Y=this.AutoScrollPosition.Y;
				auto_position.Y=-(auto_position.Y+50);
				AutoScrollPosition=auto_position;
			}
			if (e.KeyCode == Keys.Right) {
				Point auto_position=new Point();
				auto_position.X=this.AutoScrollPosition.X;
				auto_position.X=-(auto_position.X-50);
				auto_position.Y=this.AutoScrollPosition.Y;
				auto_position.Y=-auto_position.Y;
				AutoScrollPosition=auto_position;
			}
			if (e.KeyCode == Keys.Left) {
				Point auto_position=new Point();
				auto_position.X=this.AutoScrollPosition.X;
				auto_position.X=-(auto_position.X+50);
				auto_position.Y=this.AutoScrollPosition.Y;
				auto_position.Y=-auto_position.Y;
				AutoScrollPosition=auto_position;
			}
			if (e.KeyCode == Keys.C) { // copie l'image
				copyImageToolStripMenuItemClick(this,e);
			}
			if (e.KeyCode == Keys.B) { // revenir au fond blanc
				if (fondblanc)
					fondblanc=false;
				else
					fondblanc=true;
				this.Invalidate();
			}
			// The zoom keys step by 0.25; PageDown only lowers the zoom while it is above 0.25, so
			// from 1 it stops at 0.25 but still rebuilds at that size.
			if (e.KeyCode == Keys.PageUp) { // zoom +
				zoom=zoom+0.25f;
				fonctionZoom(zoom);
			}
			if (e.KeyCode == Keys.PageDown) { // zoom -
				if (zoom>0.25)
					zoom=zoom-0.25f;
				fonctionZoom(zoom);
			}
			if (e.KeyCode == Keys.L) { // supprime les traits entre profils
				if (tracelien)
					tracelien=false;
				else
					tracelien=true;
				this.Invalidate();
			}
			// Hides or shows the toolbar container, which holds both the menu bar and the toolbar.
			if (e.KeyCode == Keys.H) { // Cache/montre la barre d'outils
				if (toolStripContainer1.Visible)
					toolStripContainer1.Hide();
				else
					toolStripContainer1.Show();
			}
			if (e.KeyCode == Keys.F1) { // Help
				HelpToolStripMenuItemClick(sender,e);
			}
			if (e.KeyCode == Keys.F2) { //ouvre image
				OpenImageToolStripMenuItemClick(sender,e);
			}
			if (e.KeyCode == Keys.F3) { // ouvre archive
				OpenArchiveToolStripMenuItemClick(sender,e);
			}
			if (e.KeyCode == Keys.F4) { // enregistre
				SaveArchiveToolStripMenuItemClick(sender,e);
			}
			if (e.KeyCode == Keys.F5) { // Diagnostic analyse Evnovel
				analyseToolStripMenuItemClick(sender,e);
			}// fin F5
			if (e.KeyCode == Keys.F6) { // Comparaison
				comparisonToolStripMenuItemClick(sender,e);
			}
			if (e.KeyCode == Keys.F7) { // Analyse classique
				anglesToolStripMenuItemClick(sender,e);
			}
		}
		// Ouvre l'archive contenant les images, les données et calccule
		private void OpenArchive(string fichier) {
			// Préparation des noms de fichiers
			string nom=System.IO.Path.GetTempPath()+"Evnovel";
			// Uses the first numbered subfolder that does not exist yet, so each opening extracts
			// into a fresh folder and never mixes files from different archives.
			int k=0;
			for(;Directory.Exists(nom+"/"+k);k++) {}
			nom+="/"+k;
			Directory.CreateDirectory(nom);
			if (File.Exists(nom+"/evnovel.jpg"))
				File.Delete(nom+"/evnovel.jpg");
			if (File.Exists(nom+"/evnovel.dt2"))
				File.Delete(nom+"/evnovel.dt2");
			// extraction des fichiers
			try {
				// If extraction fails the message is shown and loading goes on with whatever files
				// were written.
				ExtraitArchive(fichier,nom);
			} catch {
				MessageBox.Show("Archive unzip error");
			}
			// The image is loaded before the coordinates because OpenImage resets the point count
			// that OpenCoordinates then sets.
			if (File.Exists(nom+"/evnovel.jpg"))
				OpenImage(nom+"/evnovel.jpg");
			if (File.Exists(nom+"/evnovel.dt2"))
				OpenCoordinates(nom+"/evnovel.dt2");
			// Affiche le nom du patient en barre d'état
			AfficheNomPatient(fichier);
		}
		// Extrait les entrées de l'archive dans le dossier, sans en sortir
		private static void ExtraitArchive(string fichier, string dossier) {
			// The trailing separator keeps the prefix test from matching a sibling folder: with
			// root "/tmp/Evnovel/1/", an entry that resolves to "/tmp/Evnovel/10/x" does not start
			// with it.
			string racine = Path.GetFullPath(dossier).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			ZipInputStream zis = new ZipInputStream(File.OpenRead(fichier));
			try {
				ZipEntry entree;
				byte[] tampon = new byte[4096];
				while ((entree = zis.GetNextEntry()) != null) {
					// Each entry name is resolved to a full path, and entries that land outside
					// the target folder, such as "../x", are skipped.
					string cible = Path.GetFullPath(Path.Combine(racine, entree.Name));
					if (!cible.StartsWith(racine, StringComparison.OrdinalIgnoreCase))
						continue;
					if (entree.IsDirectory) {
						Directory.CreateDirectory(cible);
						continue;
					}
					Directory.CreateDirectory(Path.GetDirectoryName(cible));
					using (FileStream fs = File.Create(cible)) {
						int n;
						while ((n = zis.Read(tampon, 0, tampon.Length)) > 0)
							fs.Write(tampon, 0, n);
					}
				}
			}
			finally {
				zis.Close();
			}
		}
		// Enregistre l'archive contenant les fichiers utiles : image, data2d
		private void SaveArchive(string fichier) {
			// Préparation des noms de fichiers
			string nom=System.IO.Path.GetTempPath()+"/Evnovel";
			// Gathers the image, copied as evnovel.jpg whatever its format, and the coordinates,
			// written as evnovel.dt2, into a fresh numbered temp folder, then zips that folder's
			// files without subfolders into the chosen file.
			int k=0;
			for(;Directory.Exists(nom+"/"+k);k++) {}
			nom+="/"+k;
			Directory.CreateDirectory(nom);
			// copie l'image originale, s'il y en a une
			if (fichierimage!="")
				File.Copy(fichierimage,nom+"/evnovel.jpg");
			// copie le fichiers dt2
			EnregistreDt2(nom+"/evnovel.dt2");
			//archivage
			FastZip archive = new FastZip();
			archive.CreateZip(fichier,nom,false,"");
		}
		/// <summary>
		/// Creates the table on first save, then always overwrites row 0 with the current settings
		/// and writes the whole dataset; failures are ignored, so defaults apply on the next start.
		/// </summary>
		private void EnregistreFichierXml() {
			// enregistre les paramètres de tracé: epaisseur, couleur1..4
			try {
				Directory.CreateDirectory(Path.GetDirectoryName(nomfichieroptionsxml));
				if (!File.Exists(nomfichieroptionsxml)) {
					DataTable tableOptions=new DataTable("Evnovel");
					tableOptions.Columns.Add(new DataColumn("epaisseur",Type.GetType("System.String")));
					tableOptions.Columns.Add(new DataColumn("couleur1",Type.GetType("System.Int32")));
					tableOptions.Columns.Add(new DataColumn("couleur2",Type.GetType("System.Int32")));
					tableOptions.Columns.Add(new DataColumn("couleur3",Type.GetType("System.Int32")));
					tableOptions.Columns.Add(new DataColumn("couleur4",Type.GetType("System.Int32")));
					tableOptions.Columns.Add(new DataColumn("couleurFond",Type.GetType("System.Int32")));
					tableOptions.Rows.Add(new object[] { epaisseur,couleur1.ToArgb(),couleur3.ToArgb(),couleur3.ToArgb(),couleur4.ToArgb(),couleurFond.ToArgb() });
					dataSetOptions.Tables.Add(tableOptions);
				}	
				dataSetOptions.Tables["Evnovel"].Rows[0][0]=epaisseur;
				dataSetOptions.Tables["Evnovel"].Rows[0][1]=couleur1.ToArgb();
				dataSetOptions.Tables["Evnovel"].Rows[0][2]=couleur2.ToArgb();
				dataSetOptions.Tables["Evnovel"].Rows[0][3]=couleur3.ToArgb();
				dataSetOptions.Tables["Evnovel"].Rows[0][4]=couleur4.ToArgb();
				dataSetOptions.Tables["Evnovel"].Rows[0][5]=couleurFond.ToArgb();
				dataSetOptions.WriteXml(nomfichieroptionsxml);
			}
			catch(Exception) {}// paramètres par défaut utilisés
		}
		/// <summary>
		/// Saving through the prompt opens the normal archive dialog, which refuses fewer than
		/// point18 points; the options are written on every close whatever the answer.
		/// </summary>
		private void MainFormClosing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Controle si les données ont été sauvées
			if (click) {
				string contenu=rM.GetString("EnregistreChange");
				DialogResult res = MessageBox.Show(contenu, "Evnovel", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (res==DialogResult.Yes) { // enregistre
					SaveArchiveToolStripMenuItemClick(sender,e);
				}
			}
			EnregistreFichierXml();
		}

		private void MainFormClosed(object sender, System.EventArgs e) {
			// Libérer les ressources
			if (imageFond!=null) {
				imageFond.Dispose();
			}
		} 

		private void AboutToolStripMenuItemClick(object sender, System.EventArgs e) {
			AproposForm APropos = new AproposForm();
			APropos.Owner=this;
			APropos.ShowDialog();
		}

		private void OpenImageToolStripMenuItemClick(object sender, System.EventArgs e) {
			DialogResult result = openImageDialog.ShowDialog();
			if (result== DialogResult.OK) {
				weights.Hide();
				OpenImage(openImageDialog.FileName);
				AfficheNomPatient(openImageDialog.FileName);
				toolStripComboBoxPoints.SelectedIndex=pointcourant;
			}
		}

		private void OpenCoordinatesToolStripMenuItemClick(object sender, System.EventArgs e) {
			OpenFileDialog open2 = new OpenFileDialog();
			open2.FileName=this.Text;
			open2.Filter="Coordinates (*.dt2)|*.dt2";
			DialogResult result = open2.ShowDialog();
			if (result== DialogResult.OK) {
				click=true;
				OpenCoordinates(open2.FileName);
				this.Invalidate();
			}
			open2.Dispose();
		}

		/// <summary>
		/// Writes a text file: "1", the point count, "2", a blank line, then each point's x and y
		/// on their own lines. It requires all pointfinal points.
		/// </summary>
		private void ApsFileToolStripMenuItemClick(object sender, System.EventArgs e) {
			if (pointcourant<pointfinal) {
				MessageBox.Show(rM.GetString("AcquisitionIncomplete"));
				return;
			}
			double[][] mat=new double[pointfinal][];
			int i;
			for(i=0;i<pointfinal;i++) {
				mat[i]=new double[ndim];
			}
			Indi.EcrireMatrice(mat,pointfinal);
			try {
				SaveApsDialog.FileName=this.Text;
			}
			catch (Exception) {
			}
			DialogResult result = SaveApsDialog.ShowDialog();
			if (result==DialogResult.OK) {
				FileStream fs=new System.IO.FileStream(SaveApsDialog.FileName,FileMode.Create,FileAccess.Write);
				StreamWriter sw=new StreamWriter(fs);
				sw.WriteLine("1");
				sw.WriteLine(pointfinal);
				sw.WriteLine("2");
				sw.WriteLine();
				for(i=0;i<pointfinal;i++) {
					sw.WriteLine(mat[i][0]);
					sw.WriteLine(mat[i][1]);
				}
				sw.Close();
				fs.Close();
			}
		}

		/// <summary>
		/// Requires point18 points and writes them through Indi's binary writer; MODIF is cleared
		/// only when the write succeeds.
		/// </summary>
		private void EnregistreDt2(string file) {
			if (pointcourant<point18) {
				MessageBox.Show(rM.GetString("AcquisitionIncomplete"));
				return;
			}
			try {
				FileStream fs=new System.IO.FileStream(file,FileMode.Create,FileAccess.Write);
				BinaryWriter mem =new System.IO.BinaryWriter(fs);
				Indi.EcrireFichierBinaire(mem,pointcourant);
				mem.Close();
				fs.Close();
				MODIF=false;
			} // fin try
			catch (Exception f) {
				MessageBox.Show(f.Message);
			} // fin catch
		}
		/// <summary>
		/// The save dialog suggests the window title, which is the case name, as the file name.
		/// </summary>
		private void Dt2FileToolStripMenuItemClick(object sender, System.EventArgs e) {
			if (pointcourant<point18) {
				MessageBox.Show(rM.GetString("AcquisitionIncomplete"));
				return;
			}
			try {
				SaveDt2Dialog.FileName=this.Text;
			}
			catch (Exception) {
			}
			DialogResult result = SaveDt2Dialog.ShowDialog();
			if (result==DialogResult.OK) {
				EnregistreDt2(SaveDt2Dialog.FileName);
			}
		}

		/// <summary>
		/// Any exception from opening the archive, including failed image or coordinate loading
		/// that escapes, shows the incorrect-format message.
		/// </summary>
		private void OpenArchiveToolStripMenuItemClick(object sender, System.EventArgs e) {
			OpenFileDialog open=new OpenFileDialog();
			open.AddExtension=true;
			open.Filter=rM.GetString("FiltreArchives");
			if (open.ShowDialog()==DialogResult.OK) {
				try {
					weights.Hide();
					OpenArchive(open.FileName);
				}
				catch (Exception) {
					MessageBox.Show(rM.GetString("FormatIncorrect"));
				}
			}
			open.Dispose();
		}
		/// <summary>
		/// The point check runs before the dialog opens, so an incomplete acquisition never reaches
		/// SaveArchive.
		/// </summary>
		private void SaveArchiveToolStripMenuItemClick(object sender, System.EventArgs e) {
			if (pointcourant<point18) {
				MessageBox.Show(rM.GetString("AcquisitionIncomplete"));
				return;
			}
			SaveFileDialog save=new SaveFileDialog();
			save.FileName=this.Text;
			save.AddExtension=true;
			save.Filter=rM.GetString("FiltreArchives");
			if (save.ShowDialog()==DialogResult.OK) {
				SaveArchive(save.FileName);
				// The unsaved-changes prompt is cleared only once the archive is saved.
				click=false;
			}
			save.Dispose();
		} // fin du save image et data
		/// <summary>
		/// Builds a bitmap at curRect size, draws the background or clears it to couleurFond, draws
		/// the shapes over it and places it on the clipboard. Without an image, imageFond is null
		/// and DrawImage throws into the catch.
		/// </summary>
		private void copyImageToolStripMenuItemClick(object sender, System.EventArgs e) {
			// Copie l'image dans le presse papier
			try {
				Bitmap bitmap=new Bitmap(curRect.Width,curRect.Height);
				Graphics graph=Graphics.FromImage(bitmap);
				// On affiche l'image de fond
				graph.DrawImage(imageFond, 0,0, curRect.Width, curRect.Height);
				if (fondblanc)
					graph.Clear(couleurFond);
				graph.Dispose();
				Dessine(bitmap);
				Clipboard.SetDataObject(bitmap);
			}
			catch (Exception fe) {
				MessageBox.Show(fe.Message);
			}
		}

		/// <summary>
		/// Renders the same picture as the clipboard copy and saves it as a JPEG file at the
		/// displayed size.
		/// </summary>
		private void ExportJpegToolStripMenuItemClick(object sender, System.EventArgs e) {
			// Copie l'image dans un fichier
			SaveFileDialog save=new SaveFileDialog();
			save.FileName=this.Text;
			save.AddExtension=true;
			save.OverwritePrompt=true;
			save.Filter="Jpeg (*.jpg;)|*.jpg;";
			if (save.ShowDialog()==DialogResult.OK) {
				try {
					Bitmap bitmap=new Bitmap(curRect.Width,curRect.Height);
					Graphics graph=Graphics.FromImage(bitmap);
					// On affiche l'image de fond
					graph.DrawImage(imageFond, 0,0, curRect.Width, curRect.Height);
					if (fondblanc)
						graph.Clear(couleurFond);
					graph.Dispose();
					Dessine(bitmap);
					bitmap.Save(save.FileName,System.Drawing.Imaging.ImageFormat.Jpeg);
					bitmap.Dispose();
				}
				catch (Exception fe) {
					MessageBox.Show(fe.Message);
				}
			}
			save.Dispose();
		}

		private void QuitToolStripMenuItemClick(object sender, System.EventArgs e) {
			Application.Exit();
		}

		/// <summary>
		/// Builds VTO. Typology and growth projections of the user's shape are first taken against
		/// the default consensus. For references 1 and 2, matConsOriginal is replaced by that
		/// reference and the projections are recomputed. The chosen base shape is then moved along
		/// both vectors and superposed onto the user's points.
		/// </summary>
		private void analyseToolStripMenuItemClick(object sender, System.EventArgs e) {
			TWEED=false;
			if (pointcourant<point18)
				return;
			// lecture des forme et vecteur
			dataReferences.EcrireMatriceTypologie(vecTypologie);
			dataReferences.EcrireMatriceCroissance(vecCroissance);
			int i,j;
			double[][] matIndi=new double[point18][];
			for(i=0;i<point18;i++) {
				matIndi[i]=new double[ndim];
			}
			Indi.EcrireMatrice(matIndi,point18);
			double[][] matIndiTypoCrois=new double[point18][];
			for(i=0;i<point18;i++) {
				matIndiTypoCrois[i]=new double[ndim];
			}
			dataReferences.EcrireMatriceConsensus(matConsOriginal);
			double projTyp=algo2d.projection2D(matIndi,matConsOriginal,vecTypologie,point18);
			double projCro=algo2d.projection2D(matIndi,matConsOriginal,vecCroissance,point18);
			// Récupérer la référence ethnique choisie
			switch (ethnic) {
			// For reference 0 the consensus read earlier stays in matConsOriginal and is also used
			// as the base shape.
			case 0: // caucase
				dataReferences.EcrireMatriceConsensus(matIndiTypoCrois);
				break;
			case 1: // maroc
				dataReferences.EcrireMatriceMaroc(matConsOriginal);
				projTyp=algo2d.projection2D(matIndi,matConsOriginal,vecTypologie,point18);
				projCro=algo2d.projection2D(matIndi,matConsOriginal,vecCroissance,point18);
				dataReferences.EcrireMatriceMaroc(matIndiTypoCrois);
				break;
			case 2: // chine
				dataReferences.EcrireMatriceChine(matConsOriginal);
				projTyp=algo2d.projection2D(matIndi,matConsOriginal,vecTypologie,point18);
				projCro=algo2d.projection2D(matIndi,matConsOriginal,vecCroissance,point18);
				dataReferences.EcrireMatriceChine(matIndiTypoCrois);
				break;
			}
			// The base moves by projTyp times the typology vector, then by projCro times the
			// growth vector, point by point.
			for(i=0;i<point18;i++) {
				for(j=0;j<ndim;j++) {
					matIndiTypoCrois[i][j]=matIndiTypoCrois[i][j]+(projTyp*vecTypologie[i][j]);} }
			for(i=0;i<point18;i++) {
				for(j=0;j<ndim;j++) {
					matIndiTypoCrois[i][j]=matIndiTypoCrois[i][j]+(projCro*vecCroissance[i][j]);} }
			// 2nd transformation
			double[][] matIndiTtt=new double[point18][];
			for(int i2=0;i2<point18;i2++) {
				matIndiTtt[i2]=new double[ndim];
			}
			// The third array receives the superposition and then becomes VTO; matConsOriginal
			// keeps the chosen reference for later treatment drawing.
			algo2d.superpo2D(matIndi,matIndiTypoCrois,matIndiTtt,point18);
			// on les fait passer dans VTO et on gère le booléen
			VTO.LireMatrice(matIndiTtt,point18);
			diagnostic=true;
			dessin=1;
			this.Invalidate();
		}

		/// <summary>
		/// Extracts a second case's archive into a numbered folder under the Temp environment
		/// variable and, when it holds a .dt2, superposes the current points onto it with all
		/// weights at 1. The weights window is shown even when no .dt2 was found.
		/// </summary>
		private void comparisonToolStripMenuItemClick(object sender, System.EventArgs e) {
			weights.reinitialise();
			OpenFileDialog openfile=new OpenFileDialog();
			openfile.AddExtension=true;
			openfile.Filter=rM.GetString("FiltreArchives");
			if (openfile.ShowDialog()==DialogResult.OK) {
				// Préparation des noms de fichiers
				string nom=Environment.GetEnvironmentVariable("Temp")+"/EvnovelTemp";
				int k=0;
				for(;Directory.Exists(nom+"/"+k);k++) {}
				nom+="/"+k;
				Directory.CreateDirectory(nom);
				// extraction des fichiers
				try {
					ExtraitArchive(openfile.FileName,nom);
				} catch {
					MessageBox.Show("Archive unzip error");
				}
				if (File.Exists(nom+"/evnovel.dt2"))
				{
					fichier2compare=nom+"/evnovel.dt2";
					weights.reinitialise();
					for(int i=0; i<point18; i++) { 
						weightsvector[i]=1;
					}
					SuperPond2Traces(weightsvector);
				}
				weights.Show();
			} // fin du open fichier
			openfile.Dispose();
		}

		private void treatmentToolStripMenuItemClick(object sender, System.EventArgs e) {
			// Permet de réaliser une transformation ou traitement
			if (pointcourant<point18) {
				// Treatments need the first point18 points; with fewer, the command does nothing.
				return;
			}
			// recupere le numero de ligne de la combo
			try {
				int ligne;
				// With nothing selected the index is -1, Rows[-1] throws, and the catch shows the
				// message.
				ligne=toolStripComboBoxTraitement.SelectedIndex;
				// On récupère l'amplitude qui est stockée multipliée par un milliard
				amplitudetraitement=(double)Convert.ToDecimal(dataSetTraitements.Tables["tableTraitements"].Rows[ligne][1]);
				// On met l'amplitude entre 0 et 1
				amplitudetraitement/=1000000000;
				// On initialise le vecteur constant et la direction
				for(int i=0;i<point18;i++) {
					for(int j=0;j<ndim;j++) {
						// The row layout is name, amplitude, then point i's coordinate j at column
						// 2+2i+j for the constant shape and 38+2i+j for the direction; point 3's y
						// is column 9 in the first block and 45 in the second. 38 is 2 plus 18
						// points times 2.
						consTraitement[i][j]=(double)Convert.ToDecimal(dataSetTraitements.Tables["tableTraitements"].Rows[ligne][2+i*2+j])/1000000000;
					}
				}
				for(int i=0;i<point18;i++) {
					for(int j=0;j<ndim;j++) {
						vecTraitement[i][j]=(double)Convert.ToDecimal(dataSetTraitements.Tables["tableTraitements"].Rows[ligne][38+i*2+j])/1000000000;
					}
				}
				// Dessin sans transformation
				DessineTraitement(0.0);
			}
			catch(Exception fe) {
				MessageBox.Show(fe.Message);
			}
		}
		// Angles de Tweed
		private void anglesToolStripMenuItemClick(object sender, System.EventArgs e) {
			// The angle report needs all pointfinal points; with fewer, TWEED is cleared so the
			// normal points stay on screen.
			if (pointcourant<pointfinal) {
				MessageBox.Show(rM.GetString("PasAssezPoints"));
				TWEED=false;
				return;
			}
			// initialise un tableau 2D
			double[][] mat=new double[pointfinal][];
			int i;
			for(i=0;i<pointfinal;i++) {
				mat[i]=new double[ndim];
			}
			// On le remplit
			Indi.EcrireMatrice(mat,pointfinal);
			// On remplit Tweed
			Tweed.LireMatrice(mat,pointfinal);
			// On calcul l'échelle avec porion-orbitale (80 mm)
			double echelle=Tweed.DistanceInter(mat,18,19); 
			// Dividing by 80 gives the scale in coordinate units per millimetre: a distance of 0.4
			// gives 0.005, so an AoBo value of 0.01 becomes 2.
			echelle/=80.0;
			// Détermine le pourcentage de mentonnement
			int pourcent=System.Convert.ToInt16(Tweed.AoBo()/echelle);
			// affiche le formulaire
			rapportTweed=new TweedForm();
			rapportTweed.Owner=this;
			rapportTweed.Show();
			// The report form is shown before it is filled, and TWEED is set afterwards so the
			// next paint draws the Tweed lines.
			rapportTweed.AfficheAngles(Tweed.Fmia(),Tweed.Fma(),Tweed.Impa(),Tweed.AxeFacial(),Tweed.FacialDepth(),Tweed.Sna(),Tweed.Snb(),Tweed.Anb(),Tweed.GognSn(),Tweed.Occ(),Tweed.Isupfm(),Tweed.Isupiinf(),Tweed.Basn(),pourcent,Tweed.IndexFacial(),Tweed.MaxiBas());
			TWEED=true;
			this.Invalidate();
		}
		// Affiche le sous-formulaire de paramètres d'affichage
		private void PreferencesToolStripMenuItemClick(object sender, System.EventArgs e) {
			// Each click opens a new options window owned by this form.
			options=new OptionsForm();
			options.Owner=this;
			options.Show();
		}
		// Alterne l'affichage du fond entre une image ou fond uni
		private void BackgroundToolStripMenuItemClick(object sender, System.EventArgs e) {
			if (fondblanc==false)
				fondblanc=true;
			else
				fondblanc=false;
			this.Invalidate();
		} // Fin fond blanc
		/// <summary>
		/// Steps back one point; the point's stored value is not erased but will be overwritten by
		/// the next click. At zero it only resets the combo.
		/// </summary>
		private void CancelLastToolStripMenuItemClick(object sender, System.EventArgs e) {
			if (pointcourant>0) 
				pointcourant=pointcourant-1;
			toolStripComboBoxPoints.SelectedIndex=pointcourant;
			this.Invalidate();
		}
		// Annule toutes les sélections
		private void CancelAllToolStripMenuItemClick(object sender, System.EventArgs e) {
			// Clears the acquisition and the overlays, but not TWEED or the plain background.
			pointcourant=0;
			toolStripComboBoxPoints.SelectedIndex=pointcourant;
			dessin=0;
			this.Invalidate();
		}
		// Affiche l'Aide de Evnovel
		private void HelpToolStripMenuItemClick(object sender, System.EventArgs e) {
			// essaye d'abord de trouver la bonne en local
			string fichier=Application.StartupPath+rM.GetString("CheminAideLocale");
			// The local help file's relative path comes from the resources; when it is missing,
			// the online help address from the resources is opened instead.
			if (File.Exists(fichier)) {
				OuvreDocument(fichier);
			}
			else {
				// si pas de fichier d'aide dans l'application, va sur le site internet
				fichier=rM.GetString("CheminAideEnLigne");
				OuvreDocument(fichier);
			}
		}

		// Ouvre un document ou une adresse avec le programme associé ; Mono ne sait pas le faire
		// par Process.Start(document), xdg-open s'en charge sous Unix
		private static void OuvreDocument(string document) {
			// On Unix the document goes to xdg-open inside quotes so paths with spaces stay one
			// argument; elsewhere Process.Start opens it with the associated program.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
				Process.Start("xdg-open", "\"" + document + "\"");
			else
				Process.Start(document);
		}

		#region Gestion des boutons de la toolbar
		private void ToolStripButtonOuvreImageClick(object sender, System.EventArgs e) {
			OpenImageToolStripMenuItemClick(sender,e);
		}
		private void ToolStripButtonPlusClick(object sender, System.EventArgs e) {
			zoom+=0.2f;
			fonctionZoom(zoom);
		}
		/// <summary>
		/// When the reduced scale truncates the overlay width or height to zero or less, the Bitmap
		/// constructor throws, and the zoom is set to 0.1 and the view rebuilt.
		/// </summary>
		private void ToolStripButtonMoinsClick(object sender, System.EventArgs e) {
			try {
				zoom-=0.2f;
				fonctionZoom(zoom);
			}
			catch {
				zoom=0.1f;
				fonctionZoom(zoom);
			}
		}
		private void ToolStripButtonOuvreArchiveClick(object sender, System.EventArgs e) {
			OpenArchiveToolStripMenuItemClick(sender,e);
		}
		private void ToolStripButtonEnregistreArchiveClick(object sender, System.EventArgs e) {
			SaveArchiveToolStripMenuItemClick(sender,e);
		}
		private void ToolStripButtonAnalyseClick(object sender, System.EventArgs e) {
			analyseToolStripMenuItemClick(sender,e);
		}
		private void ToolStripButtonAnglesClick(object sender, System.EventArgs e) {
			anglesToolStripMenuItemClick(sender,e);
		}
		private void ToolStripButtonCompareClick(object sender, System.EventArgs e) {
			comparisonToolStripMenuItemClick(sender,e);
		}
		/// <summary>
		/// Clicking or dropping down the points combo selects the point to correct, and the next
		/// click on the image places it.
		/// </summary>
		private void ToolStripComboBoxPointsClick(object sender, System.EventArgs e) {
			corrige=true; // Autorise la correction à partir de la toolbar
		}
		/// <summary>
		/// Copies the combo index into ethnic; the choice only takes effect at the next analysis.
		/// </summary>
		private void ToolStripComboBoxReferenceSelectedIndexChanged(object sender, System.EventArgs e) {
			switch (toolStripComboBoxReference.SelectedIndex) {
			case 0:
				ethnic=0;
				break;
			case 1:
				ethnic=1;
				break;
			case 2:
				ethnic=2;
				break;
			}
		}
		private void ToolStripButtonPreferencesClick(object sender, System.EventArgs e) {
			PreferencesToolStripMenuItemClick(sender,e);
		}
		/// <summary>
		/// The bar runs from 0 to 5, so each step is a fifth of the amplitude: value 3 gives magni
		/// 0.6. The treatment is redrawn even when the bar is already full.
		/// </summary>
		private void ToolStripButtonTttPlusClick(object sender, System.EventArgs e) {
			if (toolStripProgressBar1.Value<5)
				toolStripProgressBar1.Value+=1;
			double magni=toolStripProgressBar1.Value/5f;
			DessineTraitement(magni);
		}
		private void ToolStripButtonTttMoinsClick(object sender, System.EventArgs e) {
			if (toolStripProgressBar1.Value>0)
				toolStripProgressBar1.Value-=1;
			double magni=toolStripProgressBar1.Value/5f;
			DessineTraitement(magni);
		}
		/// <summary>
		/// Choosing a treatment in the combo applies it at once at zero magnitude; the progress bar
		/// keeps its current value until the next plus or minus click.
		/// </summary>
		private void ToolStripComboBoxTraitementSelectedIndexChanged(object sender, System.EventArgs e) {
			treatmentToolStripMenuItemClick(sender,e);
		}
		private void ToolStripButtonBackgroundClick(object sender, System.EventArgs e) {
			if (fondblanc==false)
				fondblanc=true;
			else
				fondblanc=false;
			this.Invalidate();
		}
		private void ToolStripButtonHelpClick(object sender, System.EventArgs e) {
			HelpToolStripMenuItemClick(this, e);
		}
		private void ToolStripButtonCopyClick(object sender, System.EventArgs e) {
			copyImageToolStripMenuItemClick(this,e);
		}
		#endregion
	} // class MainForm
} // namespace

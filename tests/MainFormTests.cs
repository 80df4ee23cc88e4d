/*
 * Drives the main window through reflection on its private handlers and fields. Tracing saves a
 * blank 1100 by 1000 JPEG, opens it and clicks the Pixels landmarks in order, so row i becomes
 * landmark i. Expected converts the same pixels to the form's coordinates, and Points reads a
 * shape back so Near can compare the two. The tests then save and reopen .dt2 and archive files,
 * draw outlines, compute angles, superimpose a second tracing with weights, run analyses and
 * treatment steps, and write options that a new window reads back.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Evnovel;
using Xunit;

namespace Evnovel.Tests
{
	/// <summary>
	/// What the main window does, driven through its own handlers; no modal dialog is opened.
	/// </summary>
	public class MainFormTests
	{
		// 21 landmarks in pixels of a 1000-pixel-high image: Reference's consensus moved to the
		// middle of the image, with Po, Or and Pog added.
		internal static readonly int[,] Pixels = {
			{334,217}, {204,426}, {433,301}, {721,176}, {741,456}, {444,447}, {715,484}, {683,685}, {655,786}, {304,618}, {253,386},
			{727,602}, {684,472}, {711,578}, {653,687}, {629,578}, {505,530}, {504,571}, {240,330}, {660,340}, {690,750} };

		/// <summary>
		/// No Static flag is included, so the helpers below find instance members only, private
		/// ones included.
		/// </summary>
		private const BindingFlags Tout = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static object Call(object o, string name, params object[] args)
		{
			// GetMethod throws if the name matches more than one overload, and returns null if
			// none matches, which the Invoke call then fails on.
			return o.GetType().GetMethod(name, Tout).Invoke(o, args);
		}

		internal static T Field<T>(object o, string name)
		{
			// A T that does not match the field's value makes the cast throw.
			return (T)o.GetType().GetField(name, Tout).GetValue(o);
		}

		internal static void SetField(object o, string name, object value)
		{
			o.GetType().GetField(name, Tout).SetValue(o, value);
		}

		internal static string Temp(string name)
		{
			// Each call makes a new folder under the temp path, so no two tests share a file;
			// nothing here deletes these folders.
			string dossier = Path.Combine(Path.GetTempPath(), "EvnovelTests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dossier);
			return Path.Combine(dossier, name);
		}

		internal static void Click(MainForm f, int x, int y, MouseButtons bouton = MouseButtons.Left)
		{
			// Calls the mouse-down handler directly with a single click at (x, y) and no wheel
			// delta; a right button removes the last landmark.
			Call(f, "MainFormMouseDown", f, new MouseEventArgs(bouton, 1, x, y, 0));
		}

		// Opens a blank 1100 x 1000 image and clicks the given landmarks
		internal static MainForm Tracing(int[,] pixels)
		{
			string image = Temp("ceph.jpg");
			using (Bitmap b = new Bitmap(1100, 1000)) b.Save(image, System.Drawing.Imaging.ImageFormat.Jpeg);
			MainForm f = new MainForm();
			// The image is opened before any click, and the clicks then follow the rows of pixels.
			Call(f, "OpenImage", image);
			for (int i = 0; i < pixels.GetLength(0); i++)
				Click(f, pixels[i, 0], pixels[i, 1]);
			return f;
		}

		internal static double[][] Points(object forme, int n)
		{
			double[][] m = Algo2DTests.Shape(n);
			((Data22)forme).EcrireMatrice(m, n);
			return m;
		}

		internal static double[][] Expected(int[,] pixels, int n)
		{
			double[][] m = Algo2DTests.Shape(n);
			for (int i = 0; i < n; i++) {
				// Divides by the 1000-pixel image height and turns y upward, so S at (334, 217)
				// becomes (0.334, 0.783).
				m[i][0] = pixels[i, 0] / 1000.0;
				m[i][1] = 1 - pixels[i, 1] / 1000.0;
			}
			return m;
		}

		// Under the test host Application.StartupPath is the host's folder, so the treatments
		// beside Evnovel.exe are read as lecturetraitementsXML reads them.
		// The program's own folder, not the test runner's shadow copy
		internal static string ProgramFolder()
		{
			// CodeBase is a file URI; LocalPath turns it into a path, whose folder is returned
			// without a trailing separator.
			return Path.GetDirectoryName(new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath);
		}

		internal static void LoadTreatments(MainForm f)
		{
			System.Data.DataSet ds = Field<System.Data.DataSet>(f, "dataSetTraitements");
			// Rows are read from the file into the form's own dataset, and the first column of
			// each row goes into the treatment combo in file order, which the tests then select by
			// index.
			ds.ReadXml(ProgramFolder() + "/Traitements.xml");
			foreach (System.Data.DataRow ligne in ds.Tables["tableTraitements"].Rows)
				Field<ToolStripComboBox>(f, "toolStripComboBoxTraitement").Items.Add(ligne[0].ToString());
		}

		[Fact]
		public void StartShowsTheLocalisedMenusAndCombos()
		{
			using (MainForm f = new MainForm()) {
				Assert.Equal("File", Field<ToolStripMenuItem>(f, "fileToolStripMenuItem").Text);
				Assert.Equal("Cephalometric angles", Field<ToolStripMenuItem>(f, "anglesToolStripMenuItem").Text);
				ToolStripComboBox points = Field<ToolStripComboBox>(f, "toolStripComboBoxPoints");
				// There are 22 entries: the 21 landmark names followed by OK, which a finished
				// tracing selects.
				Assert.Equal(22, points.Items.Count);
				Assert.Equal("Sella (S)", points.Items[0]);
				Assert.Equal("Pogonion (Pog)", points.Items[20]);
				Assert.Equal("OK", points.Items[21]);
				Assert.Equal(new object[] { "Caucasian", "Mediterranean", "Chinese" }, Field<ToolStripComboBox>(f, "toolStripComboBoxReference").Items.Cast());
				LoadTreatments(f);
				// Growth and Typology are the file's rows, in order.
				Assert.Equal(new object[] { "Growth", "Typology" }, Field<ToolStripComboBox>(f, "toolStripComboBoxTraitement").Items.Cast());
			}
		}

		[Fact]
		public void ClicksPlaceCorrectAndCancelTheLandmarks()
		{
			using (MainForm f = Tracing(Pixels)) {
				ToolStripComboBox combo = Field<ToolStripComboBox>(f, "toolStripComboBoxPoints");
				// After 21 clicks, pointcourant and the combo both stand at 21, one past the last
				// landmark.
				Assert.Equal(21, Field<int>(f, "pointcourant"));
				Assert.Equal(21, combo.SelectedIndex);
				Algo2DTests.Near(Expected(Pixels, 21), Points(Field<Data22>(f, "Indi"), 21), 1e-12);
				// correction of Nasion through the points combo
				Call(f, "ToolStripComboBoxPointsClick", combo, EventArgs.Empty);
				combo.SelectedIndex = 3;
				// With index 3 chosen, the click moves that landmark alone, to (700/1000, 1 −
				// 200/1000) = (0.7, 0.8), and pointcourant stays at 21.
				Click(f, 700, 200);
				Assert.Equal(21, Field<int>(f, "pointcourant"));
				Assert.Equal(0.7, Points(Field<Data22>(f, "Indi"), 4)[3][0], 12);
				Assert.Equal(0.8, Points(Field<Data22>(f, "Indi"), 4)[3][1], 12);
				// A right click anywhere takes back the last landmark, so both the counter and the
				// combo step back to 20.
				Click(f, 10, 10, MouseButtons.Right);
				Assert.Equal(20, Field<int>(f, "pointcourant"));
				Assert.Equal(20, combo.SelectedIndex);
				// Cancel all brings the count back to zero.
				Call(f, "CancelAllToolStripMenuItemClick", f, EventArgs.Empty);
				Assert.Equal(0, Field<int>(f, "pointcourant"));
			}
		}

		[Fact]
		public void Dt2FileSavedIsReadBack()
		{
			string fichier = Temp("points.dt2");
			using (MainForm f = Tracing(Pixels))
				Call(f, "EnregistreDt2", fichier);
			using (BinaryReader r = new BinaryReader(File.OpenRead(fichier))) {
				// The file starts with three doubles, here 1, 21 and 2, followed by 21 x and y
				// pairs, all 8 bytes each: 3·8 + 21·2·8 = 360 bytes.
				Assert.Equal(new double[] { 1, 21, 2 }, new[] { r.ReadDouble(), r.ReadDouble(), r.ReadDouble() });
				Assert.Equal(3 * 8 + 21 * 2 * 8, r.BaseStream.Length);
			}
			using (MainForm g = new MainForm()) {
				// A new window reading the file gets the same 21 landmarks, with pointcourant at
				// 21.
				Call(g, "OpenCoordinates", fichier);
				Assert.Equal(21, Field<int>(g, "pointcourant"));
				Algo2DTests.Near(Expected(Pixels, 21), Points(Field<Data22>(g, "Indi"), 21), 1e-12);
			}
		}

		[Fact]
		public void ArchiveSavedIsOpenedFromTheCommandLine()
		{
			string archive = Temp("patient.zip"), points = Temp("points.dt2"), sansImage = Temp("points.zip");
			using (MainForm f = Tracing(Pixels)) {
				Call(f, "SaveArchive", archive);
				Call(f, "EnregistreDt2", points);
			}
			using (MainForm g = new MainForm(archive)) {
				// The archive given to the constructor restores both the 1100 by 1000 image and
				// the landmarks.
				Assert.Equal(new Size(1100, 1000), Field<Image>(g, "imageFond").Size);
				Assert.Equal(21, Field<int>(g, "pointcourant"));
				Algo2DTests.Near(Expected(Pixels, 21), Points(Field<Data22>(g, "Indi"), 21), 1e-12);
			}
			// coordinates opened without an image are archived alone
			using (MainForm f = new MainForm()) {
				Call(f, "OpenCoordinates", points);
				Call(f, "SaveArchive", sansImage);
			}
			using (MainForm g = new MainForm(sansImage)) {
				// With no image in the archive, imageFond stays null, yet the points still come
				// back.
				Assert.Null(Field<Image>(g, "imageFond"));
				Algo2DTests.Near(Expected(Pixels, 21), Points(Field<Data22>(g, "Indi"), 21), 1e-12);
			}
		}

		private static bool Marked(Bitmap b, int x, int y)
		{
			// Returns true if any pixel in the 5 by 5 square around (x, y) has nonzero alpha. A
			// new Bitmap starts fully transparent, so only drawing can set one.
			for (int i = -2; i <= 2; i++)
				for (int j = -2; j <= 2; j++)
					if (b.GetPixel(x + i, y + j).A != 0) return true;
			return false;
		}

		[Fact]
		public void OutlineJoinsOnlyTheListedPairs()
		{
			Data22 d = new Data22();
			d.LireMatrice(Expected(Pixels, 21), 21);
			using (Bitmap avec = new Bitmap(1100, 1000))
			using (Bitmap sans = new Bitmap(1100, 1000)) {
				// The last argument switches the joining lines. The midpoint of S and N, (527,
				// 196), is marked only with it, the S–Pt midpoint is marked in neither case, and S
				// itself is marked either way.
				d.Dessine(avec, 21, Color.Red, 1, 1, true);
				d.Dessine(sans, 21, Color.Red, 1, 1, false);
				// S-N (1-4) is joined, S-Pt (1-3) is not; a mark is drawn at S
				Assert.True(Marked(avec, (334 + 721) / 2, (217 + 176) / 2));
				Assert.False(Marked(sans, (334 + 721) / 2, (217 + 176) / 2));
				Assert.False(Marked(avec, (334 + 433) / 2, (217 + 301) / 2));
				Assert.True(Marked(sans, 334, 217));
			}
		}

		[Fact]
		public void AnglesReportTheMeasuresAndDrawTweed()
		{
			using (MainForm f = Tracing(Pixels)) {
				// The handler computes the measures into f.Tweed and fills rapportTweed, whose
				// list is its first control.
				Call(f, "anglesToolStripMenuItemClick", f, EventArgs.Empty);
				Assert.True(f.TWEED);
				Tweed22 t = f.Tweed;
				Assert.Equal(82.84, t.Sna(), 1);
				Assert.Equal(79.68, t.Snb(), 1);
				Assert.Equal(3.15, t.Anb(), 1);
				// FMA, FMIA and IMPA must add up to 180 degrees exactly.
				Assert.Equal(180, t.Fma() + t.Fmia() + t.Impa(), 9);
				Assert.Equal(24.21, t.Fma(), 1);
				Assert.Equal(92.44, t.Impa(), 1);
				Assert.Equal(88.66, t.AxeFacial(), 1);
				Assert.Equal(127.93, t.Basn(), 1);
				Assert.Equal(65.54, t.IndexFacial(), 1);
				TweedForm rapport = Field<TweedForm>(f, "rapportTweed");
				ListBox liste = (ListBox)rapport.Controls[0];
				Assert.Equal(16, liste.Items.Count);
				Assert.Equal("AO-BO : -2 mm", liste.Items[13]);
				rapport.Close();
			}
		}

		[Fact]
		public void AoBoAndAnbArePositiveForAForwardMaxilla()
		{
			Tweed22 t = new Tweed22();
			double[][] m = Expected(Pixels, 21);
			m[6][0] += 0.05; // A forward: class II
			t.LireMatrice(m, 21);
			// AO-BO is in image-height units here, so moving A by 0.05 gives 0.03 to 0.05. Moving
			// B forward by 0.06 instead turns both AO-BO and ANB negative.
			Assert.InRange(t.AoBo(), 0.03, 0.05);
			Assert.InRange(t.Anb(), 5, 15);
			m[6][0] -= 0.05;
			m[7][0] += 0.06; // B forward: class III
			t.LireMatrice(m, 21);
			Assert.InRange(t.AoBo(), -0.08, -0.05);
			Assert.True(t.Anb() < -1);
		}

		// Saves a second tracing, rotated, scaled and moved, with Menton moved down
		private static string SecondTracing(bool menton)
		{
			int[,] autre = new int[21, 2];
			double a = 0.25, s = 0.8;
			for (int i = 0; i < 21; i++) {
				double x = Pixels[i, 0] - 500, y = Pixels[i, 1] - 500;
				autre[i, 0] = (int)Math.Round(550 + s * (Math.Cos(a) * x - Math.Sin(a) * y));
				// Each landmark is turned by 0.25 rad about pixel (500, 500), scaled by 0.8 and
				// recentred at (550, 480), then rounded to whole pixels. That rounding is why
				// later checks allow 2e-3. With menton set, landmark 8 goes 60 pixels lower, 0.06
				// in height units.
				autre[i, 1] = (int)Math.Round(480 + s * (Math.Sin(a) * x + Math.Cos(a) * y)) + (menton && i == 8 ? 60 : 0);
			}
			string fichier = Temp("evnovel.dt2");
			using (MainForm f = Tracing(autre))
				Call(f, "EnregistreDt2", fichier);
			return fichier;
		}

		[Fact]
		public void ComparisonDrawsTheSecondTracingSuperimposed()
		{
			using (MainForm f = Tracing(Pixels)) {
				SetField(f, "fichier2compare", SecondTracing(false));
				// Setting the file and calling SuperPond2Traces with the form's weights
				// superimposes the saved tracing. Its first 18 landmarks land back on the
				// originals within two pixels, dessin becomes 2, and fondblanc is set.
				f.SuperPond2Traces(f.weightsvector);
				Assert.Equal(2, Field<int>(f, "dessin"));
				Assert.True(f.fondblanc);
				Algo2DTests.Near(Expected(Pixels, 18), Points(Field<Data22>(f, "IndiTtt"), 18), 2e-3);
			}
		}

		[Fact]
		public void WeightZeroOnAMovedLandmarkLetsTheOthersFit()
		{
			using (MainForm f = Tracing(Pixels)) {
				SetField(f, "fichier2compare", SecondTracing(true));
				WeightsForm weights = Field<WeightsForm>(f, "weights");
				Field<NumericUpDown[]>(weights, "poids")[8].Value = 0;
				// Confirming goes through WeightsForm's copy into weightsvector and a new
				// superimposition. Landmark 8 therefore keeps its 60-pixel shift, more than 0.03
				// off, while the other seventeen fit.
				Call(weights, "ButtonConfirmeClick", weights, EventArgs.Empty);
				Assert.Equal(0, f.weightsvector[8]);
				double[][] attendu = Expected(Pixels, 18), obtenu = Points(Field<Data22>(f, "IndiTtt"), 18);
				Assert.True(Math.Abs(attendu[8][1] - obtenu[8][1]) > 0.03);
				// Copying the result into the expectation leaves point 8 out of the comparison.
				attendu[8] = obtenu[8];
				Algo2DTests.Near(attendu, obtenu, 2e-3);
				// reinitialise only sets the spinners back to 1.
				weights.reinitialise();
				Assert.Equal(1, Field<NumericUpDown[]>(weights, "poids")[8].Value);
			}
		}

		[Fact]
		public void AnalysisDrawsTheConsensusOfEachReference()
		{
			using (MainForm f = Tracing(Pixels)) {
				ToolStripComboBox reference = Field<ToolStripComboBox>(f, "toolStripComboBoxReference");
				double[][][] vto = new double[3][][];
				for (int r = 0; r < 3; r++) {
					reference.SelectedIndex = r;
					// Each reference, selected in turn, gives an analysis drawn with dessin 1 and
					// a VTO within 0.03 of the tracing.
					Call(f, "analyseToolStripMenuItemClick", f, EventArgs.Empty);
					Assert.Equal(1, Field<int>(f, "dessin"));
					vto[r] = Points(Field<Data22>(f, "VTO"), 18);
					Algo2DTests.Near(Expected(Pixels, 18), vto[r], 0.03);
				}
				// the tracing is the consensus itself, so its consensus lands on it
				Algo2DTests.Near(Expected(Pixels, 18), vto[0], 2e-3);
				// The references differ in Nasion's y, index 3, so the three VTOs must differ
				// there.
				Assert.NotEqual(vto[0][3][1], vto[1][3][1]);
				Assert.NotEqual(vto[1][3][1], vto[2][3][1]);
			}
		}

		[Fact]
		public void TreatmentStepsMoveTheTracingAlongTheFileVector()
		{
			using (MainForm f = Tracing(Pixels)) {
				LoadTreatments(f);
				Field<ToolStripComboBox>(f, "toolStripComboBoxTraitement").SelectedIndex = 0;
				// Selecting treatment 0 draws with dessin 2 an IndiTtt still equal to the tracing.
				Assert.Equal(2, Field<int>(f, "dessin"));
				Algo2DTests.Near(Expected(Pixels, 18), Points(Field<Data22>(f, "IndiTtt"), 18), 1e-9);
				for (int k = 0; k < 6; k++)
					Call(f, "ToolStripButtonTttPlusClick", f, EventArgs.Empty);
				// After six plus clicks, the bar must read 5 and IndiTtt must equal the tracing
				// plus 0.1 times the growth vector.
				Assert.Equal(5, Field<ToolStripProgressBar>(f, "toolStripProgressBar1").Value);
				double[][] croissance = Algo2DTests.Shape(18), attendu = Expected(Pixels, 18);
				new Reference().EcrireMatriceCroissance(croissance);
				for (int i = 0; i < 18; i++)
					for (int j = 0; j < 2; j++)
						attendu[i][j] += 0.1 * croissance[i][j];
				Algo2DTests.Near(attendu, Points(Field<Data22>(f, "IndiTtt"), 18), 2e-3);
				// after an analysis both outlines are drawn
				Call(f, "analyseToolStripMenuItemClick", f, EventArgs.Empty);
				Call(f, "ToolStripButtonTttMoinsClick", f, EventArgs.Empty);
				// A minus step after an analysis redraws with dessin 3.
				Assert.Equal(3, Field<int>(f, "dessin"));
			}
		}

		[Fact]
		public void OptionsAreWrittenAndReadBackByANewWindow()
		{
			// The Evnovel subfolder under the new temp folder is not created here.
			string fichier = Path.Combine(Path.GetDirectoryName(Temp("x")), "Evnovel", "optionsevnovel.xml");
			using (MainForm f = new MainForm()) {
				SetField(f, "nomfichieroptionsxml", fichier);
				f.couleur1 = Color.FromArgb(255, 10, 20, 30);
				f.epaisseur = 1;
				// Closing writes couleur1 and epaisseur to the path set just before.
				Call(f, "MainFormClosing", f, new System.ComponentModel.CancelEventArgs());
			}
			using (MainForm g = new MainForm()) {
				SetField(g, "nomfichieroptionsxml", fichier);
				Call(g, "lectureoptionsXML");
				Color lue = g.couleur1;
				// Colors are compared through ToArgb, because Color equality also compares how the
				// color was made, not only its channels.
				Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), lue.ToArgb());
				Assert.Equal(1, g.epaisseur);
			}
		}

		[Fact]
		public void LocalHelpFileIsBesideTheProgram()
		{
			ResourceManager rM = new ResourceManager("Evnovel.MainMessages", typeof(MainForm).Assembly);
			// The resource path is appended to a folder that has no trailing separator, so the
			// file is found only if the resource string begins with one.
			Assert.True(File.Exists(ProgramFolder() + rM.GetString("CheminAideLocale")));
		}
	}

	internal static class Extensions
	{
		internal static object[] Cast(this ComboBox.ObjectCollection items)
		{
			// Copies the items into an array so that Assert.Equal can compare them in order with
			// an expected array.
			object[] o = new object[items.Count];
			items.CopyTo(o, 0);
			return o;
		}
	}
}

/*
 * Tests the Algo2D shape routines and the Crypto2D text functions, one test at a time because the
 * assembly disables xUnit parallelization. Shapes start from Reference's 18-point consensus and
 * are moved by Transform, which rotates, scales and shifts them. A superimposition is therefore
 * expected to recover the first shape exactly, and Near compares the results point by point within
 * a tolerance.
 */
using System;
using Algo2D;
using Crypto2D;
using Evnovel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evnovel.Tests
{
	public class Algo2DTests
	{
		private readonly AlgoClass2D algo = new AlgoClass2D();

		/// <summary>
		/// Builds an n by 2 jagged array of zeros, the layout every shape in these tests uses.
		/// </summary>
		internal static double[][] Shape(int n)
		{
			double[][] m = new double[n][];
			for (int i = 0; i < n; i++) m[i] = new double[2];
			return m;
		}

		internal static double[][] Consensus()
		{
			double[][] m = Shape(18);
			// Reference fills the rows in place; each call returns a fresh array, so a test may
			// change it freely.
			new Reference().EcrireMatriceConsensus(m);
			return m;
		}

		// Rotated by angle, scaled and moved copy
		internal static double[][] Transform(double[][] a, double angle, double scale, double tx, double ty)
		{
			double[][] m = Shape(a.Length);
			for (int i = 0; i < a.Length; i++) {
				// Rotates counter-clockwise by angle radians about the origin, then scales and
				// shifts. For example, (1, 0) with angle π/2, scale 2 and shift (1, 1) becomes (1,
				// 3).
				m[i][0] = scale * (Math.Cos(angle) * a[i][0] - Math.Sin(angle) * a[i][1]) + tx;
				m[i][1] = scale * (Math.Sin(angle) * a[i][0] + Math.Cos(angle) * a[i][1]) + ty;
			}
			return m;
		}

		internal static void Near(double[][] expected, double[][] actual, double tol)
		{
			// Only the rows of expected and the first two columns are compared; a tolerance of 0
			// demands exact equality.
			for (int i = 0; i < expected.Length; i++)
				for (int j = 0; j < 2; j++)
					Assert.True(Math.Abs(expected[i][j] - actual[i][j]) <= tol, $"point {i} axis {j}: {expected[i][j]} vs {actual[i][j]}");
		}

		private static double CentroidSize(double[][] a)
		{
			double cx = 0, cy = 0, s = 0;
			foreach (double[] p in a) { cx += p[0] / a.Length; cy += p[1] / a.Length; }
			// Returns the square root of the summed squared distances of the points from their
			// mean point, the value the csi test expects superpo2D to write.
			foreach (double[] p in a) s += Math.Pow(p[0] - cx, 2) + Math.Pow(p[1] - cy, 2);
			return Math.Sqrt(s);
		}

		private static double[] Ones(int n)
		{
			double[] w = new double[n];
			for (int i = 0; i < n; i++) w[i] = 1;
			return w;
		}

		[Fact]
		public void Superpo2DBringsATransformedCopyOntoTheOriginal()
		{
			double[][] indi = Transform(Consensus(), 0.2, 0.6, 0.55, 0.5);
			// copy is indi turned back, enlarged and shifted, so a similarity fit of copy onto
			// indi can be exact.
			double[][] copy = Transform(indi, -0.7, 1.8, 0.3, -0.4);
			double[][] prevu = Shape(18);
			// The fitted copy is written into prevu, and the returned residual must be practically
			// zero for an exact similarity.
			double ecart = algo.superpo2D(indi, copy, prevu, 18);
			Near(indi, prevu, 1e-9);
			Assert.True(ecart < 1e-15);
			// Tolerance zero: superpo2D must leave its first argument untouched.
			Near(Transform(Consensus(), 0.2, 0.6, 0.55, 0.5), indi, 0);
			// collinear shapes: a vertical line and a diagonal copy give a singular cross product
			double[][] ligne = Shape(5), diagonale = Shape(5), prevuLigne = Shape(5);
			for (int i = 0; i < 5; i++) {
				ligne[i][0] = 0.5;
				ligne[i][1] = 0.1 * i;
				// The diagonal spacing is 0.3√2 ≈ 0.424 against 0.1 on the line, so the fit must
				// shrink by about 0.236 and turn 45 degrees.
				diagonale[i][0] = diagonale[i][1] = 0.3 * i;
			}
			algo.superpo2D(ligne, diagonale, prevuLigne, 5);
			Near(ligne, prevuLigne, 1e-9);
		}

		[Fact]
		public void Superpo2DKeepsAGivenScaleAndSetsItWhenZero()
		{
			double[][] indi = Transform(Consensus(), 0.2, 0.6, 0.55, 0.5);
			double[][] copy = Transform(indi, -0.7, 1.8, 0.3, -0.4);
			double[][] prevu = Shape(18);
			double csi = 0;
			// When csi starts at zero, the ref overload fits normally and writes indi's centroid
			// size into csi.
			algo.superpo2D(indi, copy, prevu, ref csi, 18);
			Near(indi, prevu, 1e-9);
			Assert.Equal(CentroidSize(indi), csi, 9);
			// A given scale is kept: twice Indi's size about Indi's centroid
			csi = 2 * csi;
			algo.superpo2D(indi, copy, prevu, ref csi, 18);
			double cx = 0, cy = 0;
			foreach (double[] p in indi) { cx += p[0] / 18; cy += p[1] / 18; }
			for (int i = 0; i < 18; i++) {
				Assert.Equal(2 * indi[i][0] - cx, prevu[i][0], 9);
				Assert.Equal(2 * indi[i][1] - cy, prevu[i][1], 9);
			}
		}

		[Fact]
		public void WSuperpo2DIgnoresALandmarkOfWeightZero()
		{
			double[][] indi = Transform(Consensus(), 0.2, 0.6, 0.55, 0.5);
			double[][] copy = Transform(indi, -0.7, 1.8, 0.3, -0.4);
			// Moving landmark 8 down by 0.2 makes copy no longer an exact similarity of indi.
			copy[8][1] -= 0.2;
			double[] poids = Ones(18);
			double[][] prevu = Shape(18);
			algo.WSuperpo2D(indi, copy, prevu, 18, poids);
			// With equal weights the moved landmark pulls the whole fit, so even point 0 lands
			// more than 1e-3 off.
			Assert.True(Math.Abs(prevu[0][0] - indi[0][0]) > 1e-3);
			poids[8] = 0;
			// With weight zero, the other seventeen land on indi within 1e-9, while point 8 keeps
			// its displacement, about 0.2/1.8 ≈ 0.11 long once the scale is undone.
			algo.WSuperpo2D(indi, copy, prevu, 18, poids);
			for (int i = 0; i < 18; i++)
				Assert.True(i == 8 ? Math.Abs(prevu[i][1] - indi[i][1]) > 0.05 : Math.Abs(prevu[i][0] - indi[i][0]) + Math.Abs(prevu[i][1] - indi[i][1]) < 1e-9, "point " + i);
			double csi = 0;
			double[][] prevuCsi = Shape(18);
			// The ref overload with csi at zero must give the same weighted fit.
			algo.WSuperpo2D(indi, copy, prevuCsi, ref csi, 18, poids);
			Near(prevu, prevuCsi, 1e-12);
		}

		[Fact]
		public void Projection2DMeasuresTheDeviationAlongAVector()
		{
			double[][] cons = Consensus();
			double[][] vect = Shape(18);
			new Reference().EcrireMatriceCroissance(vect);
			// An exact similarity of the consensus projects to zero on the growth vector.
			Assert.Equal(0, algo.projection2D(Transform(cons, 0.3, 0.5, 0.5, 0.5), cons, vect, 18), 9);
			double[][] devie = Shape(18);
			for (int i = 0; i < 18; i++)
				for (int j = 0; j < 2; j++)
					devie[i][j] = cons[i][j] + 0.01 * vect[i][j];
			// devie moves every landmark by one hundredth of the vector; once the similarity is
			// removed, the projection must fall in a bracket around 0.01.
			double p = algo.projection2D(Transform(devie, 0.3, 0.5, 0.5, 0.5), cons, vect, 18);
			Assert.InRange(p, 0.005, 0.02);
			// With every weight at one, the weighted projection must match the unweighted one to
			// nine decimals.
			Assert.Equal(p, algo.Wprojection2D(Transform(devie, 0.3, 0.5, 0.5, 0.5), cons, vect, 18, Ones(18)), 9);
		}

		[Fact]
		public void AppliqueTraitement2DMovesAlongTheVectorByTheAmplitude()
		{
			double[][] cons = Consensus();
			double[][] vect = Shape(18);
			new Reference().EcrireMatriceTypologie(vect);
			double[][] indi = Transform(cons, 0.4, 1, 0, 0);
			// Amplitude zero must leave the rotated tracing where it was.
			algo.AppliqueTraitement2D(indi, cons, vect, 18, 0);
			Near(Transform(cons, 0.4, 1, 0, 0), indi, 1e-9);
			double[][] ttt = Transform(cons, 0, 1, 0, 0);
			// Amplitude 0.5 adds half the vector to each landmark; for example, a coordinate of
			// 0.4 with a component of 0.2 becomes 0.5.
			algo.AppliqueTraitement2D(ttt, cons, vect, 18, 0.5);
			for (int i = 0; i < 18; i++)
				for (int j = 0; j < 2; j++)
					Assert.Equal(cons[i][j] + 0.5 * vect[i][j], ttt[i][j], 9);
		}

		[Fact]
		public void Symetrise2DAveragesTwoCopiesOfOneShape()
		{
			double[][] indi = Transform(Consensus(), 0.2, 0.6, 0.55, 0.5);
			double[][] sym = Transform(indi, 0.5, 1.5, -0.2, 0.1);
			double[][] moy = Shape(18);
			algo.symetrise2D(indi, sym, moy, 18);
			// indi must come out unchanged, and since sym is a similarity copy of it, the mean
			// shape equals indi.
			Near(Transform(Consensus(), 0.2, 0.6, 0.55, 0.5), indi, 1e-9);
			Near(indi, moy, 1e-9);
			// sym is rebuilt so the weighted call starts from the same input as the unweighted
			// one.
			sym = Transform(indi, 0.5, 1.5, -0.2, 0.1);
			algo.Wsymetrise2D(indi, sym, moy, 18, Ones(18));
			Near(indi, moy, 1e-9);
		}
	}

	public class Crypto2DTests
	{
		private readonly CryptoClass2D crypto = new CryptoClass2D();

		[Fact]
		public void EncrypteThenDecrypteGivesTheTextBack()
		{
			// Encrypting with the same two eight-character strings must change the text and be
			// reversible; the second round trip covers accented characters.
			string code = crypto.Encrypte("Evnovel 2D licence", "abcdefgh", "12345678");
			Assert.NotEqual("Evnovel 2D licence", code);
			Assert.Equal("Evnovel 2D licence", crypto.Decrypte(code, "abcdefgh", "12345678"));
			Assert.Equal("Céphalométrie", crypto.Decrypte(crypto.Encrypte("Céphalométrie", "abcdefgh", "12345678"), "abcdefgh", "12345678"));
		}

		[Fact]
		public void HachageIsUpperCaseHexWithLeadingZeros()
		{
			// The digest of "abc" must equal this fixed 32-digit upper-case hexadecimal string.
			Assert.Equal("900150983CD24FB0D6963F7D28E17F72", crypto.Hachage("abc"));
		}
	}
}

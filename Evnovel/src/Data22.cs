using System;
using System.Drawing;
using System.IO;

namespace Evnovel {
	/// <summary>
	/// One traced shape of up to 21 landmarks (Indi, VTO, IndiTtt). Coordinates are fractions of
	/// the bitmap height, y up, in the landmark order of the points combo.
	/// </summary>
	public class Data22 {
		protected int pointfinal = 21;
		protected int ndim = 2;
		protected double[][] mat;
		// Paires de points reliés par le tracé (numéros 1 à 21)
		private static readonly int[,] liens = { {1,4}, {1,2}, {11,10}, {10,9}, {5,6}, {5,7}, {12,13}, {14,15}, {8,9}, {16,17}, {16,18}, {19,20} };

		public Data22() {
			mat = new double[pointfinal][];
			for (int i=0;i<pointfinal;i++) {
				mat[i] = new double[ndim];
			}
		}

		public void GetPoint(double x, double y, int i) {
			mat[i][0] = x;
			mat[i][1] = y;
		}

		// Lit les n premières lignes de A
		public void LireMatrice(double[][] A, int n) {
			for (int i=0;i<n;i++) {
				for (int j=0;j<ndim;j++) {
					mat[i][j] = A[i][j];
				}
			}
		}

		// Ecrit les n premières lignes dans A
		public void EcrireMatrice(double[][] A, int n) {
			for (int i=0;i<n;i++) {
				for (int j=0;j<ndim;j++) {
					A[i][j] = mat[i][j];
				}
			}
		}

		// Fichier .dt2 : 1, n, 2 puis les n couples x, y
		public void EcrireFichierBinaire(BinaryWriter mem, int n) {
			mem.Write(1.0);
			mem.Write((double)n);
			mem.Write((double)ndim);
			for (int i=0;i<n;i++) {
				for (int j=0;j<ndim;j++) {
					mem.Write(mat[i][j]);
				}
			}
		}

		protected PointF Pixel(Bitmap bmp, double[] p, double echelle) {
			return new PointF((float)(p[0]*bmp.Height*echelle), (float)((1-p[1])*bmp.Height*echelle));
		}

		// Marque les n premiers points et, si traits, relie les paires dont les deux points existent
		public void Dessine(Bitmap bmp, int n, Color couleur, int epaisseur, double echelle, bool traits) {
			Graphics g = Graphics.FromImage(bmp);
			Pen stylo = new Pen(couleur, epaisseur);
			for (int i=0;i<n;i++) {
				PointF p = Pixel(bmp, mat[i], echelle);
				g.DrawLine(stylo, p.X-4, p.Y, p.X+4, p.Y);
				g.DrawLine(stylo, p.X, p.Y-4, p.X, p.Y+4);
			}
			if (traits) {
				for (int k=0;k<liens.GetLength(0);k++) {
					if (liens[k,0]<=n && liens[k,1]<=n)
						g.DrawLine(stylo, Pixel(bmp, mat[liens[k,0]-1], echelle), Pixel(bmp, mat[liens[k,1]-1], echelle));
				}
			}
			stylo.Dispose();
			g.Dispose();
		}
	}
}

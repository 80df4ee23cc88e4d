using System;
using System.Drawing;

namespace Evnovel {
	/// <summary>
	/// Cephalometric measures on the 21 landmarks, angles in degrees. Gn is the midpoint of Pog and
	/// Me, FH runs Po-Or, MP Go-Me, and the occlusal plane from the molars' midpoint to the
	/// premolar contact.
	/// </summary>
	public class Tweed22 : Data22 {
		// Index des points
		private const int S=0, Ba=1, Pt=2, N=3, ENA=4, ENP=5, A=6, B=7, Me=8, Go=9;
		private const int IsupBord=11, IsupApex=12, IinfBord=13, IinfApex=14, Premolaire=15, MolaireSup=16, MolaireInf=17, Po=18, Or=19, Pog=20;

		public double DistanceInter(double[][] m, int i, int j) {
			return Math.Sqrt(Math.Pow(m[i][0]-m[j][0],2)+Math.Pow(m[i][1]-m[j][1],2));
		}

		private static double[] Milieu(double[] a, double[] b) {
			return new double[] { (a[0]+b[0])/2, (a[1]+b[1])/2 };
		}

		private double[] Gn() {
			return Milieu(mat[Pog], mat[Me]);
		}

		// Angle entre les vecteurs a1->a2 et b1->b2
		private static double Angle(double[] a1, double[] a2, double[] b1, double[] b2) {
			double ux=a2[0]-a1[0], uy=a2[1]-a1[1], vx=b2[0]-b1[0], vy=b2[1]-b1[1];
			return Math.Abs(Math.Atan2(ux*vy-uy*vx, ux*vx+uy*vy))*180/Math.PI;
		}

		// Intersection des droites a1a2 et b1b2
		private static double[] Intersection(double[] a1, double[] a2, double[] b1, double[] b2) {
			double ux=a2[0]-a1[0], uy=a2[1]-a1[1], vx=b2[0]-b1[0], vy=b2[1]-b1[1];
			double t=((b1[0]-a1[0])*vy-(b1[1]-a1[1])*vx)/(ux*vy-uy*vx);
			return new double[] { a1[0]+t*ux, a1[1]+t*uy };
		}

		// Sommets du triangle de Tweed : FH/MP, FH/incisive, MP/incisive
		private double[][] Triangle() {
			return new double[][] {
				Intersection(mat[Po], mat[Or], mat[Go], mat[Me]),
				Intersection(mat[Po], mat[Or], mat[IinfApex], mat[IinfBord]),
				Intersection(mat[Go], mat[Me], mat[IinfApex], mat[IinfBord]) };
		}

		public double Fma() {
			double[][] t = Triangle();
			return Angle(t[0], t[1], t[0], t[2]);
		}
		public double Fmia() {
			double[][] t = Triangle();
			return Angle(t[1], t[0], t[1], t[2]);
		}
		public double Impa() {
			double[][] t = Triangle();
			return Angle(t[2], t[0], t[2], t[1]);
		}
		public double AxeFacial() {
			return Angle(mat[Ba], mat[N], mat[Pt], Gn());
		}
		public double FacialDepth() {
			return Angle(mat[Or], mat[Po], mat[N], mat[Pog]);
		}
		public double Sna() {
			return Angle(mat[N], mat[S], mat[N], mat[A]);
		}
		public double Snb() {
			return Angle(mat[N], mat[S], mat[N], mat[B]);
		}
		public double Anb() {
			return Sna()-Snb();
		}
		public double GognSn() {
			return Angle(mat[S], mat[N], mat[Go], Gn());
		}
		public double Occ() {
			return Angle(mat[Po], mat[Or], Milieu(mat[MolaireSup], mat[MolaireInf]), mat[Premolaire]);
		}
		public double Isupfm() {
			return Angle(mat[Po], mat[Or], mat[IsupBord], mat[IsupApex]);
		}
		public double Isupiinf() {
			return Angle(mat[IsupBord], mat[IsupApex], mat[IinfBord], mat[IinfApex]);
		}
		public double Basn() {
			return Angle(mat[S], mat[Ba], mat[S], mat[N]);
		}
		// Wits : distance signée, le long du plan d'occlusion, de la projection de B à celle de A
		public double AoBo() {
			double[] m = Milieu(mat[MolaireSup], mat[MolaireInf]);
			double ux=mat[Premolaire][0]-m[0], uy=mat[Premolaire][1]-m[1];
			return ((mat[A][0]-mat[B][0])*ux+(mat[A][1]-mat[B][1])*uy)/Math.Sqrt(ux*ux+uy*uy);
		}
		public double IndexFacial() {
			return DistanceInter(mat,S,Go)/DistanceInter(mat,N,Me)*100;
		}
		public double MaxiBas() {
			return Angle(mat[ENP], mat[ENA], mat[Go], mat[Me]);
		}

		// Marque les points et trace le triangle de Tweed
		public void Dessine(Bitmap bmp, int n, Color couleur, int epaisseur) {
			Dessine(bmp, n, couleur, epaisseur, 1, false);
			double[][] t = Triangle();
			Graphics g = Graphics.FromImage(bmp);
			Pen stylo = new Pen(couleur, epaisseur);
			g.DrawPolygon(stylo, new PointF[] { Pixel(bmp, t[0], 1), Pixel(bmp, t[1], 1), Pixel(bmp, t[2], 1) });
			stylo.Dispose();
			g.Dispose();
		}
	}
}

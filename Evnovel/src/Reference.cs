/*
 * Builds five fixed tables of 2D coordinates once, in the constructor, and copies any one of them
 * on request into an array the caller supplies. Each table has one row per point (18 rows) and two
 * columns, the first column at index 0 and the second at index 1. The copy methods hand out values
 * only, so a caller who changes its array leaves this instance's tables as they were. The three
 * public numeric fields sit beside the tables and are not read by any code here.
 */
namespace Evnovel
{
	/// <summary>
	/// Classe contenant les matrices de coordonnées des points de référence.<br></br>
	/// Reference : initialisation.<br></br>
	/// EcrireMatriceConsensus : renvoit la matrice de l'échantillon consensus.<br></br>
	/// EcrireMatriceTypologie : renvoit la matrice de correction typologique.<br></br>
	/// EcrireMatriceCroissance : renvoit la matrice de correction croissance.<br></br>
	/// EcrireMatriceMaroc : renvoit la matrice Marocaine.<br></br>
	/// EcrireMatriceChine : renvoit la matrice Chinoise.<br></br>
	/// typologieBolton : typologie acceptée par Bolton.<br></br>
	/// rotationBolton : rotation moyenne par Bolton.<br></br>
	/// ageBolton : âge moyen par Bolton.<br></br>
	/// </summary>
	public class Reference
	{
		/// <summary>
		/// Consensus table, the one copied out by EcrireMatriceConsensus; like the four tables
		/// below, it is private, built in full by the constructor and never changed afterwards.
		/// </summary>
		private double[][] matBolton;
		/// <summary>
		/// Each of these tables has the same shape and point order as matBolton, so row k in every
		/// table refers to the same point.
		/// </summary>
		private double[][] matTypologie;
		private double[][] matCroissance;
		private double[][] matMaroc;
		private double[][] matChine;
		
		// nombre de points de constitution du visage 
		private int pointfinal = 18;
		// Nombre de dimensions de la configuration = 2
		// Nombre de colonnes des matrices à transmettre
		private int ndim = 2;
		
		/// <summary>
		/// Public and writable, so any holder of the instance can change these values; no method in
		/// this class reads or resets them.
		/// </summary>
		public double typologieBolton = -0.030288;
		public double ageBolton = 13;
		public double rotationBolton = -2;
		
		/// <summary>
		/// Each table is allocated and filled in turn, so every row of every table is set by the
		/// time the constructor returns and the copy methods can be called at once.
		/// </summary>
		public Reference()
		{
			// A jagged array is built row by row; without the loop below each row would be null
			// and the first literal assignment would throw NullReferenceException.
			matBolton = new double[pointfinal][];
			for (int ink=0;ink<pointfinal;ink++) {
				matBolton[ink] = new double[ndim];
			}
			// Values are set one cell at a time, [row][0] then [row][1], for rows 0 through 17 in
			// order; a cell left out would stay at 0.0, the default.
			matBolton[0][0] = -0.2160453;
			matBolton[0][1] = 0.2830112;
			matBolton[1][0] = -0.3462328;
			matBolton[1][1] = 0.07389245;
			matBolton[2][0] = -0.1170197;
			matBolton[2][1] = 0.1986891;
			matBolton[3][0] = 0.1710150;
			matBolton[3][1] = 0.3236949;
			matBolton[4][0] = 0.1911620;
			matBolton[4][1] = 0.04445693;
			matBolton[5][0] = -0.1059555;
			matBolton[5][1] = 0.05323768;
			matBolton[6][0] = 0.1648994;
			matBolton[6][1] = 0.0160963;
			matBolton[7][0] = 0.1329417;
			matBolton[7][1] = -0.1854650;
			matBolton[8][0] = 0.1052068;
			matBolton[8][1] = -0.2857806;
			matBolton[9][0] = -0.2457799;
			matBolton[9][1] = -0.1176521;
			matBolton[10][0] = -0.2966938;
			matBolton[10][1] = 0.1144236;
			matBolton[11][0] = 0.1767866;
			matBolton[11][1] = -0.1022493;
			matBolton[12][0] = 0.1338132;
			matBolton[12][1] = 0.02767503;
			matBolton[13][0] = 0.1608127;
			matBolton[13][1] = -0.07789136;
			matBolton[14][0] = 0.1031711;
			matBolton[14][1] = -0.1873734;
			matBolton[15][0] = 0.07905979;
			matBolton[15][1] = -0.07779017;
			matBolton[16][0] = -0.04512011;
			matBolton[16][1] = -0.02961881;
			matBolton[17][0] = -0.04602122;
			matBolton[17][1] = -0.07135638;

			
			// Same allocation and fill pattern as the consensus table, with its own values.
			matTypologie = new double[pointfinal][];
			for (int ink=0;ink<pointfinal;ink++) {
				matTypologie[ink] = new double[ndim];
			}
			matTypologie[0][0] = -0.03395825;
			matTypologie[0][1] = -0.09005538;
			matTypologie[1][0] = 0.2054338;
			matTypologie[1][1] = -0.2153749;
			matTypologie[2][0] = -0.04265929;
			matTypologie[2][1] = -2.729785E-05;
			matTypologie[3][0] = -0.07690604;
			matTypologie[3][1] = 0.4109583;
			matTypologie[4][0] = -0.006025868;
			matTypologie[4][1] = 0.2641569;
			matTypologie[5][0] = 0.1517193;
			matTypologie[5][1] = 0.05907976;
			matTypologie[6][0] = -0.02187316;
			matTypologie[6][1] = 0.1690268;
			matTypologie[7][0] = -0.1579388;
			matTypologie[7][1] = -0.2831912;
			matTypologie[8][0] = -0.2733070;
			matTypologie[8][1] = -0.2859115;
			matTypologie[9][0] = 0.1710133;
			matTypologie[9][1] = 0.2891563;
			matTypologie[10][0] = 0.2210481;
			matTypologie[10][1] = -0.1586348;
			matTypologie[11][0] = -0.01500101;
			matTypologie[11][1] = -0.01762791;
			matTypologie[12][0] = -0.02580212;
			matTypologie[12][1] = 0.1574007;
			matTypologie[13][0] = -0.02169639;
			matTypologie[13][1] = -0.1297765	;
			matTypologie[14][0] = -0.1406124;
			matTypologie[14][1] = -0.2693591;
			matTypologie[15][0] = 0.04151645;
			matTypologie[15][1] = -0.05068569;
			matTypologie[16][0] = 0.01806383;
			matTypologie[16][1] = 0.07874732;
			matTypologie[17][0] = 0.006985594;
			matTypologie[17][1] = 0.07211825;


			// Same allocation and fill pattern again; no value is derived from another table.
			matCroissance = new double[pointfinal][];
			for (int ink=0;ink<pointfinal;ink++) {
				matCroissance[ink] = new double[ndim];
			}
			matCroissance[0][0] = 0.07455524;
			matCroissance[0][1] = 0.1606924;
			matCroissance[1][0] = 0.07998043;
			matCroissance[1][1] = 0.2425309;
			matCroissance[2][0] = -0.1179068;
			matCroissance[2][1] = 0.153588;
			matCroissance[3][0] = -0.2563112;
			matCroissance[3][1] = 0.03526743;
			matCroissance[4][0] = -0.1916573;
			matCroissance[4][1] = -0.02751354;
			matCroissance[5][0] = -0.1479158;
			matCroissance[5][1] = 0.04501908;
			matCroissance[6][0] = -0.1645007;
			matCroissance[6][1] = -0.002825902;
			matCroissance[7][0] = -0.008676061;
			matCroissance[7][1] = 0.07057786;
			matCroissance[8][0] = 0.09590784;
			matCroissance[8][1] = -0.06066942;
			matCroissance[9][0] = -0.06831127;
			matCroissance[9][1] = -0.06658137;
			matCroissance[10][0] = -0.03667524;
			matCroissance[10][1] = 0.1700340;
			matCroissance[11][0] = -0.08782115;
			matCroissance[11][1] = -0.01678127;
			matCroissance[12][0] = 0.0177304;
			matCroissance[12][1] = -0.1444789;
			matCroissance[13][0] = -0.04837693;
			matCroissance[13][1] = -0.0002692785;
			matCroissance[14][0] = 0.04972611;
			matCroissance[14][1] = 0.1513208;
			matCroissance[15][0] = -0.06725806;
			matCroissance[15][1] = -0.08993311;
			matCroissance[16][0] = 0.3849815;
			matCroissance[16][1] = -0.2909078;
			matCroissance[17][0] = 0.4925290;
			matCroissance[17][1] = -0.3290699;

			
			// Same layout as the consensus table, filled from its own literal values.
			matMaroc = new double[pointfinal][];
			for (int ink=0;ink<pointfinal;ink++) {
				matMaroc[ink] = new double[ndim];
			}
			matMaroc[0][0] = -0.2092593;
			matMaroc[0][1] = 0.2767909;
			matMaroc[1][0] = -0.3406331;
			matMaroc[1][1] = 0.06792880;
			matMaroc[2][0] = -0.1082532;
			matMaroc[2][1] = 0.2046941;
			matMaroc[3][0] = 0.1545969;
			matMaroc[3][1] = 0.3460532;
			matMaroc[4][0] = 0.1804562;
			matMaroc[4][1] = 0.06032032;
			matMaroc[5][0] = -0.09819225;
			matMaroc[5][1] = 0.05594462;
			matMaroc[6][0] = 0.1621901;
			matMaroc[6][1] = 0.02613419;
			matMaroc[7][0] = 0.1226056;
			matMaroc[7][1] = -0.1949676;
			matMaroc[8][0] = 0.08293957;
			matMaroc[8][1] = -0.2990195;
			matMaroc[9][0] = -0.2415060;
			matMaroc[9][1] = -0.1135783;
			matMaroc[10][0] = -0.2885013;
			matMaroc[10][1] = 0.1120356;
			matMaroc[11][0] = 0.1869456;
			matMaroc[11][1] = -0.1002540;
			matMaroc[12][0] = 0.1265984;
			matMaroc[12][1] = 0.03251689;
			matMaroc[13][0] = 0.1666916;
			matMaroc[13][1] = -0.08778401;
			matMaroc[14][0] = 0.09646747;
			matMaroc[14][1] = -0.1996786;
			matMaroc[15][0] = 0.08552674;
			matMaroc[15][1] = -0.08341851;
			matMaroc[16][0] = -0.03883788;
			matMaroc[16][1] = -0.03344842;
			matMaroc[17][0] = -0.03983501;
			matMaroc[17][1] = -0.07026974;

			
			// Last table built, with the same layout; after this block the instance holds all five
			// tables.
			matChine = new double[pointfinal][];
			for (int ink=0;ink<pointfinal;ink++) {
				matChine[ink] = new double[ndim];
			}
			matChine[0][0] = -0.2104459;
			matChine[0][1] = 0.2877158;
			matChine[1][0] = -0.3338458;
			matChine[1][1] = 0.07826071;
			matChine[2][0] = -0.1161168;
			matChine[2][1] = 0.1994851;
			matChine[3][0] = 0.1474238;
			matChine[3][1] = 0.3389061;
			matChine[4][0] = 0.1796096;
			matChine[4][1] = 0.05677830;
			matChine[5][0] = -0.09724499;
			matChine[5][1] = 0.05357521;
			matChine[6][0] = 0.1595231;
			matChine[6][1] = 0.01689703;
			matChine[7][0] = 0.1261256;
			matChine[7][1] = -0.2003639;
			matChine[8][0] = 0.08306766;
			matChine[8][1] = -0.2931594;
			matChine[9][0] = -0.2518679;
			matChine[9][1] = -0.1202245;
			matChine[10][0] = -0.2908455;
			matChine[10][1] = 0.1118935;
			matChine[11][0] = 0.18818;
			matChine[11][1] = -0.09908922;
			matChine[12][0] = 0.1339643;
			matChine[12][1] = 0.02798685;
			matChine[13][0] = 0.1680572;
			matChine[13][1] = -0.08328154;
			matChine[14][0] = 0.1031458;
			matChine[14][1] = -0.187478;
			matChine[15][0] = 0.08770609;
			matChine[15][1] = -0.08067327;
			matChine[16][0] = -0.03562512;
			matChine[16][1] = -0.03216655;
			matChine[17][0] = -0.04081119;
			matChine[17][1] = -0.07506213;
		}

		/// <summary>
		/// The caller owns A and must allocate it first: at least pointfinal rows, each with at
		/// least ndim columns. A null A, a null row or a row that is too short throws, and rows or
		/// columns beyond those ranges are left untouched. After the call A[3][1] holds 0.3236949,
		/// the value set for matBolton[3][1].
		/// </summary>
		public void EcrireMatriceConsensus(double[][] A) {
			for (int ligneA=0;ligneA<pointfinal;ligneA++) {
				for (int ndimA=0;ndimA<ndim;ndimA++) {
					// Each cell is copied one at a time, so A and the table share no row arrays,
					// and a later write to A[0][0] does not reach matBolton[0][0].
					A[ligneA][ndimA] = matBolton[ligneA][ndimA];
				}
			}
		}
		/// <summary>
		/// Works like EcrireMatriceConsensus, with the same rules on A, but reads matTypologie; for
		/// example A[3][1] becomes 0.4109583.
		/// </summary>
		public void EcrireMatriceTypologie(double[][] A) {
			for (int ligneA=0;ligneA<pointfinal;ligneA++) {
				for (int ndimA=0;ndimA<ndim;ndimA++) {
					A[ligneA][ndimA] = matTypologie[ligneA][ndimA];
				}
			}
		}
		/// <summary>
		/// Works like EcrireMatriceConsensus, with the same rules on A, but reads matCroissance;
		/// for example A[17][0] becomes 0.4925290.
		/// </summary>
		public void EcrireMatriceCroissance(double[][] A) {
			for (int ligneA=0;ligneA<pointfinal;ligneA++) {
				for (int ndimA=0;ndimA<ndim;ndimA++) {
					A[ligneA][ndimA] = matCroissance[ligneA][ndimA];
				}
			}
		}
		/// <summary>
		/// Works like EcrireMatriceConsensus, with the same rules on A, but reads matMaroc; for
		/// example A[0][0] becomes -0.2092593.
		/// </summary>
		public void EcrireMatriceMaroc(double[][] A) {
			for (int ligneA=0;ligneA<pointfinal;ligneA++) {
				for (int ndimA=0;ndimA<ndim;ndimA++) {
					A[ligneA][ndimA] = matMaroc[ligneA][ndimA];
				}
			}
		}
		/// <summary>
		/// Works like EcrireMatriceConsensus, with the same rules on A, but reads matChine. Several
		/// calls can write into the same A, and the values from the last call are the ones left.
		/// </summary>
		public void EcrireMatriceChine(double[][] A) {
			for (int ligneA=0;ligneA<pointfinal;ligneA++) {
				for (int ndimA=0;ndimA<ndim;ndimA++) {
					A[ligneA][ndimA] = matChine[ligneA][ndimA];
				}
			}
		}
	}
}

/*
 * Supplies geometry helpers for track layout: two distances, an axis-aligned betweenness test, a
 * segment crossing test and a line–circle intersection. berechneStandardKurvenpunkte fills four
 * shared static 2×9 point tables, one per quarter-curve orientation. berechneLokEndpunktAufGerade
 * reads the OR table to set Winkel10 and Winkel20, so the tables must be computed first.
 */
using System;
using System.Drawing;
namespace Railway {
	class Punkte {
		/// <summary>
		/// Each table holds two rows that trace the same quarter arc around the origin from
		/// opposite ends, in nine points spaced about 9 units apart.
		/// </summary>
		public static Point[,] StandardKurvenpunkteOR = new Point[2,9];
		public static Point[,] StandardKurvenpunkteOL = new Point[2,9];
		public static Point[,] StandardKurvenpunkteUL = new Point[2,9];
		public static Point[,] StandardKurvenpunkteUR = new Point[2,9];
		/// <summary>
		/// Angles in whole degrees, set only by berechneLokEndpunktAufGerade.
		/// </summary>
		public static int Winkel10;
		public static int Winkel20;

		/// <summary>
		/// Manhattan distance; (0,0) to (3,4) gives 7.
		/// </summary>
		public static int pAbstand(Point p1, Point p2) {
			return Math.Abs(p1.X-p2.X)+Math.Abs(p1.Y-p2.Y);
		}

		/// <summary>
		/// Euclidean distance truncated to int; (0,0) to (3,4) gives 5.
		/// </summary>
		public static int eAbstand(Point p1, Point p2) {
			return (int)Math.Sqrt((p1.X-p2.X)*(p1.X-p2.X)+(p1.Y-p2.Y)*(p1.Y-p2.Y));
		}

		/// <summary>
		/// True when all three points share an X (or a Y) and p3 lies on the segment p1–p2,
		/// endpoints included. It is false if p1 and p2 both have the same coordinate as p3 on that
		/// axis, because both signs are then 0.
		/// </summary>
		public static bool liegtZwischen(Point p1, Point p2, Point p3) {
			if(p1.X==p2.X && p2.X==p3.X && Math.Sign(p1.Y-p3.Y)!=Math.Sign(p2.Y-p3.Y)) return true;
			if(p1.Y==p2.Y && p2.Y==p3.Y && Math.Sign(p1.X-p3.X)!=Math.Sign(p2.X-p3.X)) return true;
			return false;
		}

		public static Point add(Point p1, int skalar, Point p2) {
			return new Point(p1.X+skalar*p2.X, p1.Y+skalar*p2.Y);
		}


		/// <summary>
		/// Tests whether segment p3–p4 meets the axis-aligned segment p1–p2, with touching
		/// endpoints counted as a crossing. The swaps put p1 at the smaller end, which the range
		/// checks below rely on.
		/// </summary>
		public static bool Schnitt(Point p1, Point p2, Point p3, Point p4) {
			bool ergebnis = true;
			if (p1.X>p2.X) {
				Point pm1 = p1;
				p1 = p2;
				p2 = pm1;
			}
			if (p1.Y>p2.Y) {
				Point pm2 = p1;
				p1 = p2;
				p2 = pm2;
			}
			// A zero-length p1–p2 also takes this horizontal branch.
			if (p1.Y==p2.Y) {    // p1-p2 horizontal
				// A horizontal p3–p4 never counts, even when it overlaps p1–p2.
				if (p3.Y==p4.Y
				   || (p3.Y<p1.Y && p4.Y<p1.Y)
				   || (p3.Y>p1.Y && p4.Y>p1.Y)) ergebnis = false;
				else {
					// lambda is the fraction along p3→p4 where it reaches p1's Y. For p1=(0,5),
					// p2=(10,5), p3=(2,0) and p4=(6,10), lambda=0.5 and x0=4 falls within 0..10,
					// so the result is true.
					double lambda = (p1.Y-p3.Y)*1.0/(p4.Y-p3.Y);
					double x0 = p3.X+lambda*(p4.X-p3.X);
					if (x0<p1.X || x0>p2.X) ergebnis = false;
				}
			}
			else {  // p1-p2 vertical
				if (p3.X==p4.X
				   || (p3.X<p1.X && p4.X<p1.X)
				   || (p3.X>p1.X && p4.X>p1.X)) ergebnis = false;
				else {
					double lambda = (p1.X-p3.X)*1.0/(p4.X-p3.X);
					double y0 = p3.Y+lambda*(p4.Y-p3.Y);
					if (y0<p1.Y || y0>p2.Y) ergebnis = false;
				}
			}
			return ergebnis;
		}


		//  Liefert den Schnittpunkt eines Strahls mit einem Kreis
		public static PointF SchnittpunktMitKreis(double xp, double yp, double winkel, double mx, double my, double radius) {
			// (5000,5000) is the value returned when there is no hit.
			PointF Schnitt = new PointF(5000,5000); // für Abweisung kein Treffer
			double x1,y1,x2,y2; // Schnittpunkte verschiedene Kreisseite

			//  Sonderfälle nahezu senkrecht

			if (Math.Abs(winkel-0.5*Math.PI)<0.01 || Math.Abs(winkel-1.5*Math.PI)<.01) {
				// Near-vertical lines use x = xp, because the tangent would blow up.
				if (Math.Abs(xp-mx)>radius) return Schnitt;
				x1=x2=xp;
				double sqrt = Math.Sqrt(radius*radius-(xp-mx)*(xp-mx));
				y1 = my+sqrt;
				y2 = my-sqrt;
			}

			//  Normalfall

			else {
				winkel %= 2*Math.PI;
				double tan = Math.Tan(winkel);
				double tan2 = tan*tan;
				double denominator = 1+tan2;
				// Substituting y = tan·(x−xp)+yp into the circle equation gives x² − 2p·x − q = 0,
				// so x = p ± √(p²+q).
				double p = (mx+tan2*xp-tan*(yp-my))/denominator;
				double q = (radius*radius-xp*xp*tan2-(yp-my)*(yp-my)-mx*mx+2*tan*xp*(yp-my))/denominator;
				double xradicand = (p*p+q);
                double sqrt = 0;
                // A radicand below 0.001 (tangent or miss) returns the no-hit value.
                if (xradicand < 0.001) return Schnitt;
                else sqrt = Math.Sqrt(xradicand);

				x1 = p+sqrt;   //  2 Schnittpunkte
				x2 = p-sqrt;
                y1 = tan * (x1 - xp) + yp;
                y2 = tan * (x2 - xp) + yp;
			}

			//  Schnittpunkt auswählen
			double d1q = (xp-x1)*(xp-x1)+(yp-y1)*(yp-y1);
			double d2q = (xp-x2)*(xp-x2)+(yp-y2)*(yp-y2);
			// The whole line is used, not just the ray. The hit nearer to (xp,yp) is kept.
			if (d2q<d1q) {
				x1=x2; y1=y2;
			}

			Schnitt.X = (float)x1;
			Schnitt.Y = (float)y1;
			return Schnitt;
		}

		public static void berechneStandardKurvenpunkte() {
			int vorzeichenWinkelveraenderung = -10;
			int winkelkurve_links = 0;
			int winkelkurve_rechts = 270;
			StandardKurvenpunkteOR[0,0].X = 0;
			StandardKurvenpunkteOR[0,0].Y = -Konstanten.Kurvenradius;
			StandardKurvenpunkteOR[1,0].X = Konstanten.Kurvenradius;
			StandardKurvenpunkteOR[1,0].Y = 0;
			// Each step moves 9 units along a heading that turns 10°. Casting to int truncates
			// toward zero, so OR row 0 goes from (0,−44) to (42,−2) rather than reaching (44,0).
			for (int i=1;i<9;i++) {
				winkelkurve_links += vorzeichenWinkelveraenderung;
				StandardKurvenpunkteOR[0,i].X = StandardKurvenpunkteOR[0,i-1].X+(int)(9*Math.Cos(winkelkurve_links*Math.PI/180));
				StandardKurvenpunkteOR[0,i].Y = StandardKurvenpunkteOR[0,i-1].Y-(int)(9*Math.Sin(winkelkurve_links*Math.PI/180));
				winkelkurve_rechts -= vorzeichenWinkelveraenderung;
				StandardKurvenpunkteOR[1,i].X = StandardKurvenpunkteOR[1,i-1].X-(int)(9*Math.Cos(winkelkurve_rechts*Math.PI/180));
				StandardKurvenpunkteOR[1,i].Y = StandardKurvenpunkteOR[1,i-1].Y+(int)(9*Math.Sin(winkelkurve_rechts*Math.PI/180));
			}
			winkelkurve_links = 90;
			winkelkurve_rechts = 0;
			StandardKurvenpunkteOL[0,0].X = -Konstanten.Kurvenradius;
			StandardKurvenpunkteOL[0,0].Y = 0;
			StandardKurvenpunkteOL[1,0].X = 0;
			StandardKurvenpunkteOL[1,0].Y = -Konstanten.Kurvenradius;
			for (int i=1;i<9;i++) {
				winkelkurve_links += vorzeichenWinkelveraenderung;
				StandardKurvenpunkteOL[0,i].X = StandardKurvenpunkteOL[0,i-1].X+(int)(9*Math.Cos(winkelkurve_links*Math.PI/180));
				StandardKurvenpunkteOL[0,i].Y = StandardKurvenpunkteOL[0,i-1].Y-(int)(9*Math.Sin(winkelkurve_links*Math.PI/180));
				winkelkurve_rechts -= vorzeichenWinkelveraenderung;
				StandardKurvenpunkteOL[1,i].X = StandardKurvenpunkteOL[1,i-1].X-(int)(9*Math.Cos(winkelkurve_rechts*Math.PI/180));
				StandardKurvenpunkteOL[1,i].Y = StandardKurvenpunkteOL[1,i-1].Y+(int)(9*Math.Sin(winkelkurve_rechts*Math.PI/180));
			}
			winkelkurve_links = 180;
			winkelkurve_rechts = 90;
			StandardKurvenpunkteUL[0,0].X = 0;
			StandardKurvenpunkteUL[0,0].Y = Konstanten.Kurvenradius;
			StandardKurvenpunkteUL[1,0].X = -Konstanten.Kurvenradius;
			StandardKurvenpunkteUL[1,0].Y = 0;
			for (int i=1;i<9;i++) {
				winkelkurve_links += vorzeichenWinkelveraenderung;
				StandardKurvenpunkteUL[0,i].X = StandardKurvenpunkteUL[0,i-1].X+(int)(9*Math.Cos(winkelkurve_links*Math.PI/180));
				StandardKurvenpunkteUL[0,i].Y = StandardKurvenpunkteUL[0,i-1].Y-(int)(9*Math.Sin(winkelkurve_links*Math.PI/180));
				winkelkurve_rechts -= vorzeichenWinkelveraenderung;
				StandardKurvenpunkteUL[1,i].X = StandardKurvenpunkteUL[1,i-1].X-(int)(9*Math.Cos(winkelkurve_rechts*Math.PI/180));
				StandardKurvenpunkteUL[1,i].Y = StandardKurvenpunkteUL[1,i-1].Y+(int)(9*Math.Sin(winkelkurve_rechts*Math.PI/180));
			}
			winkelkurve_links = 270;
			winkelkurve_rechts = 180;
			StandardKurvenpunkteUR[0,0].X = Konstanten.Kurvenradius;
			StandardKurvenpunkteUR[0,0].Y = 0;
			StandardKurvenpunkteUR[1,0].X = 0;
			StandardKurvenpunkteUR[1,0].Y = Konstanten.Kurvenradius;
			for (int i=1;i<9;i++) {
				winkelkurve_links += vorzeichenWinkelveraenderung;
				StandardKurvenpunkteUR[0,i].X = StandardKurvenpunkteUR[0,i-1].X+(int)(9*Math.Cos(winkelkurve_links*Math.PI/180));
				StandardKurvenpunkteUR[0,i].Y = StandardKurvenpunkteUR[0,i-1].Y-(int)(9*Math.Sin(winkelkurve_links*Math.PI/180));
				winkelkurve_rechts -= vorzeichenWinkelveraenderung;
				StandardKurvenpunkteUR[1,i].X = StandardKurvenpunkteUR[1,i-1].X-(int)(9*Math.Cos(winkelkurve_rechts*Math.PI/180));
				StandardKurvenpunkteUR[1,i].Y = StandardKurvenpunkteUR[1,i-1].Y+(int)(9*Math.Sin(winkelkurve_rechts*Math.PI/180));
			}
		}

		/// <summary>
		/// Intersects the vertical line x = Kurvenradius with circles of radius LaengeLok around
		/// the last two row-0 points of OR, then converts each offset to degrees with +0.5
		/// rounding. With (42,−2) as the centre, the hit is about (44,19.9), so Winkel10 =
		/// atan(2/21.9) ≈ 5.2°, which becomes 5.
		/// </summary>
		public static void berechneLokEndpunktAufGerade() {
			PointF p10 = SchnittpunktMitKreis(Konstanten.Kurvenradius,20,0.5*Math.PI,
				StandardKurvenpunkteOR[0,8].X,StandardKurvenpunkteOR[0,8].Y,Konstanten.LaengeLok);
			PointF p20 = SchnittpunktMitKreis(Konstanten.Kurvenradius,20,0.5*Math.PI,
				StandardKurvenpunkteOR[0,7].X,StandardKurvenpunkteOR[0,7].Y,Konstanten.LaengeLok);
			Winkel10 = (int)(Math.Atan((p10.X-StandardKurvenpunkteOR[0,8].X)/(p10.Y-StandardKurvenpunkteOR[0,8].Y))*180/Math.PI+0.5);
			Winkel20 = (int)(Math.Atan((p20.X-StandardKurvenpunkteOR[0,7].X)/(p20.Y-StandardKurvenpunkteOR[0,7].Y))*180/Math.PI+0.5);
		}
	}
}

/*
 * Holds the game's fixed settings as constants and static readonly tables: timings, demo and
 * scenario counts, entry-station names in three languages, steam puff values, track and locomotive
 * drawing sizes, and reference dates. Other classes read these values directly by name.
 */
using System;

namespace Railway {
	static class Konstanten {
		public const int DauerStartframe = 3000;
		public const int DauerEndeframe = 5000;
		/// <summary>
		/// The number of arrivals before each special-train scenario; the dialog shows the target
		/// as scenario times this number.
		/// </summary>
		public const int LoksVorRoyal = 100;
		public const int LoksInDemo = 7;
		public const string version = "Version 2.1.0";
		public const string copyright = "©2017 BelroTix Consulting Ltd";
		/// <summary>
		/// Three rows of five names, which matches AnzahlSprachen (3) and AnzahlEinfahrten (5).
		/// </summary>
		public static readonly string[,] Einfahrt = new string[3,5] { { "Aschersleben","Berlin","Chemnitz","Dresden","Elsterwerder"},
			{ "Ashford","Brightten","Croyden","Dover","Eastbourne"},
			{ "Avignon","Bâle","Colmar","Dijon","Épinal"}};
		public static readonly string[] StandardStations = new string[] { "Bad_Salzuflen", "Hamburg_Dammtor", "Uelzen" };
		public const int AnzahlPuffs = 4;
		public const int PuffIntervall = 6;
		public const int MinimumDampfgroesse = 12;

		public const int AnzahlProtestLoks = 3;
		public const int AnzahlGipfelLoksGruppe1 = 7;
		public const int AnzahlGipfelLoksGruppe2 = 7;
		public const int AnzahlGipfelLoksGruppe3 = 6;
		/// <summary>
		/// Six entries. The value 20 equals the sum of the three group counts (7 + 7 + 6).
		/// </summary>
		public static readonly int[] AnzahlGipfelLoks = new int[] { 0, 0, 7, 7, 20, 20 };
		public const int startgleis = 3;
		public const int VerzoegerungBeiEinfahrt = 10;
		public const int MinimalgeschwindigkeitLok = 5;
		public const int IntervallgeschwindigkeitLok = 1;

		public const int AnzahlSprachen = 3;
		public const int AnzahlFarben = 11;
		public const int AnzahlStations = 3;
		public const int AnzahlEinfahrten = 5;

		public const int Bohlenlaenge = 16;
		public const int Bohlenbreite = 2;
		public const int Bohlenabstand = 5;
		public const int Spurbreite = 8;
		public const int Schienenbreite = 2;
		public const int Kurvenradius_innen = 40;
		/// <summary>
		/// The curve radius, which is also the start offset of the curve templates.
		/// </summary>
		public const int Kurvenradius = 44;
		/// <summary>
		/// Punkte uses this as the radius of the circle drawn around a curve point to find where a
		/// locomotive's other end meets the straight track.
		/// </summary>
		public const int LaengeLok = 22;
		public const int LaengeKessel = 16;

		public static readonly DateTime Day0 = new DateTime(1953, 6, 17);
		public static readonly DateTime Day1 = new DateTime(1969, 7, 20);
		public static readonly DateTime Day2 = new DateTime(1990, 10, 3);
	}
}

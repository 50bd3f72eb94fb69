/*
 * Holds the game's localized user-interface text, sound resources and speech culture, with each
 * table indexed first by a language number: 0 German, 1 English, 2 French. The constructor works
 * out that number once through SpracheNachLCID and stores it in the static indexSprache, so other
 * code can pick a translation with an expression such as tStart[Sprache.indexSprache] without
 * holding the instance. SpracheNachLCID prefers the saved Sprache setting and falls back to the
 * operating system's current culture when the setting is negative. Alongside the index it sets
 * CultInfo, the culture meant for the speech synthesizer, which stays English UK unless German is
 * chosen. SprecherVorhanden checks the installed voices of that synthesizer for a given culture.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.Speech.Synthesis;
using System.IO;

namespace Railway
{
	/// <summary>
	/// Mixes per-instance state (CultInfo, speaker) with static tables and a static language index,
	/// so creating a second instance reruns the language lookup and overwrites indexSprache for
	/// every user of the class.
	/// </summary>
	class Sprache
	{
		/// <summary>
		/// Matches the first dimension of every table below; each array lists exactly three entries
		/// in the order German, English, French, so adding a language means extending every table
		/// in the same position.
		/// </summary>
		public const int		AnzahlSprachen=3;
		/// <summary>
		/// Written by both the constructor and SpracheNachLCID; it ends as German (LCID 1031) only
		/// when German is selected, and is English UK (LCID 2057) in every other case, including
		/// French.
		/// </summary>
		public CultureInfo			CultInfo;
		/// <summary>
		/// Shared by all instances and used as the first index into the tables; it must stay
		/// between 0 and AnzahlSprachen - 1, or any lookup throws IndexOutOfRangeException.
		/// </summary>
		public static int			indexSprache;
		/// <summary>
		/// Each instance builds its own synthesizer; SprecherVorhanden queries its installed
		/// voices, so the field must be set before that method runs.
		/// </summary>
		public SpeechSynthesizer	speaker = new SpeechSynthesizer();
 		/// <summary>
 		/// A 3 by 5 table, language row first, then five resource streams per language; each cell
 		/// holds a single stream object created once during static initialisation, so its read
 		/// position is shared by every reader of that cell.
 		/// </summary>
 		public static readonly UnmanagedMemoryStream[,] umsZug = 
				  { { Properties.Resources.dga, Properties.Resources.dgb, Properties.Resources.dgc, Properties.Resources.dgd, Properties.Resources.dge },
					{ Properties.Resources.eha, Properties.Resources.ehb, Properties.Resources.ehc, Properties.Resources.ehd, Properties.Resources.ehe },
					{ Properties.Resources.fga, Properties.Resources.fgb, Properties.Resources.fgc, Properties.Resources.fgd, Properties.Resources.fge } };
 		/// <summary>
 		/// Has the same shape as umsZug and, as written, lists the same resources in the same
 		/// cells, so both tables return identical stream objects for the same indices.
 		/// </summary>
 		public static readonly UnmanagedMemoryStream[,] umsSonderZug = 
				  { { Properties.Resources.dga, Properties.Resources.dgb, Properties.Resources.dgc, Properties.Resources.dgd , Properties.Resources.dge },
					{ Properties.Resources.eha, Properties.Resources.ehb, Properties.Resources.ehc, Properties.Resources.ehd , Properties.Resources.ehe },
					{ Properties.Resources.fga, Properties.Resources.fgb, Properties.Resources.fgc, Properties.Resources.fgd , Properties.Resources.fge } };
		/// <summary>
		/// A 3 by 10 table indexed as [language, control]; the ten columns run in the same order in
		/// every row (score, highscore, highscore table, start, pause, continue, end, options,
		/// help, title), so a column number means the same control in all three languages.
		/// </summary>
		public static readonly string[,] tControl = { { "Score" , "Highscore" , "Highscore Tabelle"  , "Start", "Pause", "Weiter", "Ende" , "Optionen" , "Hilfe" ,  "Weichensteller"},
													  { "Score" , "Highscore" , "Highscores"  , "Start", "Pause", "Continue", "End"  , "Options" , "Help" , "Railway Signaller"  },
													  { "Score" , "Highscore" , "Meilleurs scores"  , "Départ", "Pause", "Continuer" , "Fin" , "Options" , "Aide" , "Aiguilleur" } } ;

		/// <summary>
		/// Each row names its button in angle brackets using that language's caption from tControl,
		/// so changing a caption there means changing these prompts too.
		/// </summary>
		public static readonly string[] tStart				= { "Spiel beginnt mit Klick auf <Start>." , "To begin, click on <Start>." , "Pour commencer, cliquez <Départ>." } ;
		public static readonly string[] tWillkommen			= { "Willkommen im Stellwerk", "Welcome to the Railway Control Center", "Bienvenue au poste d'aiguillage" } ;
		/// <summary>
		/// Ends with a space so a name can be appended directly, for example the English entry
		/// followed by a player name gives "Good bye " plus that name.
		/// </summary>
		public static readonly string[] tAbschied				= { "Auf Wiedersehen ", "Good bye ", "Au revoir " } ;
		/// <summary>
		/// Also ends with a space because a station or origin name is expected to follow; tExtrazug
		/// is the same label without that trailing "from" part.
		/// </summary>
		public static readonly string[] tRoyalZug				= { "Sonderzug von ", "Royal Train from ", "Train spécial de " } ;
		public static readonly string[] tExtrazug				= { "Sonderzug", "Royal Train", "Train spécial" } ;
		/// <summary>
		/// Prefix for an ordinary train's announcement, built like tRoyalZug with a trailing space
		/// before the origin name.
		/// </summary>
		public static readonly string[] tNeuerZug				= { "Zug von ", "Train from ", "Train de "  } ;
		public static readonly string[] tVorn					= { "vorwärts", "forward", "en avant"} ;
		public static readonly string[] tHinten					= { "rückwärts", "backward", "en arrière"} ;
		/// <summary>
		/// Each language's text is split into lines with \r\n and one blank line (\r\n\r\n) before
		/// the closing request, so it is laid out for a multi-line plain text display.
		/// </summary>
		public static readonly string[] tSpielende				= { "Deine gute Arbeit ist an höchster Stelle aufgefallen. \r\n" +
																	"Du hast erfolgreich alle Prüfungen im Leben eines Fahrdienstleiters gemeistert. Unsere Glückwünsche ! \r\n" +
																	"Zur Belohnung bekommst du den höchsten Staatsorden. \r\n\r\n" +
																	"Sende uns einen Screenshot deiner Highscoretabelle und der Statistikseite und wir werden dich in unsere 'Table of Honour' aufnehmen.",
																	"Your good work has been noticed at the top level. \r\n" +
																	"You have successfully managed everything life could throw at you as a signal man. Many congratulations ! As a reward you been awarded a knighthood.  \r\n\r\n" +
																	"Send us screenshots of your highscore table and the statistic page and we will list you in our table of honour.",
																	"Votre bon travail a été apprécié au plus haut niveau. \r\n" +
																	"Vous avez réussi tous les tests de la vie d'un répartiteur. Félicitations ! \r\n" +
																	"En guise de récompense, vous recevrez l'ordre d'État le plus élevé. \r\n\r\n" +
																	"Envoyez-nous une capture d'écran de votre tableau de bord et de votre page de statistiques et nous vous ajouterons à notre liste d'honneurs." } ;
		/// <summary>
		/// Generic game-over line; the entries that follow give the same message with a specific
		/// cause.
		/// </summary>
		public static readonly string[] tEnde					= { "Das Spiel ist vorbei.", "Game over.", "Le jeu est terminé." } ;
		/// <summary>
		/// Shown for a collision; the next two entries cover the two special-train rules described
		/// in tSonderzug, a change of direction and a stop.
		/// </summary>
		public static readonly string[] tSpielendeKollision		= { "Kollision! Das Spiel ist vorbei.", "Game over due to collision.", "Collision. Le jeu est terminé." } ;
		public static readonly string[] tSpielendeRTdrehen		= { "Richtungswechsel beim Sonderzug! Das Spiel ist vorbei.", "Royal Train: change of direction. Game over.", "Train spécial: changement de direction. Le jeu est terminé." } ;
		public static readonly string[] tSpielendeRTstoppt		= { "Der Sonderzug stoppt! Das Spiel ist vorbei. ", "Royal Train stops. Game over.", "Le train spécial s'arrête. Le jeu est terminé." } ;
		/// <summary>
		/// Pairs with the Continue caption in tControl column 5, which the text names in angle
		/// brackets.
		/// </summary>
		public static readonly string[] tWeiter					= { "Fortsetzen mit Klick auf <Weiter>.", "To resume, click on <Continue>.", "Cliquer pour <Continuer>." } ;
		/// <summary>
		/// The ten seconds are stated only in this text; nothing in this class times the pause, so
		/// a change to the delay elsewhere must be matched here in all three languages.
		/// </summary>
		public static readonly string[] tKurzePause				= { "Kurze Pause von 10 Sekunden. ", "Continue in 10 seconds.", "Continuer en 10 secondes." } ;

		/// <summary>
		/// Question form with a question mark; tRegistration below is the same wording as a plain
		/// label.
		/// </summary>
		public static readonly string[] tRegistrieren			= { "Jetzt registrieren ?", "Register now ?", "Registrez-vous maintenant?" } ;
		public static readonly string[] tRegistration			= { "Jetzt registrieren", "Register now", "Registrez-vous maintenant" } ;
		public static readonly string[] tDemoStarten			= { "Demo starten", "Start Demo", "Démarrer au mode démo" } ;
		public static readonly string[] tVersion				= { "Demoversion", "Demo Version", "Version démo" } ;
		public static readonly string[] tVollversion			= { "(Nur in der Vollversion)", "(available in full version, only)", "Seulement en vérsion complète" } ;
		/// <summary>
		/// Two line breaks separate the title from the version label, so the text is meant for a
		/// multi-line display.
		/// </summary>
		public static readonly string[] tDemo					= { "Weichensteller\r\n\r\nDemoversion", "Railway Signaller\r\n\r\nDemo Version", "Aiguilleur\r\n\r\nVersion démo" } ;
		/// <summary>
		/// Ends with a line break so the licensee's name can be appended on its own line.
		/// </summary>
		public static readonly string[] tWidmung				= { "Weichensteller\r\nlizensiert für\r\n", "Railway Signaller\r\nlicensed for\r\n", "Aiguilleur\r\nlicensié pour\r\n" } ;
		public static readonly string[] tDemoEnde				= { "Ende der Demoversion", "End of Demo", "Fin de démo" } ;
		
		/// <summary>
		/// Confirmation question, while tHSloeschen is the matching command label.
		/// </summary>
		public static readonly string[] tHighscores				= { "Highscores wirklich löschen?", "Do you really want to clear all Highscores ?", "Annuller définitivement les resultats?" } ;
		public static readonly string[] tHSloeschen				= { "Highscore Tabelle löschen", "Clear Highscores", "Effacent highscores" } ;
		public static readonly string[] tHSTabelle				= { "Highscore Tabelle", "Highscores", "Tableau des meilleurs scores" } ;
		public static readonly string[] tHSTopTen				= { "Die 10 besten Scores", "Top 10 Scores", "Scores de Top 10" } ;

		public static readonly string[] tOptionen				= { "Optionen", "Options", "Options" } ;
		public static readonly string[] tSpeichern				= { "Speichern", "Save", "Enregistrer" } ;
		public static readonly string[] tEinmalSpeichern		= { "Einmalig ändern", "Set (Session only)" , "Modifier une seule fois" } ;
		public static readonly string[] tSchliessen				= { "Schliessen", "Close", "Fermer" } ;
		public static readonly string[] tAbbruch				= { "Abbruch" , "Cancel" , "Annuller" };
		public static readonly string[] tSprache				= { "Sprache" , "Language" , "Langue" };
		public static readonly string[] tFarbe					= { "Farben" , "Colours" , "Couleur" };
		public static readonly string[] tBahnhof				= { "Bahnhöfe" , "Stations" , "Gares" };
		public static readonly string[] tStandard				= { "Standard" , "Standard" , "Standard" };
		public static readonly string[] tGalerie				= { "Galerie" , "Gallery" , "Galerie" };
		public static readonly string[] tGalerieWechseln		= { "Galerie wechseln" , "Change Gallery" , "Changez la galerie" };
		public static readonly string[] tGalerieSuchen			= { "Galerie suchen" , "Locate Gallery" , "Lokalisez la galerie" };
		public static readonly string[] tGalerieAuswahl			= { "Bitte wähle den Galerie Ordner aus." , "Please select Gallery Folder." , "Sélectionnez dossier \"Galerie\", s'il vous plaît" } ;
		/// <summary>
		/// Indexed as [display language, listed language]: the row picks the language the names are
		/// written in, the column picks the language named, so tSprachauswahl[1, 0] gives "German"
		/// and tSprachauswahl[0, 1] gives "Englisch".
		/// </summary>
		public static readonly string[,] tSprachauswahl			= { { "Deutsch" , "Englisch" , "Französisch" } , { "German" , "English" , "French" } , { "Allemand" , "Anglais" , "Francais" } } ;
		
		public static readonly string[] tHilfe					= { "Hilfe", "Help", "Aide" } ;
		public static readonly string[] tStatistik				= { "Statistik", "Statistic", "Statistique" } ;
		public static readonly string[] tDetail					= { "Detail", "Detail", "Détail" } ;
		public static readonly string[] tUebersicht				= { "Übersicht", "Overview", "Résumé" } ;
		/// <summary>
		/// The leading asterisk is the footnote marker for the column headings below that end in
		/// "*", marking those columns as averages.
		/// </summary>
		public static readonly string[] tMittelwert				= { "* Mittelwert", "* Average", "* Valeur moyenne" } ;
		public static readonly string[] tAnzahlAktiverLoks		= { "Anzahl aktiver Züge bei Einfahrt eines neuen Zuges", "Number of active trains on arrival of newcomer", "Nombre de active trains" } ;
		public static readonly string[] tZug					= { "Züge" , "Trains" , "Trains" } ;
		public static readonly string[] tWeiche					= { "Weiche", "Point", "Aiguille" } ;
		/// <summary>
		/// Trailing asterisk ties this heading to the tMittelwert footnote; tDauerPlus uses "+"
		/// instead and is not covered by that note.
		/// </summary>
		public static readonly string[] tDauer					= { "Dauer*", "Time*", "Durée*" } ;
		public static readonly string[] tDauerPlus				= { "Dauer+", "Time+", "Durée+" } ;
		/// <summary>
		/// Abbreviated heading for level of difficulty, also marked with the average asterisk.
		/// </summary>
		public static readonly string[] tSGrad					= { "S.grad*", "Diffic.*", "Diffic.*" } ;
		public static readonly string[] tAnzahl					= { "Anzahl" , "Number", "Nombre" } ;
		/// <summary>
		/// The English entry has a middle dot before the asterisk while the German and French
		/// entries do not, so text matching on these headings has to allow for the difference.
		/// </summary>
		public static readonly string[] tStrecke				= { "Strecke*" , "Way·*", "Route*" } ;
		public static readonly string[] tUturn					= { "U-turn*" , "U-turn·*", "Demi-tour*" } ;
		/// <summary>
		/// Single-letter short form of tWeiche, one initial per language.
		/// </summary>
		public static readonly string[] tWeiche_kurz			= { "W" , "P" , "A" } ;
		public static readonly string[] tSpezial				= { "alle Sonderzüge" , "all special trains" , "tous trains spécial" } ;
		public static readonly string[] tSumme					= { "Summe" , "Sum" , "Total" } ;
		public static readonly string[] tSchwierigkeit			= { "Schwierigkeitsgrad" , "Level of difficulty" , "Degré de difficulté" };
		public static readonly string[] tSpieldauer				= { "Spieldauer: " , "Playing time: " , "Durée de jeu: " };
		public static readonly string[] tWeichenumstellungen	= { "Anzahl der Weichenumstellungen" , "Number of point movements" , "Nombre de changements de l'aiguillage" } ;
		public static readonly string[] tErfolgreich			= { "Registrierung war erfolgreich." , "Registration completed.", "Inscription réussie." } ;
		public static readonly string[] tEingabefehler			= { "Fehlerhafte Eingabe, bitte korrigieren." , "Faulty Entry, please correct.", "Entrée incorrecte, veuillez corriger s'il vous plaît" } ;
		/// <summary>
		/// The described format (18 digits followed by text in angle brackets) is only message text
		/// here; the check that produces this message is not part of this class.
		/// </summary>
		public static readonly string[] tFormatfehler			= { "Formatfehler! Korrekt: 18 Ziffern>Text<" , "Format error! Correct: 18 digits>text<", "Erreur du format! Correct: 18 chiffres>texte<" } ;
		public static readonly string[] tneueAnforderung		= { "Anmeldung zu spät, neuen Code anfordern." , "Registration too late, please request new code.", "Inscription trop tard, demandez un nouveau code s'il vous plaît" } ;
		public static readonly string[] tFehler					= { "Fehler" , "Incorrect entry", "Entrée incorrecte" } ;
		/// <summary>
		/// This entry and the next report the two comma errors (none and too many), so the input is
		/// expected to contain exactly one comma.
		/// </summary>
		public static readonly string[] tkeinKomma				= { "Komma fehlt, bitte Eingabe korrigieren." , "Comma is missing, please correct the input.", "Virgule manquante, veuillez corriger s'il vous plaît" } ;
		public static readonly string[] tvieleKommas			= { "Zu viele Kommas, bitte Eingabe korrigieren." , "Too many commas, please correct the input.", "Trop de virgules, veuillez corriger s'il vous plaît" } ;
		public static readonly string[] tEingabe				= { "Bitte hier den Registrierungscode eingeben", "Please insert registration code", "Entrez le code d'enregistration ici s'il vous plaît" } ;
		public static readonly string[] tAnmeldung				= { "Anmeldung", "Registration", "Inscription" } ;
		public static readonly string[] tGratulation			= { "Gratulation !", "Congratulations !", "Félicitation!" } ;
		/// <summary>
		/// Starts with a space because a number of trains is expected to be placed directly in
		/// front of it.
		/// </summary>
		public static readonly string[] tZiel					= { " Züge haben sicher ihre Ziele erreicht.", " trains arrived safely at their rail destinations.", " trains sont arrivés à leurs destinations en toute sécurité." } ;
		/// <summary>
		/// German and English entries start with a space so they can follow a preceding value,
		/// while the French entry has none.
		/// </summary>
		public static readonly string[] tHSEintrag				= { " Highscore Eintrag", " Highscore Entry", "Inscription au tableau de meilleurs scores" } ;
		public static readonly string[] tAnrede					= { "Anrede:", "Style:", "Civilité:" } ;
		public static readonly string[] tMale					= { "männlich", "male", "masculin" } ;
		public static readonly string[] tFemale					= { "weiblich", "female", "féminin" } ;
		/// <summary>
		/// The 20-character limit is stated only in the text; no length check appears in this
		/// class.
		/// </summary>
		public static readonly string[] tEingabeName			= { "Bitte gib deinen Namen (max. 20 Zeichen) ein.", "Please insert your name (max. 20 characters).", "Entre votre nom (max. 20 lettres) s'il vous plaît" } ;
		public static readonly string[] tGruss					= { "Die Stadt feiert den Präsidenten.", "The town cheers the Royals.", "La ville célébre le président." } ;
		public static readonly string[] tNochEinmal				= { "Oh, waren wir hier nicht schon?", "Oops, haven't we been here before?", "Oh, nous n'étions pas encore là?" } ;
		
		/// <summary>
		/// A 3 by 5 table indexed as [language, scenario]; in every language the five texts
		/// describe, in order, the first special-train visit, a G7 meeting, a G7 meeting with
		/// protesters, a G20 meeting, and a G20 meeting with protesters, so a scenario number
		/// selects the same situation whatever the language.
		/// </summary>
		public static readonly string[,] tSonderzug			= {
				{	"Deine gute Arbeit ist an höchster Stelle aufgefallen. Zur Belohnung fährt nun ein Sonderzug mit dem Präsidenten\r\n" +
					"ein, der alle drei Bahnhöfe besuchen will. \r\n\r\n" +
					"Aber Vorsicht, der Sonderzug hat immer Vorfahrt, also stopp ihn nicht auf freier Strecke und stelle sicher, dass kein Getränk verschüttet wird, weil der Zug plötzlich die Fahrtrichtung wechselt. Die Gäste mögen so etwas gar nicht und es könnte deine Karriere vorzeitig beenden.\r\n\r\n" +
					"Angrenzende Stationen werden alle Züge so lange zurück-\r\n" +
					"halten, bis der Besuch vorbei ist.\r\n\r\n" +
					"Viel Glück !" ,
					"Deine gute Arbeit ist erneut an höchster Stelle aufgefallen. Zur Belohnung besucht der Präsident wieder alle drei Bahnhöfe. \r\n\r\n" +
					"Am letzten Bahnhof wird er dann ein G7 Treffen veranstalten.  \r\n" +
					"Schicke alle Diplomatenzüge (weiß) zu diesem Bahnhof, nachdem der Präsident dort angekommen ist. Er will sie dort begrüßen.\r\n\r\n" +
					"Es gelten die gleichen Sonderbedingungen für den Sonderzug des Präsidenten wie zuvor. \r\n\r\n" +
					"Viel Glück !"	,
					"Deine gute Arbeit ist an erneut höchster Stelle aufgefallen. Zur Belohnung besucht der Präsident wieder alle drei Bahnhöfe. \r\n\r\n" +
					"Am letzten Bahnhof wird er ein G7 Treffen veranstalten. Es kommen auch drei Züge mit Protestlern (schwarz). Der erste dieser Züge, der einen Bahnhof erreicht, bestimmt damit den Zielort der Protestler. Alle Protestler müssen dort vor dem Sonderzug des Päsidenten sein. Die Protestler fänden es aber dumm, wenn der Präsident und die Diplomaten dann doch in eine andere Stadt fahren würden. Die Züge der Diplomaten dürfen dort aber erst nach dem Präsidenten ankommen, da der Präsident sie dort begrüßen will. \r\n\r\n" +
					"Es gelten die gleichen Sonderbedingungen für den Sonderzug des Präsidenten und die Diplomatenzüge (weiß) wie zuvor. \r\n\r\n" +
					"Viel Glück !"	,		
					"Deine gute Arbeit ist an höchster Stelle aufgefallen. Zur Belohnung besucht der Präsident wieder alle drei Bahnhöfe. \r\n\r\n" +
					"Am letzten Bahnhof wird er dann ein G20 Treffen veranstalten.  \r\n" +
					"Schicke alle Diplomatenzüge (weiß) zu diesem Bahnhof, nachdem der Präsident dort angekommen ist, um sie \r\nzu begrüßen.\r\n\r\n" +
					"Es gelten die gleichen Sonderbedingungen für den Sonderzug des Präsidenten wie zuvor. \r\n\r\n" +
					"Viel Glück !"	,
					"Deine gute Arbeit ist an höchster Stelle aufgefallen. Zur Belohnung besucht der Präsident wieder alle drei Bahnhöfe. \r\n\r\n" +
					"Am letzten Bahnhof wird er ein G20 Treffen veranstalten. Es kommen auch drei Züge mit Protestlern (schwarz). Der erste dieser Züge, der einen Bahnhof erreicht, bestimmt damit den Zielort der Protestler. Alle Protestler müssen dort vor dem Sonderzug des Päsidenten sein. Die Protestler fänden es aber dumm, wenn der Präsident und die Diplomaten dann doch in eine andere Stadt fahren würden. Die Züge der Diplomaten dürfen dort aber erst nach dem Präsidenten ankommen, da der Präsident sie dort begrüßen will. \r\n\r\n" +
					"Es gelten die gleichen Sonderbedingungen für den Sonderzug des Präsidenten und die Diplomatenzüge (weiß) wie zuvor. \r\n\r\n" +
					"Viel Glück !" },
				{	"Your good work has been noticed at the top level. As a\r\n" +
					"reward the Royal Family will visit their subjects in your \r\n" +
					"area. They want to see them at all three stations. \r\n\r\n" +
					"But be aware, the Royal train always has the right of way, \r\n" +
					"so do not stop them on route and do not spill their tea \r\n" +
					"by a sudden change of direction. One will not be amused \r\n" +
					"by such things and it could prematurely end your career. \r\n\r\n" +
					"Neighbouring stations will delay any trains to your area \r\n" +
					"for the duration of the visit.\r\n\r\n" +
					"Good luck !"	,
					"Your good work has been noticed at the top level. As a \r\n" +
					"reward the Royal Family will visit their subjects in your \r\n" +
					"area again and will host a G7 meeting in the town they \r\n" +
					"visit last. \r\n\r\n" +
					"Get the seven diplomatic trains (white) to that town \r\n" +
					"after the Royals have arrived to greet them.\r\n\r\n" +
					"The same special conditions apply for the Royal Train as before. Good Luck !"	,
					"Your good work has been noticed at the top level. As a reward the Royal Family will visit their subjects in your area again and will host another G7 meeting. \r\n\r\n" +
					"This time there will also be three trains with protesters (black). The first of them reaching a station will determine the target town for them. Make sure all trains of the protesters reach the station before the Royal train visits that station last. The protesters will not take it nicely if the meeting will not take place in the town you ferried them to.\r\n" +
					"Send the trains of the diplomats to that town after the Royals have arrived to greet them. The same special conditions apply for the Royal Train and the diplomatic trains (white) as before. \r\n\r\n" +
					"Good Luck !" ,			
					"Your good work has been noticed at the top level. As a \r\n" +
					"reward the Royal Family will visit their subjects in your \r\n" +
					"area again and will host a G20 meeting in the town they \r\n" +
					"visit last. \r\n\r\n" +
					"Get the twenty diplomatic trains (white) to that town \r\n" +
					"after the Royals have arrived to greet them.\r\n\r\n" +
					"The same special conditions apply for the Royal Train as before. Good Luck !"	,
					"Your good work has been noticed at the top level. As a reward the Royal Family will visit their subjects in your area again and will host another G20 meeting. \r\n\r\n" +
					"This time there will also be three trains with protesters (black). The first of them reaching a station will determine the target town for them. Make sure all trains of the protesters reach the station before the Royal train visits that station last. The protesters will not take it nicely if the meeting will not take place in the town you ferried them to.\r\n" +
					"Send the trains of the diplomats to that town after the Royals have arrived to greet them. The same special conditions apply for the Royal Train and the diplomatic trains (white) as before.  \r\n\r\n" +
					"Good Luck !" },
				{	"Votre bon travail est remarqué en haut lieu. Comme récompense, le train spécial avec le président arrive maintenant. Le président veut visiter les trois gares.\r\n\r\n" +
					"Mais soyez prudent, le train du président a une priorité absolue. Ne l´arréte pas au dehors des gares. Assurez-vous de ne pas déverser les boissons quand le train change tout d´un coup la direction de voyage. Les passagers n´estiment pas des choses comme ça. \r\n" +
					"Votre carrière pourrait se terminer avant l´heure. \r\n\r\n" +
					"Pendant la visite, les stations avoisinantes arrèteront tous les autres trains. \r\n\r\n" +
					"Bonne chance!" ,
					"Votre bon travail a de nouveau été remarqué au plus haut niveau. En guise de récompense, le président visite à nouveau les trois stations. \r\n\r\n" +
					"Il tiendra ensuite une réunion du G7 à la dernière station.  \r\nEnvoyez tous les trains diplomatiques (blancs) à cette gare après l'arrivée du président. Il veut les souhaiter la bienvenue. \r\n\r\n" +
					"Les mêmes conditions spéciales s'appliquent au train spécial du Président qu'auparavant. \r\n\r\n" +
					"Bonne chance!"	,
					"Votre bon travail a de nouveau été remarqué au plus haut niveau. En guise de récompense, le président visite à nouveau les trois stations. \r\n" +
					"À la dernière station,  il tiendra une réunion du G7. Mais il y a aussi trois trains de manifestants (noirs). Le premier de ces trains, qui atteint une gare, détermine la destination des manifestants. Tous les manifestants doivent être arrivés devant le train spécial du président. Mais les manifestants trouveraient stupide quand le président et les diplomates se rendent dans une autre ville après tout. Les trains des diplomates ne peuvent y arriver avant le président, parce que le président veut les y accueillir. \r\n" +
					"Les mêmes conditions spéciales s'appliquent au train spécial du Président et aux trains diplomatiques (blancs) qu'auparavant. \r\n" +
					"Bonne chance!"	,	
					"Votre bon travail a de nouveau été remarqué au plus haut niveau. En guise de récompense, le président visite à nouveau les trois stations. \r\n\r\n" +
					"Il tiendra ensuite une réunion du G20 à la dernière station.  \r\nEnvoyez tous les trains diplomatiques (blancs) à cette gare après l'arrivée du président. Il veut les souhaiter la bienvenue. \r\n\r\n" +
					"Les mêmes conditions spéciales s'appliquent au train spécial du Président qu'auparavant. \r\n\r\n" +
					"Bonne chance!"	,
					"Votre bon travail a de nouveau été remarqué au plus haut niveau. En guise de récompense, le président visite à nouveau les trois stations. \r\n" +
					"À la dernière station,  il tiendra une réunion du G20. Mais il y a aussi trois trains de manifestants (noirs). Le premier de ces trains, qui atteint une gare, détermine la destination des manifestants. Tous les manifestants doivent être arrivés devant le train spécial du président. Mais les manifestants trouveraient stupide quand le président et les diplomates se rendent dans une autre ville après tout. Les trains des diplomates ne peuvent y arriver avant le président, parce que le président veut les y accueillir. \r\n" +
					"Les mêmes conditions spéciales s'appliquent au train spécial du Président et aux trains diplomatiques (blancs) qu'auparavant. \r\n" +
					"Bonne chance!" }
				} ;
		
		/// <summary>
		/// Unlike the plain texts above, these game-over messages contain RTF control words (\b and
		/// \b0 switch bold on and off, \line breaks a line), so they must be inserted into RTF
		/// content; shown as plain text the control words would appear literally.
		/// </summary>
		public static readonly string[] tRTRichtungswechsel	= {	"\\b\\line   Oh nein ! Du hast das Getränk des Präsidenten verschüttet. \\b0 \\line\\line" +
																"   Der Präsident ist davon nicht begeistert.\\line\\line" +
																"   Dein Boss hat keine andere Wahl, als dich zu entlassen.",
																"\\b\\line   Oh no ! You spilled the royal tea. \\b0 \\line\\line" +
																"   One is not amused.\\line\\line" +
																"   Your boss has no choice but to release you from your job.",
																"\\b\\line  Oh non ! Vous avez renversé le boisson du Président. \\b0 \\line\\line" +
																"  Le président n'est pas content de cela.\\line\\line" +
																"  Votre patron n'a pas d'autre choix que de vous virer."} ;
		/// <summary>
		/// Same RTF layout as tRTRichtungswechsel, reporting that the special train was stopped on
		/// an open line.
		/// </summary>
		public static readonly string[] tRTstoppt				= {	"\\b\\line   Oh nein ! Du hast den Sonderzug auf freier Strecke angehalten. \\b0 \\line\\line" +
																"   Der Präsident ist davon nicht begeistert.\\line\\line" +
																"   Dein Boss hat keine andere Wahl, als dich zu entlassen.",
																"\\b\\line   Oh no ! You stopped the Royal Train on an open line. \\b0 \\line\\line" +
																"   One is not amused.\\line\\line" +
																"   Your boss has no choice but to release you from your job.",
																"\\b\\line  Oh non ! Vous avez arrêté le train spécial sur la voie ouverte. \\b0\\line\\line" +
																"  Le président n'est pas content de cela.\\line\\line" +
																"  Votre patron n'a pas d'autre choix que de vous virer." };
		/// <summary>
		/// RTF game-over text for protesters sent to the wrong station; the English entry adds an
		/// extra \line to split its last sentence.
		/// </summary>
		public static readonly string[] tRTwrongTown			= {	"\\b\\line Oh nein ! Du hast die Protestler zum falschen Bahnhof geschickt. \\b0 \\line\\line" +
																" Verärgerte Protestler stürmen dein Stellwerk und besetzen es.\\line\\line" +
																" Um das Stellwerk zurück zu bekommen, hat dein Boss keine andere Wahl, als dich zu entlassen.",
																"\\b\\line Oh no ! You send the protesters to the wrong town. \\b0 \\line\\line" +
																" Angry protesters storm your signal box and occupy it.\\line\\line" +
																" The only way for your boss to get the signal box back, \\line" +
																" is by releasing you from your job.",
																"\\b\\line Oh non ! Vous avez envoyé les manifestants à la mauvaise station. \\b0 \\line\\line" +
																" Les manifestants en colère prennent d'assaut votre poste d'aiguillage et l'occupent. \\line\\line" +
																" Pour récupérer ce poste d'aiguillage, votre patron n'a pas d'autre choix que de vous virer."} ;
		/// <summary>
		/// RTF game-over text for protesters arriving too late, matching the rule in the protester
		/// scenarios of tSonderzug.
		/// </summary>
		public static readonly string[] tRTProtestler			= {	"\\b\\line Oh nein ! Du hast einige Protestler zu spät zum Ort des Treffens geschickt. \\b0 \\line\\line" +
																" Verärgerte Protestler stürmen dein Stellwerk und besetzen es.\\line\\line" +
																" Um das Stellwerk zurück zu bekommen, hat dein Boss keine andere Wahl,  als dich zu entlassen.",
																"\\b\\line Oh no ! You didn't send all protesters to the town before the meeting started. \\b0 \\line\\line" +
																" Angry protesters storm your signal box and occupy it. \\line\\line" +
																" The only way for your boss to get the signal box back, \\line" +
																" is by releasing you from your job.",
																"\\b\\line Oh non ! Vous avez envoyé des manifestants au lieu de réunion trop tard. \\b0\\line\\line" +
																" Les manifestants en colère prennent d'assaut votre poste d'aiguillage et l'occupent. \\line\\line" +
																" Pour récupérer ce poste d'aiguillage, votre patron n'a pas d'autre choix que de vous virer."} ;
		/// <summary>
		/// RTF game-over text for a special train that did not visit every station; the German
		/// entry closes and reopens bold in the middle of its first sentence.
		/// </summary>
		public static readonly string[] tRTkommtNichtAn			= {	"\\b\\line Oh nein ! Der Präsident hat es nicht geschafft, an diesem Tag  \\b0 \\b alle seine Bürger zu besuchen. \\b0 \\line\\line" +
																" Die enttäuschten Bürger stürmen dein Stellwerk und besetzen es.\\line\\line" +
																" Um das Stellwerk zurück zu bekommen, hat dein Boss keine andere Wahl,  als dich zu entlassen.",
																"\\b\\line Oh no ! The Royals have not managed to see all their subjects. \\b0 \\line\\line" +
																" The disappointed citizens storm your signal box and occupy it. \\line\\line" +
																" The only way for your boss to get the signal box back, \\line" +
																" is by releasing you from your job.",
																"\\b\\line Oh non ! Le Président n'a pas réussi à rendre visite à tous ses citoyens ce jour-là. \\b0\\line\\line" +
																" Les citoyens déçus colère prennent d'assaut votre poste d'aiguillage et l'occupent.\\line\\line" +
																" Pour récupérer ce poste d'aiguillage, votre patron n'a pas d'autre choix que de vous virer."} ;
		
		//--------------------------------
		public Sprache()
		{
			// Sets English UK first; SpracheNachLCID below resets CultInfo again itself, so this
			// line does not change the outcome.
			CultInfo		= new CultureInfo(2057) ;
			// The instance method assigns the static index, so the index reflects whichever
			// instance was constructed last.
			indexSprache			= SpracheNachLCID();
		}
		
		//--------------------------------
		public int SpracheNachLCID()
		{
			// Reads the saved language; a negative value means no language was saved and the
			// operating system's culture decides, while 0 or more is used as stored.
			int sprach = Properties.Settings.Default.Sprache;

			// This is reset on every call, so only German, saved or found below, leaves a culture
			// other than English UK (LCID 2057).
			CultInfo = new CultureInfo(2057); //default for speaker is english UK.
			
			// Only in this branch is the current culture consulted; a stored value passes through
			// unchanged, so it must already lie in 0..2 for the tables to work.
			if (sprach<0)
			{
				// Uses the culture of the running thread; an LCID not listed below, such as fr-CA
				// (3084) or German cultures other than the three listed, falls to the default case
				// and gives English.
				int lcid = CultureInfo.CurrentCulture.LCID;
				// Worked example: a system culture of de-AT (3079) gives 0 and a German speech
				// culture, fr-FR (1036) gives 2 with English UK speech, and en-US (1033) gives 1.
				switch(lcid)
				{
					// The three German cultures share one branch and all map to the de-DE speech
					// culture (1031), not to their own regional one.
					case 1031	:					// if de-DE
					case 2055	:					// if de-CH
					case 3079	:					// if de-AT
						sprach=0;
						CultInfo = new CultureInfo(1031);
						break;
					// French sets only the language index; CultInfo keeps the English UK value set
					// above.
					case 1036	:					// if fr-FR
						sprach=2;
						break;
					// Any other culture, English or not, selects the English texts.
					default		:
						sprach=1;
						break;
				}
			}
			else if (sprach==0) CultInfo = new CultureInfo(1031);
			
			// The returned number is stored into indexSprache by the constructor; it is not saved
			// back to the settings here, so a negative setting is looked up again on every call.
			return sprach;
		}
		
		//----------------------------
		private bool SprecherVorhanden(int lcid)
		{
			// Starts false, so a synthesizer with no installed voices, or none for this culture,
			// gives false.
			bool mVorhanden = false;
			
			// Lists the installed voices of the instance's synthesizer; the voice's Enabled flag
			// is not consulted, so any installed voice counts.
			foreach (InstalledVoice iv in speaker.GetInstalledVoices())
			{
				// Compares only the numeric LCID, so 2057 (English UK) matches an en-GB voice but
				// not an en-US voice (1033).
				if (iv.VoiceInfo.Culture.LCID == lcid)
				{
					mVorhanden = true;
					// The first match is enough, so the loop stops there instead of scanning the
					// remaining voices.
					break;
				}
			}
			// True only if at least one installed voice has exactly the requested culture.
			return mVorhanden;
		}
	}
}

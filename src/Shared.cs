/*
 * Shared enums list the game-abort reasons, travel directions, track transitions and curve kinds.
 */
using System.Windows.Forms;
using System.Speech.Synthesis;

namespace Railway
{
    /// <summary>
    /// keinAbbruch is -1, so Kollision is 0 and the later reasons count up from there.
    /// </summary>
    public enum Spielabbruch { keinAbbruch = -1, Kollision, RoyalRueckwaerts, RoyalStoppt, RoyalKommtNichtAn, WrongTown, ProtestlerUnterwegs, Ende };
    enum Fahrtrichtung { rechts=0,oben,links,unten,ObenLinks,ObenRechts,UntenLinks,UntenRechts };
    enum Uebergang { GeradeInGerade,GeradeInKreis,KreisInGerade,KreisEindrehend,KreisWegdrehend};
    enum Bogen { ohne, ObenLinks, ObenRechts, UntenLinks, UntenRechts };
} // namespace

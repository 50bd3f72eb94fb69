/*
 * Builds a locomotive that, within 4 units of either stop point of one of three stations, makes
 * that station, its track and its colour the target of every locomotive of its type.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Railway
{
    class ProtestlerLok : Lok
    {
        public ProtestlerLok(int startgleis) : base(startgleis, 5, Color.Black)
        {
            maxVelo = 5;
        }

        public void ermittleZielbahnhof(List<Lok> Loks, Color[] LokFarbe)
        {
            for (int j = 0; j < 3; j++)
            {
                if (Abschnitt.nummer == Bahnhof[j] + 1)
                {
                    if (Punkte.pAbstand(Position, Haltepunkt[j, 0]) <= 4 || Punkte.pAbstand(Position, Haltepunkt[j, 1]) <= 4)
                    {
                        Zielbahnhof = j;

                        foreach (Lok lok in Loks)
                        {
                            // Matching the exact type name includes this locomotive but skips
                            // subclasses.
                            if (lok.GetType().Name == "ProtestlerLok")
                            { 
                                lok.Zielbahnhof = this.Zielbahnhof;
                                lok.ZielGleis = Bahnhof[j];
                                lok.StrichFarbe = LokFarbe[j];
                            }
                        }

                        // The first matching station wins.
                        break;
                    }
                }
            }
        }
    }
}

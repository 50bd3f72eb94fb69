/*
 * Starts a special-train scenario. For scenarios 3 and 5 it builds a ten-entry flag list (three
 * false, seven true) and shuffles it. For any other scenario the list stays empty. It then shows a
 * modal dialog with the localized target and text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Railway {
	class RoyalTrainSzenario {
		public List<bool> istGipfelLok = new List<bool>();

		public RoyalTrainSzenario(int szenario) {
			if (szenario==3||szenario==5) {
				for (int i=0;i<Konstanten.AnzahlProtestLoks;i++) istGipfelLok.Add(false);
				for (int i=0;i<Konstanten.AnzahlGipfelLoksGruppe1;i++) istGipfelLok.Add(true);
				mischeSonderzuege();
			}
			erklaereSzenario(szenario);
		}

		private void erklaereSzenario(int szenario) {
			frmRoyalTrain dlgRoyalTrain = new frmRoyalTrain();
			dlgRoyalTrain.Text = Sprache.tExtrazug[Sprache.indexSprache];
			dlgRoyalTrain.btnOK.Text = Sprache.tSchliessen[Sprache.indexSprache];
			// The target is the scenario times LoksVorRoyal, so scenario 3 shows 300.
			dlgRoyalTrain.lblZiel.Text = (szenario*Konstanten.LoksVorRoyal).ToString("0")+Sprache.tZiel[Sprache.indexSprache];
			// The index szenario−1 means the scenario must be at least 1.
			dlgRoyalTrain.lblSonder.Text = Sprache.tSonderzug[Sprache.indexSprache, szenario-1];
			dlgRoyalTrain.lblGratulation.Text = Sprache.tGratulation[Sprache.indexSprache];
			// The dialog is sized from the label, and each control is then centered horizontally.
			dlgRoyalTrain.Width = dlgRoyalTrain.lblSonder.Width + 100;
			foreach (Control c in dlgRoyalTrain.Controls) {
				c.Left = dlgRoyalTrain.Width/2 - c.Width/2;
			}
			dlgRoyalTrain.btnOK.Focus();
			dlgRoyalTrain.ShowDialog();
			dlgRoyalTrain.Dispose();
		}

		public void mischeSonderzuege() {
			bool merke = true;
			Random rand = new Random();
			// 99 random swaps among indices 0–9, so the list needs at least ten entries.
			for (int i=1;i<100;i++) {
				int randomIndex = rand.Next(10);
				int randomIndex2 = rand.Next(10);
				merke = istGipfelLok[randomIndex];
				istGipfelLok[randomIndex]=istGipfelLok[randomIndex2];
				istGipfelLok[randomIndex2]=merke;
			}
		}	

	}
}

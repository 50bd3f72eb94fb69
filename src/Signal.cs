/*
 * PictureBox that paints a numbered signal: a black mast with a red-and-black arm and the number
 * nr+1 in red. Setting Abbiegen redraws it at once, and the arm is tilted 45° when Abbiegen is
 * true.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Railway {
	class Signal : PictureBox {
		private int nummer = 1;
		private bool abbiegen = false;

		public Signal(int nr) {
			nummer = nr + 1;
			this.Width = 25;
			this.Height = 40;
			this.BackColor = Color.Transparent;
		}

		public bool Abbiegen {
			get { return abbiegen; }
			set {
				this.abbiegen = value;
				this.Refresh();
			}
		}

		protected override void OnPaint(PaintEventArgs pea) {
			base.OnPaint(pea);
			Graphics gfx = pea.Graphics;
			Pen pen = new Pen(Color.Red, 4);
			Pen pensw = new Pen(Color.Black, 2);
			Pen pensw2 = new Pen(Color.Black, 4);
			SolidBrush pinsel = new SolidBrush(Color.Black);
			SolidBrush rotPinsel = new SolidBrush(Color.Red);
			Font schrift = new Font("Arial", 11, FontStyle.Bold);
			gfx.DrawString(nummer.ToString(), schrift, rotPinsel, 0, 20);

			// Moves the origin to the arm's pivot beside the mast, so the rotation turns the arm
			// about that point.
			gfx.TranslateTransform(21, 13);
			if (Abbiegen) {
				gfx.RotateTransform(45);
				gfx.TranslateTransform(0, 3);
			}
			gfx.DrawLine(pen, -10, 1, -3, 1);
			gfx.DrawLine(pensw2, -14, 1, -10, 1);
			gfx.DrawLine(pen, -16, 1, -14, 1);
			// The mast and its caps are drawn without the rotation.
			gfx.ResetTransform();
			gfx.FillPie(pinsel, 15, 34, 6, 6, 180, 180);
			gfx.DrawLine(pensw, 19, 5, 19, 35);
			gfx.FillPie(pinsel, 14, 8, 10, 10, 90, 180);

			// The pens, brushes and font are created and disposed on every paint.
			schrift.Dispose();
			pinsel.Dispose();
			rotPinsel.Dispose();
			pensw.Dispose();
			pensw2.Dispose();
			pen.Dispose();
		}
	}
}

/*
 * A clickable 50×50 blue label serves as a numbered switch control, drawing a yellow lever whose
 * angle depends on Abbiegen. Each click flips Abbiegen through the property, so AbbiegenChanged
 * fires; it also adds one to Umstellungen and repaints at once. A disabled control gets a red
 * diagonal line across it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Railway
{
    enum GleisRichtung { Kurve, Horizontal, Vertikal };
    class Kontrolle : Label
    {
        int nummer;
        bool abbiegen;
        public int Umstellungen;
        public Kontrolle(int nr)
        {
            nummer = nr + 1;
            Umstellungen = 0;
            Width = 50; Height = 50;
            MinimumSize =new Size(50, 50);
            BackColor = Color.Blue;
            ForeColor = Color.Yellow;
            TextAlign = ContentAlignment.TopCenter;
            BorderStyle = BorderStyle.FixedSingle;
            Top = 10;
            // Controls sit in a row 64 pixels apart from x=70; for example, nr 2 gives Left 198
            // and shows the text 3.
            Left = 70 + nr * 64;
            Text = nummer.ToString();
            this.Click += KontrolleOnClick;
        }
        public bool Abbiegen
        {
            get { return abbiegen; }
            // The event fires on every assignment, even when the value does not change.
            set { abbiegen = value; OnAbbiegenChanged(EventArgs.Empty); }
        }
        protected override void OnPaint(PaintEventArgs pea)
        {
            base.OnPaint(pea);
            Pen WeicheH = new Pen(Color.Yellow, 3);
            Pen RedCross = new Pen(Color.Red, 4);
            Brush WeicheB = new SolidBrush(Color.Yellow);
            Graphics g = pea.Graphics;
            // The origin moves to the lever's pivot so the rotation swings the lever around it.
            // ResetTransform then keeps the half-disc base from being rotated.
            g.TranslateTransform(25, 42);
            g.RotateTransform(Abbiegen ? 210 : 150);
            g.DrawLine(WeicheH, 0, 0, 0, 38);
            g.FillEllipse(WeicheB, -4, 6, 8, 25);
            g.ResetTransform();
            g.FillPie(WeicheB, 17, 40, 16, 16, 180, 180);
            if (!Enabled)
            {
                g.DrawLine(RedCross, 0, 50, 50, 0);
            }
            WeicheB.Dispose();
            WeicheH.Dispose();
            RedCross.Dispose();
        }
        public void KontrolleOnClick(object sender, EventArgs ea)
        {
            Abbiegen = !abbiegen;
            Umstellungen = Umstellungen + 1;
            Refresh();
        }
        public event EventHandler AbbiegenChanged;
        protected virtual void OnAbbiegenChanged(EventArgs e)
        {
            AbbiegenChanged?.Invoke(this, e);
        }
        }
}

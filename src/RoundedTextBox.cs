/*
 * Text box that clips itself to a rounded outline. On every resize it rebuilds a path of four
 * straight edges joined by quarter arcs of diameter Height/2 and sets that path as the control's
 * Region.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Railway {
	public class RoundedTextBox : TextBox {
		public RoundedTextBox() {
		}

		protected override void OnResize(EventArgs ea) {
			base.OnResize(ea);
			// code for rounded corners
			GraphicsPath gp = new GraphicsPath();
			// Corners use arcs of diameter Height/2, so the straight edges start at Height/4 from
			// each corner.
			gp.AddLine(0, this.Height / 4f, 0, this.Height * 3 / 4f);
			gp.AddArc(0, this.Height / 2f, this.Height / 2f, this.Height / 2f, 90, 90);
			gp.AddLine(this.Height / 4f, this.Height, this.Width - this.Height / 4f, this.Height);
			gp.AddArc(this.Width - this.Height / 2f, this.Height / 2f, this.Height / 2f, this.Height / 2f, 0, 90);
			gp.AddLine(this.Width, this.Height * 3 / 4f, this.Width, this.Height / 4f);
			gp.AddArc(this.Width - this.Height / 2f, 0, this.Height / 2f, this.Height / 2f, -90, 90);
			gp.AddLine(this.Width - this.Height / 4f, 0, this.Height / 4f, 0);
			gp.AddArc(0, 0, this.Height / 2f, this.Height / 2f, 180, 90);
			this.Region = new Region(gp);
			gp.Dispose();
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ResumeLayout(false);

		}
	}
}

// Stand-in for the maker's launcher control library (ImageProgressBar), which can't be had.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zenlefen.Launcher.Controls
{
	/// <summary>
	/// A progress bar drawn from an empty and a full bitmap.
	/// </summary>
	public class ImageProgressBar : UserControl
	{
		private double _Value = 0;

		public ImageProgressBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public Bitmap BitmapOff { get; set; }
		public Bitmap BitmapOn { get; set; }

		/// <summary>Per cent filled, 0 to 100.</summary>
		public double Value
		{
			get { return _Value; }
			set { _Value = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (BitmapOff != null)
			{
				e.Graphics.DrawImage(BitmapOff, ClientRectangle);
			}
			int width = (int)(Width * _Value / 100.0);
			if (BitmapOn != null && width > 0)
			{
				e.Graphics.DrawImage(BitmapOn, new Rectangle(0, 0, width, Height), new Rectangle(0, 0, (int)(BitmapOn.Width * _Value / 100.0), BitmapOn.Height), GraphicsUnit.Pixel);
			}
			base.OnPaint(e);
		}
	}
}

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
		private Bitmap _BitmapOff;
		private Bitmap _BitmapOn;

		public ImageProgressBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public Bitmap BitmapOff { get { return _BitmapOff; } set { _BitmapOff = value; Invalidate(); } }
		public Bitmap BitmapOn { get { return _BitmapOn; } set { _BitmapOn = value; Invalidate(); } }

		/// <summary>Per cent filled, 0 to 100.</summary>
		public double Value
		{
			get { return _Value; }
			set { _Value = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (_BitmapOff != null)
			{
				e.Graphics.DrawImage(_BitmapOff, ClientRectangle);
			}
			int width = (int)(Width * _Value / 100.0);
			if (_BitmapOn != null && width > 0)
			{
				e.Graphics.DrawImage(_BitmapOn, new Rectangle(0, 0, width, Height), new Rectangle(0, 0, (int)(_BitmapOn.Width * _Value / 100.0), _BitmapOn.Height), GraphicsUnit.Pixel);
			}
			base.OnPaint(e);
		}
	}
}

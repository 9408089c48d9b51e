// Stand-in for the maker's launcher control library (ImageButton), which can't be had.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Zenlefen.Launcher.Controls
{
	/// <summary>
	/// A button drawn from a bitmap for each state, with a caption centred on it.
	/// </summary>
	public class ImageButton : Control
	{
		private Bitmap _BitmapNormal;
		private Bitmap _BitmapHighlight;
		private Bitmap _BitmapPressed;
		private Bitmap _BitmapDisabled;
		private string _Caption = "";
		private bool _BlackIsTransparent = false;
		private Color _HighlightColor = Color.White;
		private bool MouseOver = false;
		private bool MousePressed = false;

		public ImageButton()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public Bitmap BitmapNormal { get { return _BitmapNormal; } set { _BitmapNormal = value; Invalidate(); } }
		public Bitmap BitmapHighlight { get { return _BitmapHighlight; } set { _BitmapHighlight = value; Invalidate(); } }
		public Bitmap BitmapPressed { get { return _BitmapPressed; } set { _BitmapPressed = value; Invalidate(); } }
		public Bitmap BitmapDisabled { get { return _BitmapDisabled; } set { _BitmapDisabled = value; Invalidate(); } }
		/// <summary>Black pixels of the bitmaps are drawn transparent.</summary>
		public bool BlackIsTransparent { get { return _BlackIsTransparent; } set { _BlackIsTransparent = value; Invalidate(); } }
		/// <summary>Caption colour while the mouse is over the button.</summary>
		public Color HighlightColor { get { return _HighlightColor; } set { _HighlightColor = value; Invalidate(); } }

		/// <summary>Text drawn centred on the button.</summary>
		public string Caption
		{
			get { return _Caption; }
			set { _Caption = value; Invalidate(); }
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			MouseOver = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			MouseOver = false;
			MousePressed = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			MousePressed = e.Button == MouseButtons.Left;
			Invalidate();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			MousePressed = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Bitmap bitmap = !Enabled ? _BitmapDisabled : MousePressed ? _BitmapPressed : MouseOver ? _BitmapHighlight : _BitmapNormal;
			if (bitmap != null)
			{
				using (ImageAttributes attributes = new ImageAttributes())
				{
					if (_BlackIsTransparent)
					{
						attributes.SetColorKey(Color.Black, Color.Black);
					}
					e.Graphics.DrawImage(bitmap, ClientRectangle, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, attributes);
				}
			}
			TextRenderer.DrawText(e.Graphics, _Caption, Font, ClientRectangle, MouseOver ? _HighlightColor : ForeColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			base.OnPaint(e);
		}
	}
}

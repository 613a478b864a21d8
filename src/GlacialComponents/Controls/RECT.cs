/*
 * Holds a rectangle as four 32-bit edges at byte offsets 0, 4, 8 and 12, and converts it to and
 * from System.Drawing.Rectangle.
 */
using System.Runtime.InteropServices;
using System.Drawing;

namespace GlacialComponents.Controls{
	[StructLayout(LayoutKind.Explicit)]
	internal struct RECT{
		[FieldOffset(0)]
		public int Left;
		[FieldOffset(4)]
		public int Top;
		[FieldOffset(8)]
		public int Right;
		[FieldOffset(12)]
		public int Bottom;

		public RECT(int left, int top, int right, int bottom){
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public RECT(Rectangle rect){
			Left = rect.Left;
			Top = rect.Top;
			Right = rect.Right;
			Bottom = rect.Bottom;
		}

		public Rectangle ToRectangle(){
			// Height is one less than Bottom minus Top: edges 0 and 10 give height 9, so Rectangle
			// to RECT and back shrinks height by one.
			return new Rectangle(Left, Top, Right-Left, Bottom-Top-1);
		}
	}
}

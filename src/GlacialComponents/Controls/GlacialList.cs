/*
 * Draws rows of sub-item cells under a header of columns, with a vertical scroll bar and embedded
 * controls placed in cells. Changes to items, sub items and columns all arrive at RequestRefresh.
 * That call refreshes directly on the list's thread or queues a single BeginInvoke from any other
 * thread. RefreshNow then clamps the scroll position, lays out embedded controls and invalidates,
 * and OnPaint draws from a snapshot of Items. m_nTopIndex, the first row shown, is shared by
 * layout, painting and hit testing. Mouse handlers set the focused and hot rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Threading;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// A list of rows with columns, images per cell, embedded controls and a vertical scroll bar.
	/// Rows keep the order they were added in. Items may be changed from any thread: the list
	/// repaints on its own thread through BeginInvoke.
	/// </summary>
	public class GlacialList : Control
	{
		public delegate void ClickedEventHandler( object source, ClickEventArgs e );
		public delegate void HoverEventDelegate( object source, HoverEventArgs e );

		/// <summary>
		/// Raised on every mouse press on a row of a selectable list, after FocusedItem is set and
		/// before the Click of the mouse release.
		/// </summary>
		public event ClickedEventHandler SelectedIndexChanged;
		public event HoverEventDelegate HoverEvent;

		private readonly GLColumnCollection  m_Columns;
		private readonly GLItemCollection    m_Items;
		private readonly VScrollBar          m_VScroll          = new VScrollBar();
		/// <summary>
		/// Controls from cleared rows waiting to be removed from Controls on the list's thread.
		/// Both writers and the reader lock on the list itself.
		/// </summary>
		private readonly ArrayList           m_DetachedControls = new ArrayList();
		private GLItem                       m_FocusedItem;
		private int                          m_nHotItemIndex    = -1;
		/// <summary>
		/// Absolute index in Items of the first row drawn. UpdateScrollBar keeps it between 0 and
		/// Count minus VisibleRows.
		/// </summary>
		private int                          m_nTopIndex;
		/// <summary>
		/// 1 while a queued RefreshNow has not started yet. It is set through Interlocked.Exchange
		/// and cleared by RefreshNow.
		/// </summary>
		private int                          m_nRefreshPending;
		private int                          m_nHeaderHeight    = 20;
		private int                          m_nItemHeight      = 20;
		private bool                         m_bHeaderVisible   = true;
		private Color                        m_SelectionColor   = SystemColors.Highlight;
		private Color                        m_HotTrackingColor = SystemColors.HotTrack;
		private ImageList                    m_ImageList;

		/// <summary>
		/// At 120 DPI embedded controls are 16 x 16 instead of 13 x 13.
		/// </summary>
		public bool m_b120DPI = false;

		public GlacialList()
		{
			// Every pixel is painted in OnPaint into a double buffer, and a resize repaints the
			// whole control.
			SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.StandardClick, true );
			SetStyle( ControlStyles.StandardDoubleClick, false );
			m_Columns = new GLColumnCollection( this );
			m_Items = new GLItemCollection( this );
			m_VScroll.Dock = DockStyle.Right;
			m_VScroll.Visible = false;
			// The comparison stops the Value assigned by UpdateScrollBar, which already equals
			// m_nTopIndex, from starting another RefreshNow.
			m_VScroll.ValueChanged += delegate { if( m_nTopIndex != m_VScroll.Value ) { m_nTopIndex = m_VScroll.Value; RefreshNow(); } };
			Controls.Add( m_VScroll );
		}

		#region Properties

		[Browsable( false )]
		public GLColumnCollection Columns { get { return m_Columns; } }

		[Browsable( false )]
		public GLItemCollection Items { get { return m_Items; } }

		[Browsable( false )]
		public int Count { get { return m_Items.Count; } }

		/// <summary>
		/// The selected row, or null. Setting it repaints and raises no event.
		/// </summary>
		[Browsable( false )]
		public GLItem FocusedItem
		{
			get { return m_FocusedItem; }
			// The value is not checked against Items; any item, or null, is accepted.
			set { m_FocusedItem = value; RequestRefresh(); }
		}

		/// <summary>
		/// Absolute index of the row under the mouse, or -1.
		/// </summary>
		[Browsable( false )]
		public int HotItemIndex { get { return m_nHotItemIndex; } }

		/// <summary>
		/// The in-place editor being used; this list activates none.
		/// </summary>
		[Browsable( false )]
		public Control ActivatedEmbeddedControl { get { return null; } }

		[Category( "Header" )]
		public int HeaderHeight
		{
			get { return m_nHeaderHeight; }
			set { m_nHeaderHeight = value; RequestRefresh(); }
		}

		[Category( "Header" )]
		public bool HeaderVisible
		{
			get { return m_bHeaderVisible; }
			set { m_bHeaderVisible = value; RequestRefresh(); }
		}

		[Category( "Item" )]
		public int ItemHeight
		{
			get { return m_nItemHeight; }
			// Kept at least 1 because VisibleRows and RowAt divide by it.
			set { m_nItemHeight = Math.Max( 1, value ); RequestRefresh(); }
		}

		[Category( "Item" )]
		public ImageList ImageList
		{
			get { return m_ImageList; }
			set { m_ImageList = value; RequestRefresh(); }
		}

		[Category( "Item" )]
		public Color SelectionColor
		{
			get { return m_SelectionColor; }
			set { m_SelectionColor = value; RequestRefresh(); }
		}

		[Category( "Item" )]
		public Color HotTrackingColor
		{
			get { return m_HotTrackingColor; }
			set { m_HotTrackingColor = value; RequestRefresh(); }
		}

		[Category( "Item" )]
		public Color SelectedTextColor { get; set; } = Color.Black;

		[Category( "Behavior" )]
		public bool Selectable { get; set; } = true;

		[Category( "Behavior" )]
		public bool HotItemTracking { get; set; }

		// Stored only: no list of this program uses what they would turn on.
		public bool AllowColumnResize { get; set; }
		public bool AllowMultiselect { get; set; }
		public Color AlternateBackground { get; set; }
		public bool AlternatingColors { get; set; }
		public bool AutoHeight { get; set; }
		public bool BackgroundStretchToFit { get; set; }
		public GLControlStyles ControlStyle { get; set; }
		public bool FullRowSelect { get; set; }
		public Color GridColor { get; set; }
		public GLGridLines GridLines { get; set; }
		public GLGridLineStyles GridLineStyle { get; set; }
		public GLGridTypes GridTypes { get; set; }
		public bool HeaderWordWrap { get; set; }
		public bool HotColumnTracking { get; set; }
		public bool HoverEvents { get; set; }
		public int HoverTime { get; set; }
		public int ItemDisplay { get; set; }
		public bool ItemWordWrap { get; set; }
		public bool ShowBorder { get; set; }
		public bool ShowFocusRect { get; set; }
		public SortTypes SortType { get; set; }
		public Color SuperFlatHeaderColor { get; set; }

		#endregion

		#region Layout

		private int HeaderBottom
		{
			get { return m_bHeaderVisible ? m_nHeaderHeight : 0; }
		}

		private int RowsWidth
		{
			get { return ClientSize.Width - ( m_VScroll.Visible ? m_VScroll.Width : 0 ); }
		}

		/// <summary>
		/// Counts whole rows only. For example, a height of 205 with a 20-pixel header and 20-pixel
		/// rows gives 185 / 20 = 9, and the partly shown tenth row is not counted.
		/// </summary>
		private int VisibleRows
		{
			get { return Math.Max( 0, ( ClientSize.Height - HeaderBottom ) / m_nItemHeight ); }
		}

		/// <summary>
		/// For example, with top index 5, a header of 20 and rows of 20, y = 65 gives 5 + 45 / 20 =
		/// 7. The result is -1 over the header or below the last item.
		/// </summary>
		private int RowAt( int y )
		{
			if( y < HeaderBottom )
				return -1;
			int row = m_nTopIndex + ( y - HeaderBottom ) / m_nItemHeight;
			return row < m_Items.Count ? row : -1;
		}

		/// <summary>
		/// Columns are summed left to right, and a negative width counts as 0. For example, with
		/// widths 100, 0 and 50, x = 120 gives column 2 and x = 160 gives -1.
		/// </summary>
		private int ColumnAt( int x )
		{
			int left = 0;
			for( int c = 0; c < m_Columns.Count; c++ )
			{
				int width = m_Columns[c].Width;
				if( width > 0 && x >= left && x < left + width )
					return c;
				left += Math.Max( 0, width );
			}
			return -1;
		}

		private Rectangle CellRect( int row, int column )
		{
			int left = 0;
			for( int c = 0; c < column; c++ )
				left += Math.Max( 0, m_Columns[c].Width );
			// The y position is relative to m_nTopIndex, so rows above the top get negative
			// positions. The width is the column's raw width, which may be 0.
			return new Rectangle( left, HeaderBottom + ( row - m_nTopIndex ) * m_nItemHeight, m_Columns[column].Width, m_nItemHeight );
		}

		#endregion

		#region Refresh

		internal void OnChanged( object source, ChangedEventArgs e )
		{
			RequestRefresh();
		}

		/// <summary>
		/// This can run on the thread that called Items.Clear. Controls of the old rows are
		/// therefore only collected here, and LayoutEmbeddedControls removes them later on the
		/// list's thread.
		/// </summary>
		internal void OnItemsCleared( GLItem[] old )
		{
			m_FocusedItem = null;
			m_nHotItemIndex = -1;
			m_nTopIndex = 0;
			lock( m_DetachedControls )
			{
				foreach( GLItem item in old )
					for( int c = 0; c < item.SubItems.Count; c++ )
						if( item.SubItems[c].Control != null )
							m_DetachedControls.Add( item.SubItems[c].Control );
			}
			RequestRefresh();
		}

		/// <summary>
		/// Repaints on the list's own thread; calls from other threads are queued once.
		/// </summary>
		internal void RequestRefresh()
		{
			// Before the handle exists, nothing can be invoked. OnHandleCreated does the first
			// refresh instead.
			if( !IsHandleCreated || IsDisposed )
				return;
			if( !InvokeRequired )
				RefreshNow();
			else if( Interlocked.Exchange( ref m_nRefreshPending, 1 ) == 0 )
			{
				try
				{
					BeginInvoke( new MethodInvoker( RefreshNow ) );
				}
				catch( InvalidOperationException )
				{
					// BeginInvoke throws when the handle is gone. Clearing the flag lets a later
					// request queue again.
					m_nRefreshPending = 0;
				}
			}
		}

		private void RefreshNow()
		{
			// Cleared first, so a change that arrives during this refresh queues another one
			// instead of being lost.
			m_nRefreshPending = 0;
			UpdateScrollBar();
			LayoutEmbeddedControls();
			Invalidate();
		}

		private void UpdateScrollBar()
		{
			int count = m_Items.Count, visible = VisibleRows;
			bool needed = count > visible;
			// For example, with 30 items and 9 visible rows, the top is clamped to 0..21. When
			// every item fits, the top returns to 0.
			m_nTopIndex = needed ? Math.Max( 0, Math.Min( m_nTopIndex, count - visible ) ) : 0;
			if( needed )
			{
				// Maximum is Count - 1 and LargeChange is the visible rows, so the largest value
				// the thumb reaches is 29 - 9 + 1 = 21, matching the clamp.
				m_VScroll.Maximum = count - 1;
				m_VScroll.LargeChange = Math.Max( 1, visible );
				m_VScroll.Value = m_nTopIndex;
			}
			// Assigned only on change, because showing or hiding the bar alters RowsWidth and the
			// control's layout.
			if( m_VScroll.Visible != needed )
				m_VScroll.Visible = needed;
		}

		/// <summary>
		/// Places each embedded control centred in its cell, shown only while its row is wholly
		/// inside the rows area, and lets go of the controls of cleared rows.
		/// </summary>
		private void LayoutEmbeddedControls()
		{
			lock( m_DetachedControls )
			{
				// A control that was already moved to another parent is not removed from it.
				foreach( Control old in m_DetachedControls )
					if( old.Parent == this )
						Controls.Remove( old );
				m_DetachedControls.Clear();
			}
			// Works on a snapshot so another thread may change Items meanwhile. Rows added later
			// are placed on the next refresh.
			GLItem[] items = m_Items.ToArray();
			for( int row = 0; row < items.Length; row++ )
			{
				for( int c = 0; c < items[row].SubItems.Count && c < m_Columns.Count; c++ )
				{
					GLSubItem subItem = items[row].SubItems[c];
					Control ctrl = subItem.Control;
					if( ctrl == null )
						continue;
					if( ctrl.Parent != this )
						Controls.Add( ctrl );
					Rectangle cell = CellRect( row, c );
					// Uses AlririoSize when it is set, otherwise 13 x 13 or, with m_b120DPI, 16 x
					// 16.
					Size size = !subItem.AlririoSize.IsEmpty ? subItem.AlririoSize : ( m_b120DPI ? new Size( 16, 16 ) : new Size( 13, 13 ) );
					// For example, a 100 x 20 cell at (200, 60) with a 13 x 13 control gives
					// bounds at (243, 63).
					Rectangle bounds = new Rectangle( cell.X + ( cell.Width - size.Width ) / 2, cell.Y + ( cell.Height - size.Height ) / 2, size.Width, size.Height );
					// The control is hidden in a hidden column, under ForceText (the text is drawn
					// instead), and when its row is partly under the header or below the bottom.
					// Rows above the top index fall above the header and are hidden.
					bool show = cell.Width > 0 && !subItem.ForceText && cell.Top >= HeaderBottom && cell.Bottom <= ClientSize.Height;
					// Bounds and Visible are assigned only when they differ, so refreshes that
					// change nothing do not touch the controls.
					if( ctrl.Bounds != bounds )
						ctrl.Bounds = bounds;
					if( ctrl.Visible != show )
						ctrl.Visible = show;
				}
			}
		}

		#endregion

		#region Painting

		protected override void OnPaint( PaintEventArgs e )
		{
			Graphics g = e.Graphics;
			g.Clear( BackColor );
			int width = RowsWidth, headerBottom = HeaderBottom;
			GLItem[] items = m_Items.ToArray();

			// The clip keeps rows out of the header band and the scroll bar strip. The header is
			// drawn after the rows.
			g.SetClip( new Rectangle( 0, headerBottom, width, ClientSize.Height - headerBottom ) );
			// Drawing stops at the first row starting below the client area, so a partly shown
			// last row is still drawn.
			for( int row = m_nTopIndex; row < items.Length; row++ )
			{
				int y = headerBottom + ( row - m_nTopIndex ) * m_nItemHeight;
				if( y >= ClientSize.Height )
					break;
				GLItem item = items[row];
				Rectangle rowRect = new Rectangle( 0, y, width, m_nItemHeight );
				bool selected = item == m_FocusedItem;
				if( selected )
					using( Brush b = new SolidBrush( m_SelectionColor ) )
						g.FillRectangle( b, rowRect );
				// The translucent hot tint is drawn over any selection fill.
				if( HotItemTracking && row == m_nHotItemIndex )
					using( Brush b = new SolidBrush( Color.FromArgb( 60, m_HotTrackingColor ) ) )
						g.FillRectangle( b, rowRect );
				// Only rows left in the default black switch to SelectedTextColor when selected;
				// any other ForeColor is kept.
				Color fore = selected && item.ForeColor == Color.Black ? SelectedTextColor : item.ForeColor;
				for( int c = 0; c < m_Columns.Count && c < item.SubItems.Count; c++ )
				{
					GLSubItem subItem = item.SubItems[c];
					Rectangle cell = CellRect( row, c );
					// A cell with an embedded control is left to that control unless ForceText
					// asks for its text.
					if( cell.Width > 0 && ( subItem.Control == null || subItem.ForceText ) )
						DrawCell( g, cell, subItem.ImageIndex, subItem.Text, m_Columns[c].TextAlignment, fore );
				}
			}
			g.ResetClip();

			if( m_bHeaderVisible && m_nHeaderHeight > 0 )
			{
				int left = 0;
				for( int c = 0; c < m_Columns.Count; c++ )
				{
					GLColumn column = m_Columns[c];
					if( column.Width <= 0 )
						continue;
					Rectangle r = new Rectangle( left, 0, column.Width, m_nHeaderHeight );
					ControlPaint.DrawButton( g, r, ButtonState.Normal );
					DrawCell( g, r, -1, column.Text, column.TextAlignment, ForeColor );
					left += column.Width;
				}
				// Fills the header from the last column to the scroll bar with an empty button.
				if( left < width )
					ControlPaint.DrawButton( g, new Rectangle( left, 0, width - left, m_nHeaderHeight ), ButtonState.Normal );
			}
			base.OnPaint( e );
		}

		/// <summary>
		/// An image index outside the ImageList draws no image, and the text then uses the cell
		/// inset by 3 pixels on each side. With an image, the text starts 2 pixels to its right.
		/// For example, a cell at x 100 and 80 wide with a 16-pixel image gives an image at 102 and
		/// text at 120, 58 wide.
		/// </summary>
		private void DrawCell( Graphics g, Rectangle cell, int imageIndex, string text, ContentAlignment alignment, Color fore )
		{
			bool center = alignment == ContentAlignment.MiddleCenter || alignment == ContentAlignment.TopCenter || alignment == ContentAlignment.BottomCenter;
			bool right = alignment == ContentAlignment.MiddleRight || alignment == ContentAlignment.TopRight || alignment == ContentAlignment.BottomRight;
			Rectangle textRect = Rectangle.Inflate( cell, -3, 0 );
			if( m_ImageList != null && imageIndex >= 0 && imageIndex < m_ImageList.Images.Count )
			{
				Size size = m_ImageList.ImageSize;
				int x = center ? cell.X + ( cell.Width - size.Width ) / 2 : cell.X + 2;
				m_ImageList.Draw( g, x, cell.Y + ( cell.Height - size.Height ) / 2, imageIndex );
				textRect = new Rectangle( x + size.Width + 2, cell.Y, Math.Max( 0, cell.Right - x - size.Width - 4 ), cell.Height );
			}
			if( string.IsNullOrEmpty( text ) )
				return;
			// NoPrefix shows '&' as written. EndEllipsis shortens text that is too long to fit on
			// one line.
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix |
				( center ? TextFormatFlags.HorizontalCenter : right ? TextFormatFlags.Right : TextFormatFlags.Left );
			TextRenderer.DrawText( g, text, Font, textRect, fore, flags );
		}

		#endregion

		#region Mouse

		protected override void OnMouseDown( MouseEventArgs e )
		{
			Focus();
			int row = RowAt( e.Y );
			// Clicks right of RowsWidth, where the scroll bar sits, do not select. Pressing the
			// focused row again still raises the event, and ColumnAt gives -1 right of the last
			// column.
			if( Selectable && row >= 0 && e.X < RowsWidth )
			{
				FocusedItem = m_Items[row];
				if( SelectedIndexChanged != null )
					SelectedIndexChanged( this, new ClickEventArgs( row, ColumnAt( e.X ) ) );
			}
			base.OnMouseDown( e );
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			// The hot index is kept up to date even without HotItemTracking, but only repaints
			// when tracking draws it.
			int row = e.X < RowsWidth ? RowAt( e.Y ) : -1;
			if( row != m_nHotItemIndex )
			{
				m_nHotItemIndex = row;
				if( HotItemTracking )
					Invalidate();
			}
			base.OnMouseMove( e );
		}

		protected override void OnMouseLeave( EventArgs e )
		{
			if( m_nHotItemIndex != -1 )
			{
				m_nHotItemIndex = -1;
				if( HotItemTracking )
					Invalidate();
			}
			base.OnMouseLeave( e );
		}

		protected override void OnMouseWheel( MouseEventArgs e )
		{
			// 120 units of Delta per notch move 3 rows, and a partial notch such as 60 moves none.
			// A Delta of -240 gives -6, which moves the top down 6 rows. The upper limit is
			// applied by UpdateScrollBar inside RefreshNow.
			int rows = ( e.Delta / 120 ) * 3;
			if( rows != 0 && m_VScroll.Visible )
			{
				m_nTopIndex = Math.Max( 0, m_nTopIndex - rows );
				RefreshNow();
			}
			base.OnMouseWheel( e );
		}

		protected override void OnHandleCreated( EventArgs e )
		{
			base.OnHandleCreated( e );
			// RequestRefresh ignores calls made before the handle exists, so the first layout
			// happens here.
			RefreshNow();
		}

		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
			// A new height changes VisibleRows, so the scroll bar and embedded controls need
			// laying out again, not just a repaint.
			RequestRefresh();
		}

		#endregion
	}
}

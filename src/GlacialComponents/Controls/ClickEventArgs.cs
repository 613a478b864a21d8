using System;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// The row and column a mouse press hit. ItemIndex is the absolute index in Items, however
	/// far the list is scrolled.
	/// </summary>
	public class ClickEventArgs : EventArgs
	{
		private int m_nItemIndex;
		private int m_nColumnIndex;

		public ClickEventArgs( int itemIndex, int columnIndex )
		{
			m_nItemIndex = itemIndex;
			m_nColumnIndex = columnIndex;
		}

		public int ItemIndex
		{
			get { return m_nItemIndex; }
		}

		public int ColumnIndex
		{
			get { return m_nColumnIndex; }
		}
	}
}

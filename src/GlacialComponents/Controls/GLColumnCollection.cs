/*
 * Holds a list's columns in the order added. Each column's ChangedEvent is wired to the owning
 * GlacialList, so any column change requests a repaint.
 */
using System;
using System.Collections;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// The columns of a list, in display order.
	/// </summary>
	public class GLColumnCollection
	{
		private readonly ArrayList    m_Columns = new ArrayList();
		private readonly GlacialList  m_Owner;

		public GLColumnCollection( GlacialList owner )
		{
			m_Owner = owner;
		}

		/// <summary>
		/// Subscribes each column before storing it, then requests one refresh for the whole batch
		/// instead of one per column.
		/// </summary>
		public void AddRange( GLColumn[] columns )
		{
			foreach( GLColumn column in columns )
			{
				column.ChangedEvent += new ChangedEventHandler( m_Owner.OnChanged );
				m_Columns.Add( column );
			}
			m_Owner.RequestRefresh();
		}

		public int Count
		{
			get { return m_Columns.Count; }
		}

		public GLColumn this[ int index ]
		{
			get { return (GLColumn)m_Columns[index]; }
		}
	}
}

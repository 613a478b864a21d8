using System;
using System.Collections;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// The rows of a list, always in the order they were added. Safe to change from a worker
	/// thread: it never touches a window, and the list repaints through BeginInvoke.
	/// </summary>
	public class GLItemCollection
	{
		private readonly ArrayList    m_Items = new ArrayList();
		private readonly GlacialList  m_Owner;

		public GLItemCollection( GlacialList owner )
		{
			m_Owner = owner;
		}

		internal object SyncRoot
		{
			get { return m_Items.SyncRoot; }
		}

		/// <summary>
		/// Appends a row whose Text is the record, with one empty sub item per column.
		/// </summary>
		public GLItem Add( string text )
		{
			GLItem item = new GLItem( m_Owner, m_Owner.Columns.Count );
			item.Text = text;
			item.ChangedEvent += new ChangedEventHandler( m_Owner.OnChanged );
			lock( SyncRoot )
				m_Items.Add( item );
			m_Owner.OnChanged( this, new ChangedEventArgs( ChangedTypes.ItemCollectionChanged, null, item, null ) );
			return item;
		}

		public void Clear()
		{
			GLItem[] old;
			lock( SyncRoot )
			{
				old = ToArray();
				m_Items.Clear();
			}
			m_Owner.OnItemsCleared( old );
		}

		internal GLItem[] ToArray()
		{
			lock( SyncRoot )
				return (GLItem[])m_Items.ToArray( typeof(GLItem) );
		}

		public int Count
		{
			get { return m_Items.Count; }
		}

		public GLItem this[ int index ]
		{
			get
			{
				lock( SyncRoot )
					return (GLItem)m_Items[index];
			}
		}
	}
}

using System;
using System.Collections;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// The cells of an item. Reading an index past the end creates the missing sub items, with
	/// empty text and no image.
	/// </summary>
	public class GLSubItemCollection
	{
		private readonly ArrayList  m_SubItems = new ArrayList();
		private readonly GLItem     m_Owner;

		public GLSubItemCollection( GLItem owner )
		{
			m_Owner = owner;
		}

		public int Count
		{
			get { return m_SubItems.Count; }
		}

		public GLSubItem this[ int index ]
		{
			get
			{
				if( index < 0 )
					throw new ArgumentOutOfRangeException( "index" );
				Grow( index + 1 );
				return (GLSubItem)m_SubItems[index];
			}
		}

		internal void Grow( int count )
		{
			while( m_SubItems.Count < count )
			{
				GLSubItem subItem = new GLSubItem();
				subItem.Parent = m_Owner.Parent;
				subItem.ChangedEvent += new ChangedEventHandler( m_Owner.OnSubItemChanged );
				m_SubItems.Add( subItem );
			}
		}
	}
}

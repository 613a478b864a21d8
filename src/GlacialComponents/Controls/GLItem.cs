using System;
using System.Drawing;
using System.ComponentModel;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// A row of the list. Text holds the caller's whole record and is never drawn; the cells are
	/// the SubItems.
	/// </summary>
	public class GLItem
	{
		private string              m_Text       = "";
		private Color               m_ForeColor  = Color.Black;
		private readonly GlacialList          m_Parent;
		private readonly GLSubItemCollection  m_SubItems;

		public event ChangedEventHandler ChangedEvent;

		public GLItem( GlacialList parent, int subItemCount )
		{
			m_Parent = parent;
			m_SubItems = new GLSubItemCollection( this );
			m_SubItems.Grow( subItemCount );
		}

		[Browsable( false )]
		public GlacialList Parent
		{
			get { return m_Parent; }
		}

		[Browsable( false )]
		public GLSubItemCollection SubItems
		{
			get { return m_SubItems; }
		}

		/// <summary>
		/// The record the row was added with.
		/// </summary>
		[
		  Browsable( true ),
		  Category( "Data" ),
		  Description( "The record the row was added with" )
		]
		public string Text
		{
			get { return m_Text; }
			set
			{
				if( m_Text != value )
				{
					m_Text = value;
					OnChanged( null );
				}
			}
		}

		/// <summary>
		/// Colour of the row's text.
		/// </summary>
		[
		  Browsable( true ),
		  Category( "Appearance" ),
		  Description( "Colour of the row's text" )
		]
		public Color ForeColor
		{
			get { return m_ForeColor; }
			set
			{
				if( m_ForeColor != value )
				{
					m_ForeColor = value;
					OnChanged( null );
				}
			}
		}

		internal void OnSubItemChanged( object source, ChangedEventArgs e )
		{
			OnChanged( source as GLSubItem );
		}

		private void OnChanged( GLSubItem subItem )
		{
			if( ChangedEvent != null )
				ChangedEvent( this, new ChangedEventArgs( subItem == null ? ChangedTypes.ItemChanged : ChangedTypes.SubItemChanged, null, this, subItem ) );
		}
	}
}

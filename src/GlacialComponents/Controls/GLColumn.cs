using System;
using System.Drawing;
using System.ComponentModel;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// A column of the list: its header caption, width (0 hides it) and text alignment.
	/// </summary>
	[TypeConverter(typeof(GLColumnConverter)),
	   DesignTimeVisible(true)]
	public class GLColumn
	{
		private string            m_Text           = "";
		private int               m_nWidth         = 100;
		private ContentAlignment  m_TextAlignment  = ContentAlignment.MiddleLeft;

		public event ChangedEventHandler ChangedEvent;

		public GLColumn()
		{
		}

		[Browsable( true ), Category( "Behavior" )]
		public GLActivatedEmbeddedTypes ActivatedEmbeddedType { get; set; }

		[Browsable( true ), Category( "Behavior" )]
		public bool CheckBoxes { get; set; }

		[Browsable( true ), Category( "Appearance" )]
		public int ImageIndex { get; set; } = -1;

		[Browsable( true ), Category( "Design" )]
		public string Name { get; set; } = "";

		[Browsable( true ), Category( "Behavior" )]
		public bool NumericSort { get; set; }

		/// <summary>
		/// Header caption.
		/// </summary>
		[
		  Browsable( true ),
		  Category( "Appearance" ),
		  Description( "Header caption" )
		]
		public string Text
		{
			get { return m_Text; }
			set
			{
				if( m_Text != value )
				{
					m_Text = value;
					OnChanged();
				}
			}
		}

		/// <summary>
		/// Width in pixels; a column of width 0 is neither drawn nor hit.
		/// </summary>
		[
		  Browsable( true ),
		  Category( "Appearance" ),
		  Description( "Width in pixels" )
		]
		public int Width
		{
			get { return m_nWidth; }
			set
			{
				if( m_nWidth != value )
				{
					m_nWidth = value;
					OnChanged();
				}
			}
		}

		/// <summary>
		/// Horizontal alignment of the header and cell text.
		/// </summary>
		[
		  Browsable( true ),
		  Category( "Appearance" ),
		  Description( "Text alignment" )
		]
		public ContentAlignment TextAlignment
		{
			get { return m_TextAlignment; }
			set
			{
				if( m_TextAlignment != value )
				{
					m_TextAlignment = value;
					OnChanged();
				}
			}
		}

		private void OnChanged()
		{
			if( ChangedEvent != null )
				ChangedEvent( this, new ChangedEventArgs( ChangedTypes.ColumnChanged, this, null, null ) );
		}
	}
}

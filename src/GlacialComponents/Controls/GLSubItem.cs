/*
 * Holds one cell of a GlacialList row: its text, colors, image index and alignment, check and
 * selection state, a tag, an optional embedded control and several driver text fields. Most
 * appearance and state setters compare the new value with the stored one and raise ChangedEvent
 * only when it really changes. Parent, Tag, the sizes and the driver fields assign silently. The
 * Text getter reads through Parent, so while an embedded editor bound to this sub item is active,
 * callers see the editor's live text rather than the stored value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using System.Collections;
using System.Windows.Forms.Design;
using System.Drawing.Design;


namespace GlacialComponents.Controls
{
	/// <summary>
	/// Sub item is a class that is an attribute to an item.  This is the lowest level of the items. 
	/// This is found in an items collection SubItems. 
	/// </summary>
	/// 
	[TypeConverter(typeof(GLSubItemConverter)),
	   DesignTimeVisible(true)]
	public class GLSubItem
	{
        /// <summary>
        /// Hidden from the designer and from serialization; setting it raises no ChangedEvent, so
        /// writes here never notify listeners.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public  Rectangle          LastCellRect
            {
            get { return m_LastCellRect; }
            set { m_LastCellRect = value; }
            }


        /// <summary>
        /// Defaults are empty text, black text color, image index -1 and an all-zero rectangle for
        /// the last cell bounds.
        /// </summary>
        private string m_Text               = "";
		private Color  m_ForeColor          = Color.Black;
		private int    m_nImageIndex        = -1;
        private Rectangle m_LastCellRect    = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Backing store for AlririoSize; starts as an empty Size.
        /// </summary>
        private Size sAlririo_Size = new Size();

        /// <summary>
        /// Visible to the designer and serialized, yet its setter stores the value without
        /// comparison and without raising ChangedEvent.
        /// </summary>
        [
        Browsable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
       ]
        public Size AlririoSize
        {
            get
            {
                return this.sAlririo_Size;
            }
            set
            {
                this.sAlririo_Size = value;
            }
        }

		/// <summary>
		/// Raised by the guarded setters below; each raise site checks for null first, so with no
		/// subscribers a change is stored silently.
		/// </summary>
		public event ChangedEventHandler ChangedEvent;

		private bool                      m_bChecked        = false;
		private System.Windows.Forms.HorizontalAlignment m_ImageAlignment = System.Windows.Forms.HorizontalAlignment.Left;
        /// <summary>
        /// A parameterless Color is the default struct value, which equals Color.Empty, so no back
        /// color is set until one is assigned.
        /// </summary>
        private Color               m_BackColor       = new Color();
		private bool                      m_bSelected       = false;
		private Object                    m_Tag;
		private bool                      m_bForceText      = false;
		private Control                   m_Control;
		private GlacialList               m_Parent          = null;
		/// <summary>
		/// Created lazily by the EmbeddedControProperties getter; stays null until first read.
		/// </summary>
		private Hashtable                 m_EmbeddedControProperties;

        /// <summary>
        /// Driver fields start as String.Empty and are plain storage: their setters neither compare
        /// values nor raise ChangedEvent.
        /// </summary>
        private String m_sDriverTitle = String.Empty;
        private String m_sDriverVersion = String.Empty;
        private String m_sDriverOS = String.Empty;
        private String m_sDriverUD = String.Empty;
        private String m_sDriverSize = String.Empty;
        private bool m_bImportant = false;

		/// <summary>
		/// We an set this to true or false to check or uncheck the item in certain column.
		/// </summary>
		[
		   Description( "Item Check State" ),
		   Browsable( true ),
		   DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		]
		public bool                       Checked           
		{
			get 
			{ 
				return m_bChecked; 
			}
			
			set
			{	
				// Only a real change raises the event; assigning the current state again does
				// nothing.
				if( m_bChecked != value )
				{
					m_bChecked = value;
					// Listeners get SubItemChanged with this sub item as the last argument.
					if( ChangedEvent != null )
						ChangedEvent( this, new ChangedEventArgs( ChangedTypes.SubItemChanged, null, null, this ) );
				}
			}
		}

		[
		  Browsable( false ),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		]
		public GlacialList                Parent            
		{
			get 
			{ 
				return m_Parent; 
			}
			
			// Assigning Parent raises no event; the Text getter depends on it to find an active
			// embedded editor.
			set 
			{ 
				m_Parent = value; 
			}
		}

		[
		  Browsable( false ),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		]
		public Hashtable                  EmbeddedControProperties
		{
			get 
			{ 
				// The getter creates the table on first access, so callers never get null; there
				// is no setter, so the instance is replaced only by this lazy creation.
				if( m_EmbeddedControProperties == null ) 
					m_EmbeddedControProperties = new Hashtable();
				return m_EmbeddedControProperties; 
			}
		}
	
		/// <summary>
		/// We can choose to NOT display the control override coming from the column.
		/// </summary>
		[
		   Description( "We can choose to NOT display the control override coming from the column." ),
		   Browsable( true ),
		   Category( "Appearance" ),
		   DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		]
		public bool                       ForceText
		{
			get 
			{ 
				return m_bForceText; 
			}
			
			set
			{	
				if( m_bForceText != value )
				{
					m_bForceText = value;
					// Unlike the other appearance setters, this raise passes null where the others
					// pass this sub item.
					if( ChangedEvent != null )
						ChangedEvent( this, new ChangedEventArgs( ChangedTypes.SubItemChanged, null, null, null ) );
				}
			}
		}

		/// <summary>
		/// Embed control.
		/// </summary>
		
		[Description( "Embed control." ),
		Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		Category( "Control" )]
		
		public Control Control
		{
			get 
			{
				return m_Control; 
			}

			set 
			{
				// Assigning the same reference is a no-op, so it will not hide a control that was
				// later made visible.
				if( m_Control != value )
				{
					m_Control = value;
					// A newly assigned control is hidden at once; assigning null clears the
					// reference without touching the old control's visibility.
					if( m_Control != null )
						m_Control.Visible = false;
				}
			}
		}

		/// <summary>
		/// Index of image to display from imagelist.  This assumes that an imagelist exists.  If it does not, this will do nothing.
		/// </summary>
		[
		   Description( "Index of image to display from imagelist.  This assumes that an imagelist exists.  If it does not, this will do nothing." ),
		   Browsable( true ),
		   Category( "ImageIndex" ),
		   DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		]
		public int                        ImageIndex        
		{
			get 
			{ 
				return m_nImageIndex; 
			}
			
			set
			{	
				// Example: changing from -1 to 2 raises one SubItemChanged; assigning 2 again
				// raises nothing.
				if( m_nImageIndex != value )
				{
					m_nImageIndex = value;
					if( ChangedEvent != null )
						ChangedEvent( this, new ChangedEventArgs( ChangedTypes.SubItemChanged, null, null, this ) );
				}
			}
		}
		
		/// <summary>
		/// Image info for the sub item.
		/// </summary>
		[
		  Category( "Image" ),
		  Browsable( true ),
		  Description( "Image info for the sub item." ),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		]
		public System.Windows.Forms.HorizontalAlignment ImageAlignment 
		{
			get 
			{ 
				return m_ImageAlignment; 
			}
			
			set
			{
				// Same guard-then-notify pattern as ImageIndex.
				if( m_ImageAlignment != value )
				{
					m_ImageAlignment = value;
					if( ChangedEvent != null )
						ChangedEvent( this, new ChangedEventArgs( ChangedTypes.SubItemChanged, null, null, this ) );
				}
			}
		}
		
		/// <summary>
		/// Extra user information
		/// </summary>
		[
		  Browsable( false ),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		  Category( "Data" ),
		  Description( "Extra user information" )
		]
		public object                     Tag               
		{
			get 
			{ 
				return m_Tag; 
			}
			
			// Stored as given, with no event.
			set
			{	
				m_Tag = value; 
			}
		}
		
		/// <summary>
		/// Text
		/// </summary>
		[
		  Browsable( true ),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
		  Category( "Data" ),
		  Description( "Text" )
		]
		public string                     Text              
		{
			get 
			{ 
				// Both Parent and its active embedded control must exist before the editor is
				// consulted; otherwise the stored text is returned.
				if( Parent != null && Parent.ActivatedEmbeddedControl != null )
				{
					GLEmbeddedControl ctrl = (GLEmbeddedControl)Parent.ActivatedEmbeddedControl;
					// The reference comparison limits the redirect to an editor bound to this
					// exact sub item, so other cells in the list keep returning their stored text
					// during an edit.
					if( ctrl != null && ctrl.SubItem == this ) 
						return ctrl.GLReturnText();
				}
				return m_Text; 
			}
			
			set
			{
				// The comparison uses the stored m_Text, not the Text getter. Example: with "A"
				// stored and an active editor showing "B", assigning "A" raises nothing and the
				// getter still returns "B".
				if( m_Text != value )
				{
					m_Text = value;
					if( ChangedEvent != null )
						ChangedEvent( this, new ChangedEventArgs( ChangedTypes.SubItemChanged, null, null, this ) );
				}
			}
		}
		
		/// <summary>
		/// Color of the text
		/// </summary>
		[
		  Category( "Appearance" ),
		  Browsable( true ),
		  Description( "Color of the text" ),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		]
		public Color                      ForeColor         
		{
			get 
			{ 
				return m_ForeColor; 
			}
			
			set
			{
				// Color comparison is by value, so assigning an equal color raises no event.
				if( m_ForeColor != value )
				{
					m_ForeColor = value;
					if( ChangedEvent != null )
						ChangedEvent( this, new ChangedEventArgs( ChangedTypes.SubItemChanged, null, null, this ) );
				}
			}
		}
		
		/// <summary>
		/// Color of background
		/// </summary>

		[
	      Category( "Appearance" ),
		  Browsable( true ),
		  Description( "Color of background" ),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		]
		public Color                      BackColor         
		{
			get 
			{ 
				return m_BackColor; 
			}
			
			set
			{
				// Guarded like ForeColor; the first assignment of any non-empty color raises
				// SubItemChanged.
				if( m_BackColor != value )
				{
					m_BackColor = value;
					if( ChangedEvent != null )
						ChangedEvent( this, new ChangedEventArgs( ChangedTypes.SubItemChanged, null, null, this ) );
				}
			}
		}

		/// <summary>
		/// Sub item selection state.
		/// </summary>
		[
		  Category( "Appearance" ),
		  Browsable( false ),
		  Description( "Sub item selection state." ),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public bool                       Selected          
		{
			get 
			{ 
				return m_bSelected; 
			}
			
			set
			{	
				// Selection changes raise ItemChanged rather than SubItemChanged, still passing
				// this sub item as the last argument.
				if( m_bSelected != value )
				{
					m_bSelected = value;
					if( ChangedEvent != null )
						ChangedEvent( this, new ChangedEventArgs( ChangedTypes.ItemChanged, null, null, this ) );
				}
			}
		}

		/// <summary>
		/// Driver Title.
		/// </summary>
		[
		  Category( "Appearance" ),
		  Browsable( true ),
		  Description( "Driver Title." )
		]
		public string DriverTitle          
		{
			get 
			{ 
				return m_sDriverTitle; 
			}
			
			set
			{	
				// No null check, so null can be stored here and returned by the getter.
				m_sDriverTitle = value;
			}
		}
        
		/// <summary>
		/// Driver Version.
		/// </summary>
		[
		  Category( "Appearance" ),
		  Browsable( true ),
		  Description( "Driver Version." )
		]
		public string DriverVersion          
		{
			get 
			{ 
				return m_sDriverVersion; 
			}
			
			set
			{	
				m_sDriverVersion = value;
			}
		}

        /// <summary>
        /// Driver OS.
        /// </summary>
        [
          Category("Appearance"),
          Browsable(true),
          Description("Driver OS.")
        ]
        public string DriverOS
        {
            get
            {
                return m_sDriverOS;
            }

            set
            {
                // Plain storage like the other driver fields; no event, no validation.
                m_sDriverOS = value;
            }
        }

		/// <summary>
		/// Driver UpdateDate.
		/// </summary>
		[
		  Category( "Appearance" ),
		  Browsable( true ),
		  Description( "Driver UpdateDate." )
		]
		public string DriverUD          
		{
			get 
			{ 
				return m_sDriverUD; 
			}
			
			set
			{	
				// Held as a string, so no date parsing or format check takes place here.
				m_sDriverUD = value;
			}
		}
        
        /// <summary>
        /// Driver Size.
        /// </summary>
        [
          Category("Appearance"),
          Browsable(true),
          Description("Driver Size.")
        ]
        public string DriverSize
        {
            get
            {
                return m_sDriverSize;
            }

            set
            {
                // Kept as free text; no numeric conversion is done on set or get.
                m_sDriverSize = value;
            }
        }

        /// <summary>
        /// Driver Important.
        /// </summary>
        [
          Category("Appearance"),
          Browsable(true),
          Description("Driver Important.")
        ]
        public bool DriverImportant
        {
            get
            {
                return m_bImportant;
            }

            set
            {
                // Defaults to false and changes without notification.
                m_bImportant = value;
            }
        }
	}
}

/*
 * Carries what changed in a list control: the affected column, item and sub-item, plus the kind of
 * change. The three targets can be reassigned by handlers after construction, while the change
 * type is fixed by the constructor.
 */
using System;

namespace GlacialComponents.Controls{
	public class ChangedEventArgs : System.EventArgs{
		private GLColumn m_Column;
		private GLItem m_Item;
		private GLSubItem m_SubItem;
		private ChangedTypes m_ctType;

		public ChangedEventArgs(ChangedTypes ctType, GLColumn column, GLItem item, GLSubItem subItem){
			m_Column = column;
			m_Item = item;
			m_SubItem = subItem;
			m_ctType = ctType;
		}
		public GLColumn Column{
			get{
				return m_Column;	
			}
			set{
				m_Column = value;
			}
		}

		public GLItem Item{
			get{
				return m_Item;
			}
			set{
				m_Item = value;
			}
		}
		
		public GLSubItem SubItem{
			get{
				return m_SubItem;
			}
			set{
				m_SubItem = value;
			}
		}
		
		public ChangedTypes ChangedType{
			get{
				return m_ctType;
			}
		}

	}
}

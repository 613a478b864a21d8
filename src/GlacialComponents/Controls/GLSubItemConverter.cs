using System;
using System.ComponentModel;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// The type converter GLSubItem names for the form designer; nothing at run time converts
	/// sub items.
	/// </summary>
	public class GLSubItemConverter : TypeConverter
	{
	}
}

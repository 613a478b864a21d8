using System;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// Raised by columns, items and sub items when a property that is drawn changes.
	/// </summary>
	public delegate void ChangedEventHandler( object source, ChangedEventArgs e );
}

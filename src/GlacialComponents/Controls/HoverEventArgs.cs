using System;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// Arguments of the HoverEvent, which every list turns off (HoverEvents = false).
	/// </summary>
	public class HoverEventArgs : EventArgs
	{
	}
}

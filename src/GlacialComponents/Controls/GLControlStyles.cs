using System;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// Look of the list.
	/// </summary>
	public enum GLControlStyles
	{
		Normal,
		XP
	}
}

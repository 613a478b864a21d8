using System;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// Style of the grid lines (stored only).
	/// </summary>
	public enum GLGridLineStyles
	{
		gridNone,
		gridSolid
	}
}

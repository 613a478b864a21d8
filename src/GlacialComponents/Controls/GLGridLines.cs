using System;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// Which grid lines the list has (stored only).
	/// </summary>
	public enum GLGridLines
	{
		gridNone,
		gridHorizontal,
		gridVertical,
		gridBoth
	}
}

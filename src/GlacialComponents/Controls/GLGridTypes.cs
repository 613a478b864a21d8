using System;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// Where grid lines are drawn (stored only).
	/// </summary>
	public enum GLGridTypes
	{
		gridNormal,
		gridOnExists
	}
}

using System;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// How a column activates an embedded control (stored only).
	/// </summary>
	public enum GLActivatedEmbeddedTypes
	{
		None,
		UserType
	}
}

using System;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// An editor control that a sub item activates in place.
	/// </summary>
	public interface GLEmbeddedControl
	{
		GLSubItem SubItem { get; }

		string GLReturnText();
	}
}

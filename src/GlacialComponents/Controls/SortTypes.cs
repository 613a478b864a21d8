using System;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// Sort algorithm (stored only: rows always keep their insertion order).
	/// </summary>
	public enum SortTypes
	{
		None,
		InsertionSort
	}
}

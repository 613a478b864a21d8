using System;

namespace GlacialComponents.Controls
{
	/// <summary>
	/// What a ChangedEvent reports as changed.
	/// </summary>
	public enum ChangedTypes
	{
		ColumnChanged,
		ItemChanged,
		SubItemChanged,
		ItemCollectionChanged
	}
}

using System.Windows.Forms;

using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.Controls;

namespace Com.MelsaTo.FormsFramework.Utility
{
	/// <summary>
	/// Moves the current record of a bound DaltedorDataGridView; the grid-bound counterpart of
	/// ArrayNavigation.
	/// </summary>
	public static class DataGridViewNavigation
	{
		/// <summary>
		/// Moves the grid's currency position to the first, previous, next or last record. A move
		/// past either end, an unbound grid and an empty list leave the position as it is.
		/// </summary>
		public static void Navigate(NavigateEnumeration.NavigationType navigationType, DaltedorDataGridView grid)
		{
			if (grid == null || grid.DataSource == null || grid.BindingContext == null)
			{
				return;
			}
			BindingManagerBase manager = grid.BindingContext[grid.DataSource, grid.DataMember];
			int position = manager.Position;
			switch (navigationType)
			{
				case NavigateEnumeration.NavigationType.FIRST:
					position = 0;
					break;
				case NavigateEnumeration.NavigationType.PREVIOUS:
					position--;
					break;
				case NavigateEnumeration.NavigationType.NEXT:
					position++;
					break;
				case NavigateEnumeration.NavigationType.LAST:
					position = manager.Count - 1;
					break;
			}
			if (position >= 0 && position < manager.Count)
			{
				manager.Position = position;
			}
		}
	}
}

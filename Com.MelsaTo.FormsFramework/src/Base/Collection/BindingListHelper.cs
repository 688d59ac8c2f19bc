using System;
using System.ComponentModel;
using System.Windows.Forms;

using Com.MelsaTo.FormsFramework.Controls;

namespace Com.MelsaTo.FormsFramework.Base.Collection
{
	/// <summary>
	/// Turns the array a DaltedorDataGridView shows (GridData) into a binding list of the same
	/// element type and back, and opens or closes that list for adding and removing rows.
	/// </summary>
	public static class BindingListHelper
	{
		/// <summary>
		/// A BindingList of the array's element type holding its elements; null for a null array.
		/// </summary>
		public static IBindingList GetBindingList(Array array)
		{
			if (array == null)
			{
				return null;
			}
			Type listType = typeof(BindingList<>).MakeGenericType(array.GetType().GetElementType());
			IBindingList list = (IBindingList)Activator.CreateInstance(listType);
			foreach (object item in array)
			{
				list.Add(item);
			}
			return list;
		}

		/// <summary>
		/// The list's current elements as a new array of the original array's element type (of the
		/// list's item type when there was no array). Without a list the grid's data source is
		/// taken; without either the array is returned unchanged.
		/// </summary>
		public static Array GetArray(Array array, IBindingList list, DaltedorDataGridView grid)
		{
			if (list == null && grid != null)
			{
				list = grid.DataSource as IBindingList;
			}
			if (list == null)
			{
				return array;
			}
			Type itemType = array != null ? array.GetType().GetElementType() : ListBindingHelper.GetListItemType(list);
			Array result = Array.CreateInstance(itemType, list.Count);
			list.CopyTo(result, 0);
			return result;
		}

		/// <summary>
		/// Lets rows be added to and removed from the grid's list (a BindingList refuses Remove
		/// otherwise).
		/// </summary>
		public static void SetToEdit(DaltedorDataGridView grid)
		{
			SetAllowChanges(grid, true);
		}

		/// <summary>
		/// Closes the grid's list for adding and removing rows, so the grid shows no new row and
		/// ignores Delete; values stay editable.
		/// </summary>
		public static void SetToView(DaltedorDataGridView grid)
		{
			SetAllowChanges(grid, false);
		}

		private static void SetAllowChanges(DaltedorDataGridView grid, bool allow)
		{
			object list = grid.DataSource as IBindingList;
			if (list != null)
			{
				// Only lists with settable flags (BindingList<T>) are switched.
				foreach (string name in new string[] { "AllowNew", "AllowRemove" })
				{
					System.Reflection.PropertyInfo property = list.GetType().GetProperty(name);
					if (property != null && property.CanWrite)
					{
						property.SetValue(list, allow, null);
					}
				}
			}
		}
	}
}

namespace Com.MelsaTo.FormsFramework.Constants
{
	/// <summary>
	/// Enumerations of the record navigation.
	/// </summary>
	public static class NavigateEnumeration
	{
		/// <summary>
		/// Where the current index stands in the list.
		/// </summary>
		public enum PositionType
		{
			undefined,
			FIRST,
			LAST,
			FIRSTANDLAST,
			ELSE
		}

		/// <summary>
		/// Navigation command.
		/// </summary>
		public enum NavigationType
		{
			FIRST,
			PREVIOUS,
			NEXT,
			LAST
		}
	}
}

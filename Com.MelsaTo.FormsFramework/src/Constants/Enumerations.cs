namespace Com.MelsaTo.FormsFramework.Constants
{
	/// <summary>
	/// Framework-wide enumerations.
	/// </summary>
	public static class Enumerations
	{
		/// <summary>
		/// GUI version of the signed-in customer (LogonDto.guiVersion), or the forced layout.
		/// </summary>
		public enum GUI_Version
		{
			Undefined,
			Compact,
			Professional,
			Compact_Extended
		}

		/// <summary>
		/// Level of a message shown in a status label.
		/// </summary>
		public enum ErrorLevel
		{
			OK,
			Error
		}

		/// <summary>
		/// How closely a culture matches one of the available languages.
		/// </summary>
		public enum CultureMatch
		{
			None,
			Language,
			Neutral,
			Region
		}

		/// <summary>
		/// Part of the help to open.
		/// </summary>
		public enum Help_Action
		{
			help,
			index
		}

		/// <summary>
		/// Column names of the tables that fill code-list combo boxes.
		/// </summary>
		public enum ComboBoxColumn
		{
			Bezeichnung,
			Wert
		}
	}
}

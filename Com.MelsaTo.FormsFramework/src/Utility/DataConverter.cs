using System;
using System.ComponentModel;
using System.Globalization;

namespace Com.MelsaTo.FormsFramework.Utility
{
	/// <summary>
	/// Converts the value of a control into the type of the property it is bound to.
	/// </summary>
	public static class DataConverter
	{
		/// <summary>
		/// Null or empty input gives null; input that does not convert gives currentValue.
		/// Nullable types convert to their underlying type, enums from their name or number.
		/// </summary>
		public static object ConvertValueToPropertyType(Type propertyType, object value, object currentValue)
		{
			if (value == null || value == DBNull.Value || value.ToString().Length == 0)
			{
				return null;
			}
			Type type = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
			if (type.IsInstanceOfType(value))
			{
				return value;
			}
			try
			{
				if (type.IsEnum)
				{
					return Enum.Parse(type, value.ToString(), true);
				}
				if (value is string)
				{
					return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.CurrentCulture, (string)value);
				}
				return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
			}
			catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException || ex is OverflowException || ex.InnerException is FormatException)
			{
				return currentValue;
			}
		}
	}
}

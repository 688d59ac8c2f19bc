using System;
using System.Collections.Generic;

namespace Com.MelsaTo.FormsFramework.Constants
{
	/// <summary>
	/// Base of a message catalogue: T registers a text for each member of its message enums, and
	/// GetMessage returns the text of a member (its name where none is registered).
	/// </summary>
	public abstract class MessageConstantsAbstract<T> where T : MessageConstantsAbstract<T>, new()
	{
		private static Dictionary<Enum, string> m_messages;

		protected abstract void AddMessages(Dictionary<Enum, string> messages);

		public static string GetMessage(Enum key)
		{
			if (m_messages == null)
			{
				Dictionary<Enum, string> messages = new Dictionary<Enum, string>();
				new T().AddMessages(messages);
				m_messages = messages;
			}
			string message;
			return m_messages.TryGetValue(key, out message) ? message : key.ToString();
		}
	}
}

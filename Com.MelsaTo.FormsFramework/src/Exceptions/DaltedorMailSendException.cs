using System;

namespace Com.MelsaTo.FormsFramework.Exceptions
{
	/// <summary>
	/// A support mail could not be sent (MAPI or SMTP); the message says why.
	/// </summary>
	public class DaltedorMailSendException : Exception
	{
		public DaltedorMailSendException(string message) : base(message)
		{
		}
	}
}

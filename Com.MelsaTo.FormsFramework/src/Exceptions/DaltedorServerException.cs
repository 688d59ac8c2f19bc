using System;

namespace Com.MelsaTo.FormsFramework.Exceptions
{
	/// <summary>
	/// An error reported by the server, with the server's stack trace.
	/// </summary>
	public class DaltedorServerException : Exception
	{
		private string m_serverStack;

		public DaltedorServerException(string message, string stack) : base(message)
		{
			m_serverStack = stack;
		}

		public override string StackTrace
		{
			get { return m_serverStack ?? base.StackTrace; }
		}
	}

	/// <summary>
	/// The server has no valid licence key for the customer.
	/// </summary>
	public class DaltedorServerLicenseMissingException : DaltedorServerException
	{
		public DaltedorServerLicenseMissingException(string message, string stack) : base(message, stack) { }
	}

	/// <summary>
	/// The user is a connect user and may not sign in to the client.
	/// </summary>
	public class DaltedorServerConnectUserException : DaltedorServerException
	{
		public DaltedorServerConnectUserException(string message, string stack) : base(message, stack) { }
	}

	/// <summary>
	/// Customer, user or password are wrong.
	/// </summary>
	public class DaltedorServerBadCredentialsException : DaltedorServerException
	{
		public DaltedorServerBadCredentialsException(string message, string stack) : base(message, stack) { }
	}

	/// <summary>
	/// The server cannot be reached.
	/// </summary>
	public class DaltedorServerNotAvailableException : DaltedorServerException
	{
		public DaltedorServerNotAvailableException(string message, string stack) : base(message, stack) { }
	}

	/// <summary>
	/// The proxy refused or failed the connection.
	/// </summary>
	public class DaltedorServerProxyException : DaltedorServerException
	{
		public DaltedorServerProxyException(string message, string stack) : base(message, stack) { }
	}
}

/*
 * Stand-in for WSE 3.0's ResponseProcessingException (Microsoft.Web.Services3 is served by no
 * registry): the exception raised when a SOAP response could not be processed, carrying the
 * response document that ManagerBase logs.
 */
using System;
using System.Xml;

namespace Microsoft.Web.Services3
{
	public class ResponseProcessingException : Exception
	{
		public ResponseProcessingException(string message, XmlDocument response) : base(message)
		{
			Response = response;
		}

		public XmlDocument Response { get; private set; }
	}
}

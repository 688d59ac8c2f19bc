/*
 * Gives web service managers one shared way to log exceptions. Error builds a single framed text
 * block and writes it through DaltedorTrace as an error, with ProcessException adding a description for
 * each exception type and recursing into inner exceptions. The static fields are set once in the
 * static constructor and shared by all derived managers.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.IO; //Für das verwenden des Streams
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Text;
using Com.MelsaTo;

using Com.MelsaTo.FrameworkCommon.Utility;
using System.Windows.Forms;

namespace Com.MelsaTo.FrameworkCommon.WebService.Manager
{
	/// <summary>
	/// Summary description for ManagerBase.
	/// </summary>
	public abstract class ManagerBase
	{
		protected static readonly int m_MaxRetry;
		protected static int m_errorCounter;

		static ManagerBase()
		{
			m_MaxRetry = 5;
			m_errorCounter = 0;
		}

		protected static void Error(Exception e) {			
			StringBuilder message = new StringBuilder();
			message.Append("****** Exception Raised ******");
			// For this exception type, the raw XML of the received response is added right after
			// the header.
			if(e is Microsoft.Web.Services3.ResponseProcessingException) {
				message.Append(((Microsoft.Web.Services3.ResponseProcessingException)e).Response.OuterXml);
			}

			ProcessException(e, message);
			
			message.Append("******************************");

			DaltedorTrace.WriteLineError(typeof(ManagerBase), message.ToString());
		}
		
		private static void ProcessException(Exception e, StringBuilder sb)
		{
			if (e != null)
			{
				if (e is WebException)
				{
					WebException webExc = e as WebException;
					if (webExc.Response != null)
					{
						WebResponse response = webExc.Response;
						// For a WebException with a readable response, only the response body is
						// logged, decoded as UTF-8. The check below skips the message, inner
						// exceptions and stack trace for every WebException.
						Stream respStream = response.GetResponseStream();
						if (respStream.CanRead)
						{
							string responseString = new StreamReader(respStream, System.Text.Encoding.UTF8).ReadToEnd();
							sb.Append("Web Exception Occured: " + responseString);
						}
						else
						{
							sb.Append("Web Exception Occured: " + e.ToString());
						}
					}
					else
					{
						sb.Append("Web Exception Occured: " + e.ToString());
					}
				}
				else if (e is System.Web.Services.Protocols.SoapException)
				{
					System.Web.Services.Protocols.SoapException soapExc = e as System.Web.Services.Protocols.SoapException;

					sb.Append("System.Web.Services.Protocols.SoapException:");
					sb.Append(Environment.NewLine);
					// The SOAP branch ends with 'Message: ', and the shared step below completes
					// it with e.Message.
					sb.Append("SOAP-Fault code: " + soapExc.Code.ToString());
					sb.Append(Environment.NewLine);
					sb.Append("Message: ");
				}
				else
				{
					sb.Append(e.GetType().FullName);
					sb.Append(": ");
				}

				if (!(e is WebException))
				{
					sb.Append(e.Message);

					if (e.InnerException != null)
					{
						sb.Append(" ---> ");
						// Inner exceptions are described inline by the same method. A chain of
						// three exceptions produces two end markers, and each stack trace follows
						// the text of its inner exceptions.
						ProcessException(e.InnerException, sb);
						sb.Append(Environment.NewLine);
						sb.Append("--- End of Inner Exception ---");
					}

					// Stack dump
					if (e.StackTrace != null)
					{
						sb.Append(Environment.NewLine);
						sb.Append(e.StackTrace);
					}
				}
			}
		}
	}
}

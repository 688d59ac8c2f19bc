/*
 * Stand-in for the server's database and front door: loads ServerData.xml (beside this assembly)
 * once per process and keeps all changes in memory; answers "unreachable" for every host that is
 * not this machine, and HTTP 401 for credentials the data does not know. No network is used.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Web.Services.Protocols;
using System.Xml;
using Com.MelsaTo.FrameworkCommon.Constants;

[assembly: InternalsVisibleTo("Com.MelsaTo.Tests")]

namespace Com.MelsaTo.WebService.StandIn
{
	internal static class ServerData
	{
		internal static readonly object Sync = new object();
		private static XmlDocument m_doc;

		/// <summary>
		/// Billing stand-in: orders stay unpaid unless test code sets this. Tests only.
		/// </summary>
		internal static bool Paid;

		/// <summary>The data's root element; callers hold Sync.</summary>
		internal static XmlElement Root
		{
			get
			{
				if (m_doc == null)
				{
					// CodeBase, not Location: a test runner may run a shadow copy of this assembly.
					string file = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ServerData).Assembly.CodeBase).LocalPath), "ServerData.xml");
					if (!File.Exists(file))
						file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerData.xml");
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.Load(file);
					m_doc = doc;
				}
				return m_doc.DocumentElement;
			}
		}

		/// <summary>
		/// Throws as an unreachable server does unless the url's host is localhost, 127.0.0.1 or ::1
		/// (scheme, port and path allowed).
		/// </summary>
		internal static void Reach(string url)
		{
			string host = (url ?? "").Trim();
			int i = host.IndexOf("://");
			if (i >= 0)
				host = host.Substring(i + 3);
			i = host.IndexOf('/');
			if (i >= 0)
				host = host.Substring(0, i);
			if (host.StartsWith("["))
				host = host.Substring(1, Math.Max(host.IndexOf(']') - 1, 0));
			else if (host.IndexOf(':') >= 0 && host.IndexOf(':') == host.LastIndexOf(':'))
				host = host.Substring(0, host.IndexOf(':'));
			host = host.ToLowerInvariant();
			if (host != "localhost" && host != "127.0.0.1" && host != "::1")
				throw new WebException("Unable to connect to the remote server <" + url + ">", new SocketException(10061), WebExceptionStatus.ConnectFailure, null);
		}

		/// <summary>
		/// The user element that LogonCredentials name (its parent is the customer), or HTTP 401.
		/// </summary>
		internal static XmlElement SignIn()
		{
			XmlElement customer = Find(Root, "customer", "number", LogonCredentials.WSLogonCustomer);
			XmlElement user = customer == null ? null : Find(customer, "user", "name", LogonCredentials.WSLogonUserName);
			bool ok = user != null && user.GetAttribute("password").Length > 0 && user.GetAttribute("password") == LogonCredentials.WSLogonPassword;
			if (ok && LogonCredentials.Authenticated)
			{
				ok = false;
				foreach (XmlElement m in customer.GetElementsByTagName("mandant"))
					ok |= string.Equals(m.GetAttribute("number"), LogonCredentials.WSLogonMandant, StringComparison.OrdinalIgnoreCase);
			}
			if (!ok)
				throw new WebException("The request failed with HTTP status 401: Unauthorized.", null, WebExceptionStatus.ProtocolError, null);
			return user;
		}

		/// <summary>The first child element of that name whose attribute has that value.</summary>
		internal static XmlElement Find(XmlElement parent, string name, string attribute, string value)
		{
			foreach (XmlNode n in parent.ChildNodes)
			{
				XmlElement e = n as XmlElement;
				if (e != null && e.Name == name && e.GetAttribute(attribute) == value)
					return e;
			}
			return null;
		}

		/// <summary>The element's attribute, or the root's one as the default.</summary>
		internal static string Attr(XmlElement e, string attribute)
		{
			return e.HasAttribute(attribute) ? e.GetAttribute(attribute) : Root.GetAttribute(attribute);
		}

		/// <summary>The server's answer to a request it refuses (a SOAP fault).</summary>
		internal static SoapException Fault(string message)
		{
			return new SoapException(message, SoapException.ServerFaultCode);
		}

		/// <summary>Appends to a text file in the user folder and traces it.</summary>
		internal static void Note(string fileName, string text)
		{
			Trace.WriteLine("Server stand-in: " + text);
			Directory.CreateDirectory(ApplicationConstants.m_ApplicationPath);
			File.AppendAllText(Path.Combine(ApplicationConstants.m_ApplicationPath, fileName), DateTime.Now.ToString("s") + " " + text + Environment.NewLine);
		}
	}
}

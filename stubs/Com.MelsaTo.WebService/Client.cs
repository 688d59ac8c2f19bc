/*
 * Stand-in for the client side of the server's library: the factory that hands out service
 * proxies, the retry rule and the credentials they carry. The proxies are the in-process services
 * in StandIn/, which do the server's work on ServerData.xml.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Com.MelsaTo.Configuration;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.WebService.AdminService;
using Com.MelsaTo.WebService.ConnectionVerifyService;
using Com.MelsaTo.WebService.LogonService;
using Com.MelsaTo.WebService.OdmService;
using Com.MelsaTo.WebService.StandIn;
using Com.MelsaTo.WebService.UpdateService;

namespace Com.MelsaTo.WebService
{
	/// <summary>
	/// Hands out one proxy per service interface and keeps it until DisposeServices. A proxy takes
	/// its endpoint when it is built: the Host of the user config (Config.GetServicePath), for
	/// IOdmService OnDemandCredentials.WSOnDemandUrl.
	/// </summary>
	public class ServiceFactory
	{
		private static readonly ServiceFactory m_instance = new ServiceFactory();
		private readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();

		public static ServiceFactory Instance()
		{
			return m_instance;
		}

		public object GetWebService(Type serviceInterface)
		{
			return GetWebService(serviceInterface, false);
		}

		/// <summary>
		/// newProxy true builds the proxy anew, so it reads the settings that were just saved (the
		/// connection test), and keeps it in place of the old one.
		/// </summary>
		public object GetWebService(Type serviceInterface, bool newProxy)
		{
			lock (m_services)
			{
				object service;
				if (newProxy || !m_services.TryGetValue(serviceInterface, out service))
				{
					service = Create(serviceInterface);
					m_services[serviceInterface] = service;
				}
				return service;
			}
		}

		public void DisposeServices()
		{
			lock (m_services)
			{
				m_services.Clear();
			}
		}

		private static object Create(Type serviceInterface)
		{
			if (serviceInterface == typeof(IOdmService))
				return new OdmServer(OnDemandCredentials.WSOnDemandUrl);

			string url = Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName, false).GetServicePath();
			if (serviceInterface == typeof(ILogonBaseService))
				return new LogonServer(url);
			if (serviceInterface == typeof(IConnectionVerifyService))
				return new ConnectionVerifyServer(url);
			if (serviceInterface == typeof(IAdminBaseService))
				return new AdminServer(url);
			if (serviceInterface == typeof(IUpdateService))
				return new UpdateServer(url);
			throw new ArgumentException("Kein Web-Service für " + serviceInterface);
		}
	}

	public static class ConnectionHelper
	{
		/// <summary>
		/// True for network failures that may pass when tried again (server not reached, timeouts,
		/// dropped connections); false for everything the server answered, such as HTTP 401.
		/// </summary>
		public static bool RetryException(Exception e)
		{
			WebException we = e as WebException;
			if (we == null)
				return e is SocketException || e is TimeoutException;

			switch (we.Status)
			{
				case WebExceptionStatus.ConnectFailure:
				case WebExceptionStatus.Timeout:
				case WebExceptionStatus.ConnectionClosed:
				case WebExceptionStatus.KeepAliveFailure:
				case WebExceptionStatus.ReceiveFailure:
				case WebExceptionStatus.SendFailure:
				case WebExceptionStatus.PipelineFailure:
					return true;
				default:
					return false;
			}
		}
	}

	/// <summary>
	/// The signed-in user; every service but the connection test and the ODM service checks it on
	/// each call. Authenticated (set once a mandant is chosen) makes the mandant part of the check.
	/// </summary>
	public static class LogonCredentials
	{
		public static string WSLogonCustomer { get; set; }
		public static string WSLogonUserName { get; set; }
		public static string WSLogonPassword { get; set; }
		public static string WSLogonMandant { get; set; }
		public static bool Authenticated { get; set; }
	}

	public static class OnDemandCredentials
	{
		/// <summary>Endpoint of IOdmService (the product config's ondemand url).</summary>
		public static string WSOnDemandUrl { get; set; }
	}
}

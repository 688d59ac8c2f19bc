/*
 * Stand-in for the server's five services, run in process on ServerData.xml: sign-in (whose
 * licence check always refuses), connection test, admin (user, error reports, transactions, price
 * lists, orders that stay unpaid), ODM (registration and activation) and updates (packages signed
 * with the stand-in's key, help files).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Com.MelsaTo.WebService.AdminService;
using Com.MelsaTo.WebService.ConnectionVerifyService;
using Com.MelsaTo.WebService.LogonService;
using Com.MelsaTo.WebService.OdmService;
using Com.MelsaTo.WebService.UpdateService;

namespace Com.MelsaTo.WebService.StandIn
{
	/// <summary>A proxy bound to the endpoint it was built with.</summary>
	internal abstract class ServerBase
	{
		private readonly string m_url;

		protected ServerBase(string url)
		{
			m_url = url;
		}

		/// <summary>
		/// One request: reach the host, check the sign-in (work gets the user element, or null
		/// when signIn is false) and work on the data under its lock.
		/// </summary>
		protected T Call<T>(bool signIn, Func<XmlElement, T> work)
		{
			ServerData.Reach(m_url);
			lock (ServerData.Sync)
			{
				return work(signIn ? ServerData.SignIn() : null);
			}
		}

		protected static XmlElement Customer(XmlElement user)
		{
			return (XmlElement)user.ParentNode;
		}

		protected static DateTime? Date(XmlElement e, string attribute)
		{
			return e.HasAttribute(attribute) ? DateTime.ParseExact(e.GetAttribute(attribute), "yyyy-MM-dd", CultureInfo.InvariantCulture) : (DateTime?)null;
		}
	}

	internal class ConnectionVerifyServer : ServerBase, IConnectionVerifyService
	{
		public ConnectionVerifyServer(string url) : base(url) { }

		public bool verifyConnection()
		{
			return Call(false, u => true);
		}
	}

	internal class LogonServer : ServerBase, ILogonBaseService
	{
		public LogonServer(string url) : base(url) { }

		public LogonDto logonWithLanguage(string twoLetterIsoLanguageName)
		{
			return Call(true, user =>
			{
				XmlElement customer = Customer(user);
				List<MandantDto> mandants = new List<MandantDto>();
				foreach (XmlElement m in customer.GetElementsByTagName("mandant"))
					mandants.Add(new MandantDto { number = m.GetAttribute("number"), name = m.GetAttribute("name") });

				LogonDto logon = new LogonDto();
				logon.aspHosted = customer.GetAttribute("aspHosted") == "true";
				logon.canOrderTransactions = customer.GetAttribute("canOrderTransactions") == "true";
				logon.aesEmailSupport = ServerData.Attr(customer, "supportEmail");
				logon.aesEmailFeedback = ServerData.Attr(customer, "feedbackEmail");
				logon.partnerEmailSupport = customer.GetAttribute("partnerSupportEmail");
				logon.partnerEmailFeedback = customer.GetAttribute("partnerFeedbackEmail");
				logon.customerType = int.Parse(ServerData.Attr(customer, "type"));
				logon.guiVersion = ServerData.Attr(customer, "guiVersion");
				logon.mandantDtoList = mandants.ToArray();
				// The licence server's stand-in grants no licence, so no plugin is licensed.
				logon.licenceDto = new LicenceDto { pluginDtoList = new LicencePluginDto[0], pluginExceptionDtoList = new PluginExceptionDto[0] };
				logon.hasValidLicenceKey = false;
				logon.exceptionDto = new ExceptionDto { message = "Für den Kunden " + customer.GetAttribute("number") + " ist kein gültiger Lizenzschlüssel hinterlegt.", stack = "" };
				return logon;
			});
		}

		public void logoff()
		{
			Call<object>(true, u => null);
		}

		public ExceptionDto saveLicenceKey(string licenceKey)
		{
			// Refuses every key: the licence server's stand-in never grants a licence.
			return Call(true, u => new ExceptionDto { message = "Der Lizenzschlüssel ist ungültig.", stack = "" });
		}
	}

	internal class AdminServer : ServerBase, IAdminBaseService
	{
		/// <summary>The error reports received by this process (also in ClientErrors.log).</summary>
		internal static readonly List<ErrorDto> ClientErrors = new List<ErrorDto>();

		public AdminServer(string url) : base(url) { }

		public ErrorDto createClientError(ErrorDto error)
		{
			return Call(true, user =>
			{
				ClientErrors.Add(error);
				ServerData.Note("ClientErrors.log", "Fehlerbericht von " + Customer(user).GetAttribute("number") + "/" + user.GetAttribute("name") + ": " + error.text + Environment.NewLine + error.stacktrace);
				return error;
			});
		}

		public PluginTransactionDto getPluginTransaction(string pluginId)
		{
			return Call(true, user =>
			{
				XmlElement t = ServerData.Find(Customer(user), "transactions", "plugin", pluginId);
				return t == null ? null : new PluginTransactionDto { totalTransactions = long.Parse(t.GetAttribute("total")), usedTransactions = long.Parse(t.GetAttribute("used")) };
			});
		}

		public UserDto getUser()
		{
			return Call(true, user => new UserDto
			{
				email = user.GetAttribute("email"),
				ldapAuth = user.HasAttribute("ldap") ? int.Parse(user.GetAttribute("ldap")) : (int?)null
			});
		}

		public void removeUserFromCache()
		{
			// The stand-in keeps no user cache.
			Call<object>(true, u => null);
		}

		public TransactionPriceListDto getPriceList(string plugin)
		{
			return Call(true, user =>
			{
				XmlElement customer = Customer(user);
				XmlElement list = ServerData.Find(ServerData.Root, "priceList", "plugin", plugin);
				TransactionPriceListDto dto = new TransactionPriceListDto();
				dto.custName = customer.GetAttribute("name");
				dto.custStrasseHausNr = customer.GetAttribute("street");
				dto.custPlzOrt = customer.GetAttribute("zip");
				dto.custOrt = customer.GetAttribute("city");
				dto.custLand = customer.GetAttribute("country");
				List<TransactionPriceDto> prices = new List<TransactionPriceDto>();
				if (list == null)
					dto.errorHintText = "Für das Plugin " + plugin + " gibt es keine Preisliste.";
				else
				{
					foreach (XmlElement p in list.GetElementsByTagName("price"))
						prices.Add(new TransactionPriceDto { amount = int.Parse(p.GetAttribute("amount")), name = p.GetAttribute("name"), netPrice = decimal.Parse(p.GetAttribute("netPrice"), CultureInfo.InvariantCulture), itemNo = p.GetAttribute("itemNo") });
					dto.partner = list.GetAttribute("partner");
					dto.partnerName = list.GetAttribute("partnerName");
					dto.type = list.GetAttribute("type");
					dto.productGroup = list.GetAttribute("productGroup");
					dto.validFrom = Date(list, "validFrom");
					dto.validTo = Date(list, "validTo");
					dto.agbLink = list.GetAttribute("agbLink");
					dto.aspNutzungLink = list.GetAttribute("aspNutzungLink");
					if (customer.GetAttribute("canOrderTransactions") != "true")
						dto.errorHintText = "Ihr Vertrag sieht keine Bestellung von Transaktionen vor.";
				}
				dto.priceDtoList = prices.ToArray();
				return dto;
			});
		}

		public OrderResultDto orderTransactions(OrderDto orderDto)
		{
			return Call(true, user =>
			{
				XmlElement customer = Customer(user);
				XmlElement list = orderDto == null ? null : ServerData.Find(ServerData.Root, "priceList", "plugin", orderDto.plugin);
				XmlElement price = list == null ? null : ServerData.Find(list, "price", "amount", orderDto.productValue.ToString(CultureInfo.InvariantCulture));
				if (price == null || customer.GetAttribute("canOrderTransactions") != "true")
					return new OrderResultDto { result = 0, errorHintText = "Dieses Transaktionspaket kann nicht bestellt werden." };
				if (!ServerData.Paid)
					return new OrderResultDto { result = 0, errorHintText = "Die Bestellung wurde nicht ausgeführt: die Zahlung wurde nicht bestätigt." };

				XmlElement t = ServerData.Find(customer, "transactions", "plugin", orderDto.plugin);
				if (t == null)
				{
					t = (XmlElement)customer.AppendChild(customer.OwnerDocument.CreateElement("transactions"));
					t.SetAttribute("plugin", orderDto.plugin);
					t.SetAttribute("total", "0");
					t.SetAttribute("used", "0");
				}
				t.SetAttribute("total", (long.Parse(t.GetAttribute("total")) + orderDto.productValue).ToString(CultureInfo.InvariantCulture));
				return new OrderResultDto { result = 1, errorHintText = "Vielen Dank! " + orderDto.productValue + " Transaktionen wurden gutgeschrieben." };
			});
		}
	}

	internal class OdmServer : ServerBase, IOdmService
	{
		public OdmServer(string url) : base(url) { }

		/// <summary>
		/// The plugin that the partner offers under that name or id (the order form knows only the
		/// licence's plugin ids), or null.
		/// </summary>
		private static XmlElement OfferedPlugin(string partnerNo, string pluginName)
		{
			foreach (XmlElement p in ServerData.Root.GetElementsByTagName("plugin"))
				if (p.GetAttribute("partner") == partnerNo && (p.GetAttribute("name") == pluginName || p.GetAttribute("id") == pluginName))
					return p;
			return null;
		}

		public PluginSpec getPluginDetails(string partnerNo, string pluginName)
		{
			return Call(false, u => OfferedPlugin(partnerNo, pluginName) == null ? null : new PluginSpec());
		}

		public void order(string partnerNo, ProductOrder productOrderDto)
		{
			Call<object>(false, u =>
			{
				if (!ServerData.Paid)
					throw ServerData.Fault("Die Bestellung wurde nicht ausgeführt: die Zahlung wurde nicht bestätigt.");
				ServerData.Note("Orders.log", "Bestellung über Partner " + partnerNo + " angenommen.");
				return null;
			});
		}

		public CustomerDetails getCustomerDetails(string partnerNo, string daltedorCustomerNo)
		{
			return Call(false, u => ServerData.Find(ServerData.Root, "customer", "number", daltedorCustomerNo) == null ? null : new CustomerDetails());
		}

		public Plugin[] getPlugins(string partnerNo, bool onlyRegistrable)
		{
			return Call(false, u =>
			{
				List<Plugin> plugins = new List<Plugin>();
				foreach (XmlElement p in ServerData.Root.GetElementsByTagName("plugin"))
					if (p.GetAttribute("partner") == partnerNo && (!onlyRegistrable || p.GetAttribute("register") == "true"))
						plugins.Add(new Plugin { name = p.GetAttribute("name") });
				return plugins.ToArray();
			});
		}

		/// <summary>
		/// Keeps the registration in the data and issues its activation code, which the real
		/// server mails: here it goes to ActivationCodes.txt in the user folder and to the trace.
		/// </summary>
		public void register(string partnerNo, string pluginName, RegistrationDetails registrationDto)
		{
			Call<object>(false, u =>
			{
				XmlElement plugin = OfferedPlugin(partnerNo, pluginName);
				if (plugin == null || plugin.GetAttribute("register") != "true")
					throw ServerData.Fault("Das Plugin " + pluginName + " kann nicht online registriert werden.");
				RegistrationDetails r = registrationDto;
				if (r == null || string.IsNullOrEmpty(r.loginName) || string.IsNullOrEmpty(r.password) || r.company == null || string.IsNullOrEmpty(r.company.name) || r.person == null)
					throw ServerData.Fault("Die Registrierung ist unvollständig.");

				byte[] random = new byte[8];
				new RNGCryptoServiceProvider().GetBytes(random);
				StringBuilder code = new StringBuilder();
				foreach (byte b in random)
					code.Append("ABCDEFGHJKLMNPQRSTUVWXYZ23456789"[b % 32]);
				code.Insert(4, '-');

				XmlElement reg = (XmlElement)ServerData.Root.AppendChild(ServerData.Root.OwnerDocument.CreateElement("registration"));
				reg.SetAttribute("code", code.ToString());
				reg.SetAttribute("partner", partnerNo);
				reg.SetAttribute("plugin", plugin.GetAttribute("id"));
				reg.SetAttribute("company", r.company.name);
				reg.SetAttribute("login", r.loginName);
				reg.SetAttribute("password", r.password);
				reg.SetAttribute("email", r.person.email ?? "");
				ServerData.Note("ActivationCodes.txt", "Aktivierungs-Code für " + r.loginName + " (" + r.company.name + ", " + r.person.email + "): " + code);
				return null;
			});
		}

		/// <summary>
		/// Turns a registration's code into an account (a test customer with one user and one
		/// mandant) and tells where and as whom to sign in.
		/// </summary>
		public LoginDetails activate(string partnerNo, string activationCode)
		{
			return Call(false, u =>
			{
				XmlElement root = ServerData.Root;
				XmlElement reg = ServerData.Find(root, "registration", "code", (activationCode ?? "").Trim().ToUpperInvariant());
				if (reg == null || reg.GetAttribute("partner") != partnerNo)
					throw ServerData.Fault("Der Aktivierungs-Code ist ungültig.");

				if (!reg.HasAttribute("customer"))
				{
					long number = 0;
					foreach (XmlElement c in root.GetElementsByTagName("customer"))
						number = Math.Max(number, long.Parse(c.GetAttribute("number")));
					XmlDocument doc = root.OwnerDocument;
					XmlElement customer = (XmlElement)root.AppendChild(doc.CreateElement("customer"));
					customer.SetAttribute("number", (number + 1).ToString(CultureInfo.InvariantCulture));
					customer.SetAttribute("type", "1");
					customer.SetAttribute("name", reg.GetAttribute("company"));
					XmlElement user = (XmlElement)customer.AppendChild(doc.CreateElement("user"));
					user.SetAttribute("name", reg.GetAttribute("login"));
					user.SetAttribute("password", reg.GetAttribute("password"));
					user.SetAttribute("email", reg.GetAttribute("email"));
					XmlElement mandant = (XmlElement)customer.AppendChild(doc.CreateElement("mandant"));
					mandant.SetAttribute("number", "01");
					mandant.SetAttribute("name", reg.GetAttribute("company"));
					reg.SetAttribute("customer", customer.GetAttribute("number"));
				}
				return new LoginDetails { url = root.GetAttribute("host"), username = reg.GetAttribute("login"), customerLoginNumber = reg.GetAttribute("customer") };
			});
		}
	}

	internal class UpdateServer : ServerBase, IUpdateService
	{
		public UpdateServer(string url) : base(url) { }

		private static XmlElement Help(string pluginId, string language, bool isCompact)
		{
			foreach (XmlElement h in ServerData.Root.GetElementsByTagName("help"))
				if (h.GetAttribute("plugin") == pluginId && h.GetAttribute("lang") == language && h.GetAttribute("compact") == (isCompact ? "true" : "false"))
					return h;
			return null;
		}

		public ClientHelpPluginDto getClientHelp(string pluginId, string twoLetterISOLanguageName, bool isCompact)
		{
			return Call(true, u =>
			{
				XmlElement h = Help(pluginId, twoLetterISOLanguageName, isCompact);
				return h == null ? null : new ClientHelpPluginDto
				{
					clientHelpFile = Encoding.UTF8.GetBytes(h.InnerText),
					clientHelpVersionFile = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?><properties><entry key=\"Version\">" + h.GetAttribute("version") + "</entry></properties>")
				};
			});
		}

		public bool isNewClientHelpAvailable(string pluginId, long clientHelpVersion, string twoLetterISOLanguageName, bool isCompact)
		{
			return Call(true, u =>
			{
				XmlElement h = Help(pluginId, twoLetterISOLanguageName, isCompact);
				return h != null && long.Parse(h.GetAttribute("version")) > clientHelpVersion;
			});
		}

		public UpdateInfo checkForClientModuleUpdateViaId(CLIENT_UPDATE_ID id, string version)
		{
			return Call(true, u =>
			{
				XmlElement p = ServerData.Find(ServerData.Root, "update", "id", id.ToString());
				if (p == null)
					return new UpdateInfo { clientUpdate = false, version = version };
				return new UpdateInfo { clientUpdate = Compare(p.GetAttribute("version"), version) > 0, version = p.GetAttribute("version") };
			});
		}

		/// <summary>Compares dotted versions part by part; missing or unreadable parts count 0.</summary>
		private static int Compare(string a, string b)
		{
			string[] x = (a ?? "").Split('.'), y = (b ?? "").Split('.');
			for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
			{
				long p, q;
				long.TryParse(i < x.Length ? x[i] : "0", out p);
				long.TryParse(i < y.Length ? y[i] : "0", out q);
				if (p != q)
					return p.CompareTo(q);
			}
			return 0;
		}

		/// <summary>
		/// Zips the package's files from the data and signs the zip with the stand-in's private key
		/// (the RSAKeyValue in the data; publicNet.xml holds its public half).
		/// </summary>
		public SignedFile getNewClientVersionZipFileViaId(CLIENT_UPDATE_ID id)
		{
			return Call(true, u =>
			{
				XmlElement p = ServerData.Find(ServerData.Root, "update", "id", id.ToString());
				if (p == null)
					throw ServerData.Fault("Für " + id + " gibt es kein Update.");

				MemoryStream zip = new MemoryStream();
				using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
				{
					foreach (XmlElement f in p.GetElementsByTagName("file"))
					{
						using (StreamWriter w = new StreamWriter(archive.CreateEntry(f.GetAttribute("name")).Open(), new UTF8Encoding(false)))
							w.Write(f.InnerText);
					}
				}
				byte[] data = zip.ToArray();

				using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
				{
					rsa.FromXmlString(ServerData.Root["RSAKeyValue"].OuterXml);
					return new SignedFile { data = data, signature = rsa.SignData(data, "SHA1") };
				}
			});
		}
	}
}

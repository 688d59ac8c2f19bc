/*
 * Stand-in for the generated client types of the server's ODM service (online registration,
 * activation and product orders); StandIn/Services.cs answers them.
 */
namespace Com.MelsaTo.WebService.OdmService
{
	public interface IOdmService
	{
		PluginSpec getPluginDetails(string partnerNo, string pluginName);
		void order(string partnerNo, ProductOrder productOrderDto);
		CustomerDetails getCustomerDetails(string partnerNo, string daltedorCustomerNo);
		/// <summary>onlyRegistrable true: only the plugins open for online registration.</summary>
		Plugin[] getPlugins(string partnerNo, bool onlyRegistrable);
		void register(string partnerNo, string pluginName, RegistrationDetails registrationDto);
		LoginDetails activate(string partnerNo, string activationCode);
	}

	public class PluginSpec
	{
	}

	/// <summary>The DTO of an order (not the order form).</summary>
	public class ProductOrder
	{
	}

	public class CustomerDetails
	{
	}

	public class Plugin
	{
		public string name;
	}

	public class RegistrationDetails
	{
		public string locale;
		public Company company;
		public Person person;
		public string loginName;
		public string password;
	}

	public class Company
	{
		public string name;
		public string address;
		public string zip;
		public string city;
		public string country;
	}

	public class Person
	{
		public string name;
		public string firstname;
		public ContactTitle title;
		public string email;
		public string phone;
	}

	public enum ContactTitle
	{
		Herr,
		Frau
	}

	public class LoginDetails
	{
		/// <summary>The host to sign in at.</summary>
		public string url;
		public string username;
		public string customerLoginNumber;
	}
}

/*
 * Stand-in for the generated client types of the server's admin service (user profile, error
 * reports, transaction counters, price lists and orders); StandIn/Services.cs answers them.
 */
using System;

namespace Com.MelsaTo.WebService.AdminService
{
	public interface IAdminBaseService
	{
		ErrorDto createClientError(ErrorDto error);
		PluginTransactionDto getPluginTransaction(string pluginId);
		UserDto getUser();
		void removeUserFromCache();
		TransactionPriceListDto getPriceList(string plugin);
		/// <summary>result 1: ordered; otherwise errorHintText says why not.</summary>
		OrderResultDto orderTransactions(OrderDto orderDto);
	}

	public class ErrorDto
	{
		public string text;
		public string stacktrace;
	}

	public class UserDto
	{
		public string email;
		/// <summary>1: the user signs in through the domain.</summary>
		public int? ldapAuth;
	}

	public class PluginTransactionDto
	{
		public long? totalTransactions;
		public long? usedTransactions;
	}

	public class TransactionPriceListDto
	{
		public TransactionPriceDto[] priceDtoList;
		public string custName;
		public string custStrasseHausNr;
		public string custPlzOrt;
		public string custOrt;
		public string custLand;
		public string agbLink;
		public string aspNutzungLink;
		public string partnerName;
		/// <summary>Set: ordering is not possible, and this says why.</summary>
		public string errorHintText;
		public string partner;
		public string type;
		public string productGroup;
		public DateTime? validFrom;
		public DateTime? validTo;
	}

	public class TransactionPriceDto
	{
		public int amount;
		public string name;
		public decimal netPrice;
		public string itemNo;
	}

	public class OrderDto
	{
		public string partner;
		public string plugin;
		public string type;
		public string productGroup;
		public DateTime? validFrom;
		public DateTime? validTo;
		public string pricelist;
		public string anrede;
		public string contactPerson;
		public string contactEmail;
		public string custName;
		public string custStrasseHausNr;
		public string custPlzOrt;
		public string custOrt;
		public string custLand;
		public string custRefNo;
		public string productName;
		/// <summary>Number of transactions ordered.</summary>
		public int productValue;
		public decimal netPrice;
		public string articleNo;
	}

	public class OrderResultDto
	{
		public int result;
		public string errorHintText;
	}

	public class ConfigCmDto
	{
		public string type;
		public string key;
		public string value;
	}
}

/*
 * Queries and binds against Active Directory. User lookups search the whole default naming context
 * of the current domain for a matching SAMAccountName, and Authenticate tries an LDAP bind with
 * the given credentials. User names are escaped before they go into the search filter.
 */
using System;
using System.DirectoryServices;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Runtime.InteropServices;

namespace Com.MelsaTo.FrameworkCommon.Utility
{		
	public class ActiveDirectory
	{
		public static Dictionary<string, object> GetUserProperties(string UserName, List<string> UserProperties)
		{	
			DirectorySearcher dsLDAP = new DirectorySearcher();		
			SearchResultCollection results = null;

			// The name is escaped so special characters match literally instead of changing the
			// filter.
			dsLDAP.Filter = "(SAMAccountName=" + EscapeLdapFilterValue(UserName) + ")";
			for (int Loop = 0; Loop <= UserProperties.Count - 1; Loop++)
			{
				dsLDAP.PropertiesToLoad.Add(UserProperties[Loop]);
			}
			
			dsLDAP.SearchScope = SearchScope.Subtree;
			DirectoryEntry defEntry = new DirectoryEntry("LDAP://RootDSE");
			// RootDSE names the domain root, and a Subtree search from there covers the whole
			// domain.
			dsLDAP.SearchRoot = new DirectoryEntry("LDAP://" + defEntry.Properties["defaultNamingContext"][0]);			
			
			results = dsLDAP.FindAll();

			// An ambiguous name gives null. No match gives an empty dictionary, because the loop
			// below never runs.
			if (results.Count > 1)
			{
				//We found more that 1 account with the same username

				return null;
			}
			else
			{		
				Dictionary<string, object> userProperties = new Dictionary<string, object>();

				foreach (SearchResult result in results)
				{
					for (int intCounter = 0; intCounter <= UserProperties.Count - 1; intCounter ++)
					{
						try
						{
							// Only the first value of a multi-valued property is taken, and an
							// absent property throws and is recorded as null. Requested names must
							// be distinct, or the Add in the catch throws ArgumentException.
							userProperties.Add(UserProperties[intCounter], result.Properties[UserProperties[intCounter]][0]);
						}
						catch
						{
							userProperties.Add(UserProperties[intCounter], null);
						}
					}
				}

				return userProperties;
			}
		}

		public static bool Authenticate(string username, string password, string domain)
		{
			SecureString secPwd = new SecureString();
			bool authentic = false;
			DirectoryEntry entry = null;
			IntPtr pSecure;

			foreach (char ch in password)
			{
				secPwd.AppendChar(ch);
			}

			secPwd.MakeReadOnly();

			pSecure = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(secPwd);


			try
			{
				entry = new DirectoryEntry("LDAP://" + domain, username, Marshal.PtrToStringBSTR(pSecure));

				// Reading NativeObject forces the actual bind. Bad credentials or an unreachable
				// domain throw here, and the method returns false.
				Object nativeObject = entry.NativeObject;

				authentic = true;
			}
			catch (Exception e)
			{
				authentic = false;
			}
			finally
			{
				entry.Close();
				entry.Dispose();
			}

			return authentic;
		}

		public static bool UserExists(string UserName)
		{
			bool returnState = false;

			try
			{
				DirectorySearcher dsLDAP = new DirectorySearcher();
				SearchResultCollection results = null;

				dsLDAP.Filter = "(SAMAccountName=" + EscapeLdapFilterValue(UserName) + ")";																

				dsLDAP.SearchScope = SearchScope.Subtree;
				DirectoryEntry defEntry = new DirectoryEntry("LDAP://RootDSE");
				dsLDAP.SearchRoot = new DirectoryEntry("LDAP://" + defEntry.Properties["defaultNamingContext"][0]);

				results = dsLDAP.FindAll();

				if (results.Count == 0)
				{
					//No user with the given username found
					returnState = false;
				}
				else if (results.Count == 1)
				{
					//Exactly 1 user found
					returnState = true;
				}
				else
				{
					//More than one user found
					throw new Exception("Mehr als ein User mit diesem Benutzername im Active Directory gefunden.");
				}

			}
			catch
			{
				// Every failure ends here, including the exception thrown inside the try for more
				// than one match. The caller therefore sees false for both an ambiguous and a
				// missing user.
				return false;
			}

			return returnState;
		}

		/// <summary>
		/// Replaces each character that is special in LDAP filters with a backslash and two hex
		/// digits, so 'a*b' becomes 'a\2ab'. A null name stays null, which makes the filter
		/// '(SAMAccountName=)'.
		/// </summary>
		private static string EscapeLdapFilterValue(string value)
		{
			if (value == null)
			{
				return null;
			}

			StringBuilder escaped = new StringBuilder();
			foreach (char ch in value)
			{
				switch (ch)
				{
					case '\\': escaped.Append("\\5c"); break;
					case '*': escaped.Append("\\2a"); break;
					case '(': escaped.Append("\\28"); break;
					case ')': escaped.Append("\\29"); break;
					case '\0': escaped.Append("\\00"); break;
					default: escaped.Append(ch); break;
				}
			}
			return escaped.ToString();
		}
	}
}

/*
 * Checks the crypt helpers. It covers generated pass phrases and salts, Rijndael round trips with
 * given or built-in secrets, the hex password form, and the CryptString cipher with explicit
 * parameters.
 */
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Com.MelsaTo.FrameworkCommon.Base.Security;
using Xunit;

namespace Com.MelsaTo.Tests.Common
{
	public class CryptTests
	{
		[Fact]
		public void RoundTripWithGeneratedPassPhraseAndSalt()
		{
			string pass = Crypt.GenerateRandomString(), salt = Crypt.GenerateRandomString();
			// Each generated string is 32 ASCII letters or digits.
			Assert.Matches(new Regex("^[A-Za-z0-9]{32}$"), pass);
			Assert.NotEqual(pass, salt);

			string cipher = Crypt.EncryptStringWithRijndael("Kennwort äöü", pass, salt);
			Assert.Equal("Kennwort äöü", Crypt.DecryptStringWithRijndael(cipher, pass, salt));
			// Swapping pass phrase and salt changes the cipher, so both of them shape the key.
			Assert.NotEqual(cipher, Crypt.EncryptStringWithRijndael("Kennwort äöü", salt, pass));
			// The one-argument form uses its own built-in secrets, so it cannot read text made
			// with the generated pair.
			Assert.NotEqual(cipher, Crypt.EncryptStringWithRijndael("Kennwort äöü"));
		}

		[Fact]
		public void OldSecretsReadDataOfTheTwoArgumentForms()
		{
			// value written by the first commit's EncryptStringWithRijndael("geheim")
			const string stored = "RcVdU13j/tIuTrvy1/t2aQ==";
			// The two-argument decrypt equals the four-argument one with m_oldPassPhrase and
			// m_oldSaltValue, and encrypting with them rebuilds the stored text exactly, so the
			// output is deterministic for a fixed phrase and salt.
			Assert.Equal("geheim", Crypt.DecryptStringWithRijndael(stored));
			Assert.Equal("geheim", Crypt.DecryptStringWithRijndael(stored, Crypt.m_oldPassPhrase, Crypt.m_oldSaltValue));
			Assert.Equal(stored, Crypt.EncryptStringWithRijndael("geheim", Crypt.m_oldPassPhrase, Crypt.m_oldSaltValue));
		}

		[Fact]
		public void EncryptPasswordXorsEachCharIntoHex()
		{
			Assert.Equal("DFCB", Crypt.EncryptPassword("a"));
			// Null yields an empty string rather than an exception.
			Assert.Equal("", Crypt.EncryptPassword(null));
		}

		[Fact]
		public void CryptStringRoundTripsAndRefusesWrongSalt()
		{
			string cipher = CryptString.Encrypt("Grüße € 123", "phrase", "salt-1", "SHA1", 3, "0123456789abcdef", 128);
			// Decrypt needs all six parameters exactly as they were given to Encrypt.
			Assert.Equal("Grüße € 123", CryptString.Decrypt(cipher, "phrase", "salt-1", "SHA1", 3, "0123456789abcdef", 128));
			string wrong = null;
			// With a wrong salt the decrypt may throw on padding or return other text; either way
			// the plaintext must not come back, so the exception is caught and the null result is
			// compared.
			try { wrong = CryptString.Decrypt(cipher, "phrase", "salt-2", "SHA1", 3, "0123456789abcdef", 128); }
			catch (CryptographicException) { }
			Assert.NotEqual("Grüße € 123", wrong);
		}
	}
}

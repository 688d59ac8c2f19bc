using System;

namespace Com.MelsaTo.FrameworkCommon.Base.Security
{
	/// <summary>
	/// Zusammenfassung für Crypt.
	/// </summary>
	/// <remarks>
	/// Ist nur zu Benutzung innerhalb des Tools gedacht.
	/// </remarks>
	public class Crypt
	{
        private static string m_passPhrase = "CHANGE_ME_PASSPHRASE"; // can be any string
        private static string m_saltValue = "CHANGE_ME_SALT"; // can be any string
        private static string m_hashAlgorithm = "SHA1";
        private static Int32 m_passwordIterations = 2; // can be any number
        private static string m_initVector = "CHANGE_ME_16BYTE"; // must be 16 bytes
        private static int m_keySize = 256; // can be 192 or 128

		/// <summary>
		/// Pass phrase and salt of the two-argument forms, with which data of earlier security
		/// versions was written; readers fall back to them where no own secrets are stored.
		/// </summary>
		public static readonly string m_oldPassPhrase = m_passPhrase;
		public static readonly string m_oldSaltValue = m_saltValue;

		/// <summary>
		/// Marks data written with its own generated pass phrase and salt.
		/// </summary>
		public static readonly string securityVersion = "2";

		/// <summary>
		/// A random string of 32 letters and digits, for a new pass phrase or salt.
		/// </summary>
		public static string GenerateRandomString()
		{
			const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
			byte[] bytes = new byte[32];
			using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
			{
				rng.GetBytes(bytes);
			}
			char[] result = new char[bytes.Length];
			for (int i = 0; i < bytes.Length; i++)
			{
				result[i] = chars[bytes[i] % chars.Length];
			}
			return new string(result);
		}

		/// <summary>
		/// verschlüsselt einen string mit Algorithmus RijndaelManaged, der angegebenen Passphrase und dem Salt.
		/// </summary>
		public static string EncryptStringWithRijndael(string Value, string passPhrase, string saltValue)
		{
			return CryptString.Encrypt(Value, passPhrase, saltValue, m_hashAlgorithm, m_passwordIterations, m_initVector, m_keySize);
		}

		/// <summary>
		/// entschlüsselt einen string mit Algorithmus RijndaelManaged, der angegebenen Passphrase und dem Salt.
		/// </summary>
		public static string DecryptStringWithRijndael(string Value, string passPhrase, string saltValue)
		{
			return CryptString.Decrypt(Value, passPhrase, saltValue, m_hashAlgorithm, m_passwordIterations, m_initVector, m_keySize);
		}

		/// <summary>
		/// verschlüsselt einen string mit Algorithmus RijndaelManaged und die stattischen Eigenschaften dieser Klasse.
		/// </summary>
		/// <param name="Value"></param>
		/// <returns></returns>
        public static string EncryptStringWithRijndael(string Value)
        {
            return CryptString.Encrypt(Value, m_passPhrase, m_saltValue, m_hashAlgorithm, m_passwordIterations, m_initVector, m_keySize);
        }

		/// <summary>
		/// entschlüsselt einen string mit Algorithmus RijndaelManaged und die stattischen Eigenschaften dieser Klasse.
		/// </summary>
		/// <param name="Value"></param>
		/// <returns></returns>
        public static string DecryptStringWithRijndael(string Value)
        {
            return CryptString.Decrypt(Value, m_passPhrase, m_saltValue, m_hashAlgorithm, m_passwordIterations, m_initVector, m_keySize);
        }        

		/// <summary>
		/// Encrypt das angegebene Passwort – einfache Verschlüsselung
		/// </summary>
		/// <param name="password">Zu verschlüsselndes Passwort</param>
		/// <returns>Verschlüsseltes Passwort</returns>
        public static string EncryptPassword(string password)
        {
            string res = "";
            //Umschlüsseln

            if (password == null)
            {
                return res;
            }

            for (int i = 0; i < password.Length; i++)
            {
                int num = password[i];
                num = num ^ 57258;
                res = res + num.ToString("X");
            }
            return res;
        }
	}
}

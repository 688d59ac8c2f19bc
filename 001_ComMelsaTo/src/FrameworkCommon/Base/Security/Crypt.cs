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

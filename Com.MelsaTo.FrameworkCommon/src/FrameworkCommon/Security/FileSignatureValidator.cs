/*
 * Checks RSA signatures against a public key passed in as XML bytes. The constructor parses the
 * key once into the RSA provider, so an unusable key fails at construction. verifySignature then
 * hashes the data with SHA1 and returns the outcome as a boolean, also writing it to the console.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Xml;

namespace Com.MelsaTo.FrameworkCommon.Security
{
	/// <summary>
	/// Zusammenfassung fuer FileSignatureValidator.
	/// </summary>
	public class FileSignatureValidator
	{
		private RSAParameters RSAKeyInfo;
		private RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
		private byte[] _publicKey;

		public FileSignatureValidator(byte[] publicKey)
		{
			_publicKey = publicKey;
			loadPublicKey();
		}

		/// <summary>
		/// Loads a public key in xml format.
		/// </summary>
		private void loadPublicKey()
		{
			// Any parse, Base64 or import failure, including the empty-value check below, is
			// rethrown as one generic exception, so callers cannot tell which step failed.
			try
			{
				XmlTextReader xmlr = new XmlTextReader(new MemoryStream(_publicKey));
				xmlr.XmlResolver = null;
				string modulus = "", exponent = "";
				while (xmlr.Read())
				{
					if (xmlr.NodeType == XmlNodeType.Element)
					{
						if (xmlr.Name == "Modulus")
						{
							// Moves from the element to its text node, whose value holds the
							// Base64 number.
							xmlr.Read();
							modulus = xmlr.Value;
						}
						else if (xmlr.Name == "Exponent")
						{
							xmlr.Read();
							exponent = xmlr.Value;
						}
					}
				}
				if (modulus.Equals("") || exponent.Equals(""))
				{
					throw new Exception("Invalid public key");
				}
				RSAKeyInfo.Modulus = Convert.FromBase64String(modulus);
				RSAKeyInfo.Exponent = Convert.FromBase64String(exponent);
				RSA.ImportParameters(RSAKeyInfo);
			}
			catch (Exception)
			{
				throw new Exception("Invalid Public Key.");
			}
		}

		public bool verifySignature(byte[] signature, byte[] signedData)
		{
			// Any exception during verification yields false, the same as a mismatch.
			try
			{
				if (RSA.VerifyData(signedData, "SHA1", signature))
				{
					System.Console.WriteLine("The signature is valid.");
					return true;
				}
				else
				{
					System.Console.WriteLine("The signature is not valid.");
					return false;
				}
			}
			catch (Exception ex )
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}
	}
}

/*
 * Checks the signature validator, which is built from an RSA public key in XML form. A SHA1
 * signature over the data verifies, and flipping one bit of the data makes it fail. A key without
 * a Modulus is refused in the constructor with a plain Exception.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Com.MelsaTo.FrameworkCommon.Security;
using Xunit;

namespace Com.MelsaTo.Tests.Common
{
	public class SignatureTests
	{
		[Fact]
		public void AcceptsGoodSignatureAndRefusesTamperedData()
		{
			using (RSACryptoServiceProvider key = new RSACryptoServiceProvider(1024))
			{
				byte[] data = Encoding.UTF8.GetBytes("update package bytes");
				byte[] signature = key.SignData(data, "SHA1");
				// ToXmlString(false) exports only the public modulus and exponent.
				FileSignatureValidator validator = new FileSignatureValidator(Encoding.UTF8.GetBytes(key.ToXmlString(false)));

				Assert.True(validator.verifySignature(signature, data));
				data[3] ^= 1;
				Assert.False(validator.verifySignature(signature, data));
			}
		}

		[Fact]
		public void RefusesKeyWithoutModulus()
		{
			Exception e = Assert.Throws<Exception>(() => new FileSignatureValidator(Encoding.UTF8.GetBytes("<RSAKeyValue><Exponent>AQAB</Exponent></RSAKeyValue>")));
			Assert.Equal("Invalid Public Key.", e.Message);
		}
	}
}

/*
 * Checks that Encrypt gives ASCII-only (Base64) text that differs from the password, repeats for
 * the same input and changes when either the account or the password changes.
 */
using System.Text;
using Solredex.CC.DigitalHelper;
using Xunit;

namespace Solredex.CC.Tests
{
    /// <summary>
    /// The password encryption of bnt_Login_Click.
    /// </summary>
    public class CryptographyTests
    {
        [Fact]
        public void EncryptIsStableAsciiKeyedByTheAccount()
        {
            string encrypted = Cryptography.Encrypt("alice01", "secret1");

            Assert.Equal(encrypted, Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(encrypted)));
            Assert.NotEqual("secret1", encrypted);
            Assert.Equal(encrypted, Cryptography.Encrypt("alice01", "secret1"));
            Assert.NotEqual(encrypted, Cryptography.Encrypt("alice02", "secret1"));
            Assert.NotEqual(encrypted, Cryptography.Encrypt("alice01", "secret2"));
        }
    }
}

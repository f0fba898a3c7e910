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
        public void Encrypt1IsStableAsciiKeyedByTheAccount()
        {
            string encrypted = Cryptography.Encrypt1("alice01", "secret1");

            Assert.Equal(encrypted, Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(encrypted)));
            Assert.NotEqual("secret1", encrypted);
            Assert.Equal(encrypted, Cryptography.Encrypt1("alice01", "secret1"));
            Assert.NotEqual(encrypted, Cryptography.Encrypt1("alice02", "secret1"));
            Assert.NotEqual(encrypted, Cryptography.Encrypt1("alice01", "secret2"));
        }
    }
}

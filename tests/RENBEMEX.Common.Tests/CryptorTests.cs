/*
 * Checks that CryptorEngine.Decrypt undoes Encrypt and that malformed or forged cipher text
 * throws. It also checks that the API tag store loads a decrypted comma-separated list without
 * duplicates.
 */
using System;
using System.Security.Cryptography;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    public class CryptorTests
    {
        [Fact]
        public void DecryptReversesEncrypt()
        {
            string cipher = CryptorEngine.Encrypt("secret text");
            Assert.NotEqual("secret text", cipher);
            Assert.Equal("secret text", CryptorEngine.Decrypt(cipher));
        }

        [Fact]
        public void TagStoreHoldsEachTagOnce()
        {
            // The list holds LTP twice, so two entries remain, each keyed and valued by its tag.
            WFHAPITagStorage.UpdateAPITagStore(CryptorEngine.Encrypt("LTP,OI,LTP"));
            Assert.Equal(2, WFHAPITagStorage._htWFHAPIStore.Count);
            Assert.Equal("OI", WFHAPITagStorage._htWFHAPIStore["OI"]);
        }

        [Fact]
        public void TamperedCipherIsRefused()
        {
            Assert.Throws<FormatException>(() => CryptorEngine.Decrypt("not base64!"));
            // These eight bytes are valid Base64 but not a valid cipher, so the failure moves from
            // parsing to decryption.
            Assert.Throws<CryptographicException>(() => CryptorEngine.Decrypt(Convert.ToBase64String(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 })));
        }
    }
}

namespace WelviVio
{
    /// <summary>
    /// Encryption of the server traffic (the NEW pair) and of the EET certificate password that the
    /// server stores in the settings (Encrypt / Decrypt). Each has its own key.
    /// </summary>
    public static class Crypto
    {
        private static readonly SimplerAES wire = new SimplerAES("WelviVio wire");
        private static readonly SimplerAES stored = new SimplerAES("WelviVio settings");

        public static string EncryptNEW(string plain) { return wire.Encrypt(plain); }

        public static string DecryptNEW(string encrypted) { return wire.Decrypt(encrypted); }

        public static string Encrypt(string plain) { return stored.Encrypt(plain); }

        /// <summary>An empty stored password stays empty.</summary>
        public static string Decrypt(string encrypted)
        {
            return string.IsNullOrEmpty(encrypted) ? "" : stored.Decrypt(encrypted);
        }
    }
}

/*
 * Derives a salted PBKDF2 hash of a password and stores it as one self-describing string, then
 * recomputes that hash to check a candidate password. Hash and Verify share only the string format
 * "$HASH|V1$<iterations>$<Base64 of salt then hash>" and the size constants.
 */
using System;
using System.Security.Cryptography;

namespace Application.Security.PasswordHashing
{
    public static class SecurePasswordHasher
    {
        private const int SaltSize = 16;
        /// <summary>
        /// 20 bytes is the SHA-1 output size, the hash this Rfc2898DeriveBytes constructor uses.
        /// </summary>
        private const int HashSize = 20;
        private const int Iterations = 10000;

        public static string Hash(string password)
        {
            byte[] salt = new byte[SaltSize];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(salt);
            }
            byte[] hash;
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, Iterations))
            {
                hash = pbkdf2.GetBytes(HashSize);
            }
            byte[] hashBytes = new byte[SaltSize + HashSize];
            Array.Copy(salt, 0, hashBytes, 0, SaltSize);
            Array.Copy(hash, 0, hashBytes, SaltSize, HashSize);
            // With 10000 iterations the result reads $HASH|V1$10000$ followed by 48 Base64
            // characters for the 36 bytes.
            return string.Format("$HASH|V1${0}${1}", Iterations, Convert.ToBase64String(hashBytes));
        }

        public static bool Verify(string password, string hashedPassword)
        {
            string[] parts = (hashedPassword ?? "").Split('$');
            if (parts.Length != 4 || parts[1] != "HASH|V1")
            {
                return false;
            }
            byte[] hashBytes = Convert.FromBase64String(parts[3]);
            byte[] salt = new byte[SaltSize];
            Array.Copy(hashBytes, 0, salt, 0, SaltSize);
            byte[] hash;
            // Uses the iteration count stored in the string rather than the constant, so a string
            // written with another count still verifies.
            using (var pbkdf2 = new Rfc2898DeriveBytes(password ?? "", salt, int.Parse(parts[2])))
            {
                hash = pbkdf2.GetBytes(HashSize);
            }
            // ORs every byte difference together, so all 20 bytes are compared whatever the first
            // mismatch.
            int diff = 0;
            for (int i = 0; i < HashSize; i++)
            {
                diff |= hashBytes[SaltSize + i] ^ hash[i];
            }
            return diff == 0;
        }
    }
}

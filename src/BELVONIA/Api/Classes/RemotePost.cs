/*
 * Holds a form target (URL, method, form name) with name/value fields, and builds a 20-character
 * transaction id and a lowercase hex SHA-512 digest.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace BELVONIA.Api.Classes
{
    public class RemotePost
    {
        public string Url = "";
        public string Method = "post";
        public string FormName = "form1";
        public List<DataViewObj> dvo = new List<DataViewObj>();

        public void Add(string name, string value)
        {
            dvo.Add(new DataViewObj { name = name, value = value });
        }

        public string Generatetxnid()
        {
            // The N format gives 32 hex digits without hyphens; only the first 20 are kept.
            return Guid.NewGuid().ToString("N").Substring(0, 20);
        }

        public string Generatehash512(string text)
        {
            using (SHA512 sha512 = SHA512.Create())
            {
                byte[] hash = sha512.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder hex = new StringBuilder();
                foreach (byte b in hash)
                {
                    // x2 writes each byte as two lowercase hex digits, so the 64-byte digest
                    // becomes 128 characters.
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }
    }
}

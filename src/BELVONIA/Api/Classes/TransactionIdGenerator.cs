/*
 * Builds ids by joining caller text with 12 uppercase hex characters taken from a new GUID.
 */
using System;
using System.Web;

namespace BELVONIA.Api.Classes
{
    public class TransactionIdGenerator
    {
        public static string GenerateId(string shortcode)
        {
            string d = Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
            string Transid = shortcode + d;
            return Transid;
        }
        public static string GenerateTransid(string prefix1, string deviceID)
        {
            // Keeps at most 6 characters: "AB12" stays whole, "ABCDEFGH" becomes "ABCDEF"; a null
            // deviceID throws.
            string strSubSet = deviceID.Substring(0, Math.Min(6, deviceID.Length));
            string d = Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
            // E.g. prefix "P" gives "P_SER_", then 12 hex characters, then the device part.
            string Transid = prefix1 + "_" + "SER" + "_" + d + strSubSet;
            return Transid;
        }
    }
}

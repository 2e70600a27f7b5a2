using System;
using System.Web;

namespace BELVONIA.Api.Classes
{
    public class TransactionIdGenerator
    {
        public static string GenerateId(string shortcode)
        {
            Random r = new Random();
            int d = r.Next(1000, 9999);
            string Transid = shortcode + d;
            return Transid;
        }
        public static string GenerateTransid(string prefix1, string deviceID)
        {
            string type = prefix1;
            string strSubSet = deviceID.Substring(0, 6);
            Random r = new Random();
            int d = r.Next(1000, 9999);
            string Transid = type + "_" + "SER" + "_" + d + strSubSet;
            return Transid;
        }
    }
}

/*
 * A plain container pairing a name string with a value string.
 */
using System.Web;

namespace BELVONIA.Api.Classes
{
    public class DataViewObj
    {
        public string name { get; set; }
        public string value { get; set; }

    }
}

using System.Linq;
using Xunit;
using static BELVONIA.Api.Tests.ApiClient;

namespace BELVONIA.Api.Tests
{
    public class MasterListTests
    {
        [Fact]
        public void CountryIsStoredListedUpdatedAndDeleted()
        {
            string name = Unique("Country");
            Assert.Equal("\"success\"", PostJson("Country/PostCountryAngular", new { CntName = name, CrBy = "admin" }));
            var country = GetJson("Country/GetCountries").Single(c => (string)c["CntName"] == name);
            int id = (int)country["CntID"];

            PostJson("Country/UpdateCountryAngular", new { CntID = id, CntName = name + "x" });
            Assert.Equal(name + "x", Sql("SELECT CntName FROM C_Country WHERE CntID = " + id));

            Get("Country/GetDeleteCountryData/" + id);
            Assert.Equal("", Sql("SELECT CntName FROM C_Country WHERE CntID = " + id));
        }
    }
}

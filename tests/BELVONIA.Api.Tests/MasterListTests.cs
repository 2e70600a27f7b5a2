/*
 * Checks the master lookup tables through their own add, list, update and delete actions. Two more
 * tests cover the city's joined names and the name-by-id lookups. The theory runs one generic
 * round trip per InlineData row, which supplies the controller, the action names, the key column
 * and the name column. A null update skips that step. Rows are found by unique names, but the last
 * two tests read the newest row by the largest ID straight after posting.
 */
using Newtonsoft.Json.Linq;
using System.Linq;
using Xunit;
using static BELVONIA.Api.Tests.ApiClient;

namespace BELVONIA.Api.Tests
{
    public class MasterListTests
    {
        // Each master: add, list, update (where the controller can) and delete through its own actions.
        [Theory]
        [InlineData("Country", "PostCountryAngular", "GetCountries", "UpdateCountryAngular", "GetDeleteCountryData", "CntID", "CntName")]
        [InlineData("State", "PostStateAngular", "GetStateAngular", "UpdateStateAngular", "GetDeleteStateData", "StateID", "StateName")]
        [InlineData("City", "PostCityAngular", "GetCityAngular", "UpdateCityAngular", "GetDeleteCityData", "CityID", "CityName")]
        [InlineData("Activity", "PostActivity", "GetActivities", "UpdateActivity", "GetDeleteActivityData", "Id", "ActivityName")]
        [InlineData("SubActivity", "PostSubActivity", "GetSubActivities", null, "GetDeleteSubActivityData", "Id", "SubActivityName")]
        [InlineData("Caste", "PostCaste", "GetCastes", "UpdateCaste", "GetDeleteCasteData", "ID", "CasteName")]
        [InlineData("Designation", "PostDesignationAngular", "GetDesignationAngular", "UpdateDesignationAngular", "GetDeleteDesignationData", "ID", "DesignationName")]
        [InlineData("Category", "PostCategoryAngular", "GetCategoriesAngular", "UpdateCategoryAngular", "GetDeleteCategoryData", "Id", "DonationCategoryName")]
        [InlineData("Month", "PostMonthAngular", "GetMonthAngular", "UpdateMonthAngular", "GetMonthDataDelete", "ID", "MonthName")]
        [InlineData("Year", "PostYearAngular", "GetYearAngular", "UpdateYearAngular", "GetYearCategoryData", "Id", "Year")]
        [InlineData("ImageUploadCategory", "PostImageUploadCategory", "GetImageUploadCategory", "UpdateImageUploadCategory", "GetDeleteImageUploadCategoryData", "ImageCategoryID", "ImageCategoryName")]
        [InlineData("Group", "PostGroup", "GetGroups", "UpdateGroup", "GetDeleteGroupData", "CommitteeID", "Committeename")]
        [InlineData("KumbhaabhishekaMasters", "PostNakshatras", "GetNakshatras", "UpdateNakshatras", "GetDeletenakshatraData", "NakshtraID", "NakshatraName")]
        [InlineData("KumbhaabhishekaMasters", "PostPakshas", "GetPakshas", "UpdatePakshas", "GetDeletepakshaData", "PakshaID", "PakshaName")]
        [InlineData("KumbhaabhishekaMasters", "PostMasa", "GetMasa", "UpdateMasa", "GetDeleteMasaData", "MasaID", "MasaName")]
        [InlineData("KumbhaabhishekaMasters", "PostRashi", "GetRashi", "UpdateRashi", "GetDeleteRashiData", "RashiID", "RashiName")]
        [InlineData("KumbhaabhishekaMasters", "PostSeva", "GetSeva", "UpdateSeva", "GetDeleteSevaData", "SevaID", "SevaName")]
        [InlineData("KumbhaabhishekaMasters", "PostTithi", "GetTithi", "UpdateTithi", "GetDeleteTithiData", "TithiID", "TithiName")]
        [InlineData("KumbhaabhishekaMasters", "PostPrasadaSent", "GetPrasadaSent", "UpdatePrasadaSent", "GetDeletePrasadaSentData", "PrasadaSentID", "PrasadaSentName")]
        public void MasterIsAddedListedUpdatedAndDeleted(string controller, string post, string list, string update, string delete, string key, string field)
        {
            // Gives a unique name, so Single finds only this row.
            string name = Unique("m");
            // A JObject lets the field name come from the test data. Only the name field is sent,
            // and the table assigns the key.
            PostJson(controller + "/" + post, new JObject { [field] = name });
            // Single throws if the list holds zero rows with this name, or more than one.
            JToken row = GetJson(controller + "/" + list).Single(r => (string)r[field] == name);
            int id = (int)row[key];

            // SubActivity has a null update in the data, so its round trip skips this step.
            if (update != null)
            {
                // Update sends the key and the name with u appended. The same ID must then show
                // the new name.
                PostJson(controller + "/" + update, new JObject { [key] = id, [field] = name + "u" });
                Assert.Contains(GetJson(controller + "/" + list), r => (int)r[key] == id && (string)r[field] == name + "u");
            }

            // Delete is always a GET with the ID in the path. This includes Month and Year, whose
            // delete actions are GetMonthDataDelete and GetYearCategoryData.
            Get(controller + "/" + delete + "/" + id);
            Assert.DoesNotContain(GetJson(controller + "/" + list), r => (int)r[key] == id);
        }

        [Fact]
        public void CitiesCarryTheNamesOfTheirStateAndCountryAndAreFoundByState()
        {
            PostJson("Country/PostCountryAngular", new { CntName = Unique("Cn") });
            // The new country's ID is read back as the largest CntID. It is passed to the city
            // below as CityCntID, and the state's ID likewise as CityStateID.
            int country = int.Parse(Sql("SELECT MAX(CntID) FROM C_Country"));
            string stateName = Unique("St");
            PostJson("State/PostStateAngular", new { StateName = stateName });
            int state = int.Parse(Sql("SELECT MAX(StateID) FROM C_State"));
            string cityName = Unique("Ct");
            PostJson("City/PostCityAngular", new { CityName = cityName, CityCntID = country, CityStateID = state });

            JToken city = GetJson("City/GetCityAngular").Single(c => (string)c["CityName"] == cityName);
            Assert.Equal(stateName, (string)city["StateName"]);
            // The country name is compared with the table's value for that ID, because the posted
            // name was not kept in a variable.
            Assert.Equal(Sql("SELECT CntName FROM C_Country WHERE CntID = " + country), (string)city["CountryName"]);
            // GetCities takes a state ID. The state is new, so exactly this one city comes back.
            Assert.Equal(new[] { cityName }, GetJson("City/GetCities/" + state).Select(c => (string)c["CityName"]));
        }

        [Fact]
        public void NamesAreLookedUpById()
        {
            string category = Unique("Cat");
            PostJson("Category/PostCategoryAngular", new { DonationCategoryName = category });
            // The lookup by the newest Id returns the name as a bare JSON string.
            Assert.Equal(category, (string)GetJson("Category/GetCategoryNameAngular/" + Sql("SELECT MAX(Id) FROM DonationCatrgory")));

            // MonthID is sent as the text 06, alongside the name.
            PostJson("Month/PostMonthAngular", new { MonthName = "June", MonthID = "06" });
            Assert.Equal("June", (string)GetJson("Month/GetMonthNameAngular/" + Sql("SELECT MAX(ID) FROM Month")));

            PostJson("Year/PostYearAngular", new { Year = "2031" });
            Assert.Equal("2031", (string)GetJson("Year/GetYearNameAngular/" + Sql("SELECT MAX(Id) FROM YearMaster")));
            // Id -1 matches no row, so both the update and the delete answer failure.
            Assert.Equal("\"failure\"", PostJson("Year/UpdateYearAngular", new { Id = -1, Year = "2032" }));
            Assert.Equal("\"failure\"", Get("Year/GetYearCategoryData/-1"));
        }
    }
}

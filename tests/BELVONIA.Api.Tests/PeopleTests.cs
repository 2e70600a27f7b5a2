/*
 * Exercises the devotee, puduvattudar, seva sadana, kumbhaabhisheka and volunteer endpoints end to
 * end through the ApiClient helpers. Each test posts forms or calls GET routes, checks the reply
 * (mostly a JSON-quoted status string such as "1"), then reads the stored rows back with Sql,
 * whose multi-column results the assertions expect joined by '|'. Mail tests send through the API
 * and read the captured messages back with Mails, keyed by a Unique subject. Unique names keep
 * tests apart in a shared database, so assertions filter replies by name prefix or email rather
 * than counting whole tables.
 */
using Newtonsoft.Json.Linq;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using static BELVONIA.Api.Tests.ApiClient;

namespace BELVONIA.Api.Tests
{
    /// <summary>
    /// Holds no state of its own; every test builds its own uniquely named rows, so the tests do
    /// not depend on one another's order.
    /// </summary>
    public class PeopleTests
    {
        /// <summary>
        /// MAX picks the newest row for the email, because rows with the same address can exist:
        /// the add endpoint rejects a repeated non-empty email, but other tests insert rows
        /// directly.
        /// </summary>
        static int DevoteeId(string email)
        {
            return int.Parse(Sql("SELECT MAX(DevoteesID) FROM Devotees_List WHERE Email = '" + email + "'"));
        }

        /// <summary>
        /// Fills every devotee field the add form takes and returns the raw reply so callers can
        /// check the status. The calendar argument is sent in yyyy-MM-dd form, and an empty string
        /// stands for an undated devotee.
        /// </summary>
        static string AddDevotee(string email, string calendar = "2026-05-12")
        {
            return PostForm("DevoteesList/AddDevotees", new
            {
                DevoteeName = "Ravi", DevoteeEmail = email, DevoteeAddress = "Mysuru", DevoteeMasa = "Kartika", DevoteePaksha = "Shukla",
                DevoteeTithi = "Panchami", DevoteeCalendar = calendar, Calendarday = "Tuesday"
            });
        }

        [Fact]
        public void DevoteeIsAddedOncePerEmailEditedAndDeleted()
        {
            string email = Unique("dev") + "@site.example";
            // The first add with a new email answers "1" and a repeat of the same email answers
            // "2". The two empty-email adds both answer "1", so the duplicate check skips blank
            // addresses.
            Assert.Equal("\"1\"", AddDevotee(email));
            Assert.Equal("\"2\"", AddDevotee(email));
            Assert.Equal("\"1\"", AddDevotee(""));
            Assert.Equal("\"1\"", AddDevotee(""));
            int id = DevoteeId(email);
            // Traces how the stored fields are derived. SevaDate is built as masa + " Masa " +
            // paksha + " Paksha " + tithi + " Tithi ", ending in a space. The yyyy-MM-dd calendar
            // value is split into DayDate, Month and Year, and FullDate is rebuilt as dd-MM-yyyy.
            Assert.Equal("Kartika Masa Shukla Paksha Panchami Tithi |12|05|2026|12-05-2026", Sql("SELECT SevaDate, DayDate, Month, Year, FullDate FROM Devotees_List WHERE DevoteesID = " + id));
            Assert.Contains(GetJson("DevoteesList/GetAllDevoteesList"), d => (int)d["DevoteesID"] == id);

            PostForm("DevoteesList/EditDevotees", new { EditDevoteeID = id.ToString(), EditDevoteeName = "Ravi K", EditDevoteeEmail = email, EditDevoteeCalendar = "2027-01-03" });
            Assert.Equal("Ravi K|01|2027|03-01-2027", Sql("SELECT Name, Month, Year, FullDate FROM Devotees_List WHERE DevoteesID = " + id));
            // Editing with an empty calendar clears FullDate but keeps the Month from the previous
            // edit. The puduvattudar edit handles an empty calendar differently.
            PostForm("DevoteesList/EditDevotees", new { EditDevoteeID = id.ToString(), EditDevoteeName = "Ravi", EditDevoteeEmail = email, EditDevoteeCalendar = "" });
            Assert.Equal("Ravi|01|", Sql("SELECT Name, Month, FullDate FROM Devotees_List WHERE DevoteesID = " + id));
            // An ID that matches no row answers "0" instead of failing, even though the email
            // field is omitted.
            Assert.Equal("\"0\"", PostForm("DevoteesList/EditDevotees", new { EditDevoteeID = "0", EditDevoteeName = "Nobody", EditDevoteeCalendar = "" }));

            // Delete answers "1" when a row is removed and "0" on a second call for the same ID.
            Assert.Equal("\"1\"", Get("DevoteesList/GetDeleteDevotee/" + id));
            Assert.Equal("\"0\"", Get("DevoteesList/GetDeleteDevotee/" + id));
        }

        [Fact]
        public void MailToAllDevoteesReachesEachAddressAndIsRecordedWithItsDocument()
        {
            // More devotees than the blob library's 50 connections, so a download that leaves its connection open shows.
            string[] emails = Enumerable.Range(0, 55).Select(i => Unique("all") + "@site.example").ToArray();
            foreach (string e in emails)
            {
                // The add replies are not checked here; the first test already covers the add
                // status codes.
                AddDevotee(e);
            }
            string email = emails[0];
            // This entry has no '@' in its email and no calendar. It must be left out of the mail
            // list checked on the next lines.
            AddDevotee(Unique("noaddress"), "");
            Assert.Contains(GetJson("DevoteesList/GetAllDevoteesListMail"), d => (string)d["Email"] == email);
            // Checks that every entry in the mail list, including those from other tests, holds an
            // '@'.
            Assert.DoesNotContain(GetJson("DevoteesList/GetAllDevoteesListMail"), d => !((string)d["Email"]).Contains("@"));

            // Sends twice with different subjects, so a second send over the same client must also
            // reach all 55 recipients.
            foreach (string subject in new[] { Unique("Utsava"), Unique("Utsava") })
            {
                PostForm("DevoteesList/MailToDevotees", new { AllUserOption = "true", IndividualOption = "false", Subject = subject, Message = "<b>Come</b>" },
                    File("doc", "invite.pdf", "%PDF invite"));
                var mails = Mails(subject);
                // Each address must get exactly one message, and that message must carry the
                // attachment name in its MIME headers.
                Assert.All(emails, e => Assert.Contains("filename=invite.pdf", Assert.Single(mails, m => m.Contains("To: " + e))));
                Assert.Contains("<b>Come</b>", mails[0]);
                // Reads the first "To: " header line of each captured message and requires an '@'
                // in it, so no address without one was mailed.
                Assert.All(mails, m => Assert.Contains("@", m.Split('\n').First(l => l.StartsWith("To: "))));
                // The logged mail row must point at the newest DevoteesMailDocument, so each send
                // stores its attachment before it logs the recipients.
                Assert.Equal(Sql("SELECT MAX(Id) FROM DevoteesMailDocument"), Sql("SELECT MailDocumentID FROM DevoteesMail WHERE MailSubject = '" + subject + "' AND ToVolunteer = '" + email + "'"));
            }
        }

        [Fact]
        public void MailToOneDevoteeReachesOnlyThem()
        {
            string email = Unique("one") + "@site.example";
            AddDevotee(email);
            // A second devotee is added so that the Single check below proves the individual
            // option did not mail everyone.
            AddDevotee(Unique("other") + "@site.example");
            string subject = Unique("Personal");
            PostForm("DevoteesList/MailToDevotees", new { AllUserOption = "false", IndividualOption = "true", IndividualRecipientID = DevoteeId(email).ToString(), Subject = subject, Message = "Hello" },
                File("doc", "letter.pdf", "%PDF letter"));
            Assert.Contains("To: " + email, Assert.Single(Mails(subject)));
            // After a send, only the newest document row carries UploadType 'Yes'; the next check
            // shows that no older row keeps that flag.
            Assert.Equal("Yes", Sql("SELECT UploadType FROM DevoteesMailDocument WHERE Id = (SELECT MAX(Id) FROM DevoteesMailDocument)"));
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM DevoteesMailDocument WHERE UploadType = 'Yes' AND Id < (SELECT MAX(Id) FROM DevoteesMailDocument)"));
        }

        [Fact]
        public void DevoteesExcelUploadIsFetchedBackFromTheBlobStore()
        {
            string content = Unique("workbook ");
            string locker = Path.Combine(Root, "src", "locker");
            // The locker folder is listed before and after the upload, so the difference yields
            // exactly the file this upload wrote, whatever files were already there.
            string[] before = Directory.GetFiles(locker);
            PostForm("DevoteesList/UploadExcelData", new { }, File("file", "devotees.xlsx", content));
            string saved = Assert.Single(Directory.GetFiles(locker).Except(before));
            Assert.EndsWith(".xlsx", saved);
            // The saved file keeps the .xlsx extension and the exact bytes that were posted.
            Assert.Equal(content, System.IO.File.ReadAllText(saved));
        }

        static void AddPuduvattudar(string name, string calendar)
        {
            // Every add in this helper must answer "1", including the undated one.
            Assert.Equal("\"1\"", PostForm("Puduvattudars/AddPuduvattudars", new { PuduvattudarsName = name, PuduvattudarsSeva = "Puja", PuduvattudarsMasa = "Magha", PuduvattudarsPaksha = "Krishna", PuduvattudarsTithi = "Dashami", PuduvattudarsCalendar = calendar }));
        }

        [Fact]
        public void PuduvattudarsAreFilteredByMonthAndYearAndSortedByDay()
        {
            string name = Unique("P");
            AddPuduvattudar(name + "a", "1901-02-20");
            AddPuduvattudar(name + "b", "1901-02-03");
            AddPuduvattudar(name + "c", "1902-02-09");
            AddPuduvattudar(name + "d", "");
            // This plain devotee shares the month and year of two puduvattudars. It must not show
            // up in any puduvattudar filter.
            AddDevotee(Unique("notp") + "@site.example", "1901-02-04");

            JToken month = JToken.Parse(PostForm("Puduvattudars/MonthPuduvatudars", new { MonthID = "02" }));
            JToken monthYear = JToken.Parse(PostForm("Puduvattudars/MonthYearPuduvatudars", new { MonthID = "02", YearID = "1901" }));
            JToken year = JToken.Parse(PostForm("Puduvattudars/YearPuduvatudars", new { YearID = "1902" }));
            // The month-only filter spans years and orders by day of the month: b (day 03), c (day
            // 09), then a (day 20).
            Assert.Equal(new[] { name + "b", name + "c", name + "a" }, month.Select(p => (string)p["Name"]).Where(n => n.StartsWith(name)));
            // The month-and-year filter drops c, which is from another year. It returns a before
            // b, which is not the day order the month-only filter uses.
            Assert.Equal(new[] { name + "a", name + "b" }, monthYear.Select(p => (string)p["Name"]).Where(n => n.StartsWith(name)));
            Assert.Equal(new[] { name + "c" }, year.Select(p => (string)p["Name"]).Where(n => n.StartsWith(name)));
            // Every filtered row carries IsPuduvattudars true, which is how the devotee added
            // above stays out.
            Assert.All(month.Concat(monthYear).Concat(year), p => Assert.True((bool?)p["IsPuduvattudars"] == true));
            // The full list includes the undated entry as well, giving four rows in all.
            Assert.Equal(4, GetJson("Puduvattudars/GetAllPuduvattudarsList").Count(p => ((string)p["Name"]).StartsWith(name)));
            Assert.DoesNotContain(GetJson("DevoteesList/GetAllDevoteesList"), p => ((string)p["Name"]).StartsWith(name));
            // GetMonth returns one entry per row of the Month table.
            Assert.Equal(Sql("SELECT COUNT(*) FROM Month"), GetJson("Puduvattudars/GetMonth").Count().ToString());
        }

        [Fact]
        public void PuduvattudarIsEditedWithOrWithoutADateAndDeleted()
        {
            string name = Unique("E");
            AddPuduvattudar(name, "2026-05-20");
            // Puduvattudars live in Devotees_List, so their ID is looked up there by the unique
            // name.
            string id = Sql("SELECT DevoteesID FROM Devotees_List WHERE Name = '" + name + "'");
            PostForm("Puduvattudars/EditPuduvattudar", new { EditPuduvattudarID = id, EditPuduvattudarName = name, EditPuduvattudarSeva = "Homa", EditPuduvattudarMasa = "Chaitra", EditPuduvattudarPaksha = "Shukla", EditPuduvattudarTithi = "Prathama", EditPuduvattudarCalendar = "2027-01-02" });
            // An edit with a date rebuilds SevaDate in the same "Masa … Paksha … Tithi " form and
            // stores FullDate as dd-MM-yyyy.
            Assert.Equal("Homa|Chaitra Masa Shukla Paksha Prathama Tithi |02-01-2027", Sql("SELECT SevaType, SevaDate, FullDate FROM Devotees_List WHERE DevoteesID = " + id));
            PostForm("Puduvattudars/EditPuduvattudar", new { EditPuduvattudarID = id, EditPuduvattudarName = name, EditPuduvattudarSeva = "Seva", EditPuduvattudarCalendar = "" });
            // An edit with an empty calendar updates the seva type but leaves FullDate unchanged.
            // The devotee edit clears FullDate in the same case.
            Assert.Equal("Seva|02-01-2027", Sql("SELECT SevaType, FullDate FROM Devotees_List WHERE DevoteesID = " + id));
            Assert.Equal("\"0\"", PostForm("Puduvattudars/EditPuduvattudar", new { EditPuduvattudarID = "0", EditPuduvattudarName = name, EditPuduvattudarCalendar = "" }));

            Assert.Equal("\"1\"", Get("Puduvattudars/GetDeletePuduvattudar/" + id));
            Assert.Equal("\"0\"", Get("Puduvattudars/GetDeletePuduvattudar/" + id));
        }

        [Fact]
        public void SevaSadanaSubscriberIsAddedListedEditedAndDeleted()
        {
            string name = Unique("S");
            Assert.Equal("\"1\"", PostForm("SevaSadana/AddSevaSadana", new { SevasadanaName = name, SevasadanaCalendar = "2026-08-15" }));
            JToken row = GetJson("SevaSadana/GetAllSevasadanaList").Single(s => (string)s["Name"] == name);
            // The yyyy-MM-dd calendar input comes back as a dd-MM-yyyy FullDate.
            Assert.Equal("15-08-2026", (string)row["FullDate"]);
            int id = (int)row["DevoteesID"];

            PostForm("SevaSadana/EditSevaSadana", new { EditSevaSadanaID = id.ToString(), EditSevaSadanaName = name + "e", EditSevaSadanaCalendar = "2026-09-01" });
            // The edit updates the name, the Month column and FullDate together.
            Assert.Equal(name + "e|09|01-09-2026", Sql("SELECT Name, Month, FullDate FROM Devotees_List WHERE DevoteesID = " + id));

            Assert.Equal("\"1\"", Get("SevaSadana/GetDeleteSevaSadana/" + id));
            Assert.Equal("\"0\"", Get("SevaSadana/GetDeleteSevaSadana/" + id));
        }

        [Fact]
        public void KumbhaabhishekaDevoteeIsAddedUpdatedAndDeleted()
        {
            string name = Unique("K");
            // The add takes SevaDay already in dd-MM-yyyy form. The name is sent as Nakshatra and
            // read back as NakshatraName.
            Assert.Equal("\"1\"", PostForm("KumbhaabhishekaDevotees/AddDevotees", new { DevoteeName = name, Amount = "500", SevaDay = "15-08-2026", Nakshatra = "Ashwini", NakshatraID = "3", PrasadaSentID = "1" }));
            // A SevaDay that cannot be parsed answers "0", and no row is added; the Single lookup
            // below depends on that.
            Assert.Equal("\"0\"", PostForm("KumbhaabhishekaDevotees/AddDevotees", new { DevoteeName = name, SevaDay = "not a date" }));
            JToken row = GetJson("KumbhaabhishekaDevotees/GetDevoteedata").Single(d => (string)d["DevoteeName"] == name);
            Assert.Equal("15-08-2026|Ashwini|3|500", string.Join("|", new[] { "Sevaday", "NakshatraName", "NakshatraID", "Amount" }.Select(k => (string)row[k])));
            string id = (string)row["KumbhaabhishekaID"];

            // CreatedOn is captured before the update so the next check can show that the update
            // leaves it unchanged.
            string created = Sql("SELECT CreatedOn FROM KumbhaabhishekaDevotee WHERE KumbhaabhishekaID = " + id);
            // The update accepts SevaDay as yyyy-MM-dd and stores it as dd-MM-yyyy, the same form
            // the add stores.
            Assert.Equal("\"1\"", PostForm("KumbhaabhishekaDevotees/UpdateDevotees", new { DevoteeUpdateID = id, DevoteeName = name + "u", Amount = "600", SevaDay = "2026-08-16" }));
            Assert.Equal(name + "u|600|16-08-2026|" + created, Sql("SELECT DevoteeName, Amount, Sevaday, CreatedOn FROM KumbhaabhishekaDevotee WHERE KumbhaabhishekaID = " + id));
            // On this controller an unknown ID answers "2", not "0", for both update and delete.
            Assert.Equal("\"2\"", PostForm("KumbhaabhishekaDevotees/UpdateDevotees", new { DevoteeUpdateID = "0", SevaDay = "2026-08-16" }));

            Assert.Equal("\"1\"", PostForm("KumbhaabhishekaDevotees/DeleteDevotees", new { DevoteeDeleteID = id }));
            Assert.Equal("\"2\"", PostForm("KumbhaabhishekaDevotees/DeleteDevotees", new { DevoteeDeleteID = id }));
        }

        static string RegisterVolunteer(string email, params System.Tuple<string, string, byte[]>[] files)
        {
            // The registration is sent as one JSON string in the "credentials" form field, with
            // any files attached beside it. Here the state is given by name only.
            return PostForm("Volunteers/PostVolunteerRegistrationAngular", new { credentials = new JObject { ["Name"] = "Vol", ["Email"] = email, ["State"] = "Karnataka", ["City"] = "Mysuru" }.ToString() }, files);
        }

        [Fact]
        public void VolunteerRegistersOncePerEmailIsUpdatedWithPlaceNamesAndDeleted()
        {
            string email = Unique("vol") + "@site.example";
            string state = Unique("VState"), country = Unique("VCountry");
            // Fresh state and country rows with unique names give IDs whose names can be checked
            // without clashing with other rows.
            Sql("INSERT INTO C_State(StateName) VALUES('" + state + "'); INSERT INTO C_Country(CntName) VALUES('" + country + "');");
            string ids = Sql("SELECT StateID FROM C_State WHERE StateName = '" + state + "'") + "|" + Sql("SELECT CntID FROM C_Country WHERE CntName = '" + country + "'");
            var registration = new JObject { ["Name"] = "Vol", ["Email"] = email, ["City"] = "Mysuru", ["StateID"] = int.Parse(ids.Split('|')[0]), ["CountryID"] = int.Parse(ids.Split('|')[1]) };
            // This registration sends only StateID and CountryID, yet the stored row must end up
            // with the matching names.
            Assert.Equal("\"1\"", PostForm("Volunteers/PostVolunteerRegistrationAngular", new { credentials = registration.ToString() }, File("profileimage", "me.png", "volunteer photo")));
            // A second registration with the same email answers "0".
            Assert.Equal("\"0\"", RegisterVolunteer(email));
            int id = int.Parse(Sql("SELECT ID FROM VolunteerRegistration WHERE Email = '" + email + "'"));
            Assert.Equal(state + "|" + country + "|" + ids, Sql("SELECT State, Country, StateID, CountryID FROM VolunteerRegistration WHERE ID = " + id));
            // The Image column holds a reference that Download resolves back to the exact uploaded
            // bytes.
            Assert.Equal("volunteer photo", Encoding.UTF8.GetString(Download(Sql("SELECT Image FROM VolunteerRegistration WHERE ID = " + id))));
            Assert.Contains(GetJson("Volunteers/GetVolunteers"), v => (int)v["ID"] == id && (string)v["City"] == "Mysuru");

            // These generic names may already exist from earlier runs. MAX on the next line still
            // picks the rows just inserted.
            Sql("INSERT INTO C_State(StateName) VALUES('VState'); INSERT INTO C_Country(CntName) VALUES('VCountry');");
            var update = new JObject { ["ID"] = id, ["Name"] = "Vol2", ["Email"] = email, ["StateID"] = int.Parse(Sql("SELECT MAX(StateID) FROM C_State")), ["CountryID"] = int.Parse(Sql("SELECT MAX(CntID) FROM C_Country")) };
            Assert.Equal("\"1\"", PostForm("Volunteers/PostVolunteerRegistrationUpdateAngular", new { credentials = update.ToString() }));
            // The update resolves the new IDs to names again, by the same lookup the registration
            // used.
            Assert.Equal("Vol2|" + Sql("SELECT StateName FROM C_State WHERE StateID = " + update["StateID"]) + "|" + Sql("SELECT CntName FROM C_Country WHERE CntID = " + update["CountryID"]), Sql("SELECT Name, State, Country FROM VolunteerRegistration WHERE ID = " + id));
            // An update for ID 0 matches no registration and answers "0".
            Assert.Equal("\"0\"", PostForm("Volunteers/PostVolunteerRegistrationUpdateAngular", new { credentials = "{\"ID\":0}" }));

            Get("Volunteers/GetDeleteVolunteerData/" + id);
            // The delete reply is not checked; removal is proven by the row count instead.
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM VolunteerRegistration WHERE ID = " + id));
        }

        [Fact]
        public void VolunteerMailGoesToVolunteersWithAnAddressOnly()
        {
            string email = Unique("vm") + "@site.example";
            RegisterVolunteer(email);
            // This volunteer has no '@' in its email, so the mail endpoints must skip it.
            RegisterVolunteer(Unique("noaddress"));
            Assert.Contains(GetJson("VolunteerMail/GetVolunteers"), v => (string)v["Email"] == email);
            Assert.DoesNotContain(GetJson("VolunteerMail/GetVolunteers"), v => !((string)v["Email"]).Contains("@"));

            string subject = Unique("Seva");
            PostForm("VolunteerMail/MailToVolunteer", new { AllUserOption = "true", IndividualOption = "false", Subject = subject, Message = "<i>Thanks</i>" }, File("doc", "plan.pdf", "%PDF plan"));
            Assert.Contains("filename=plan.pdf", Assert.Single(Mails(subject), m => m.Contains("To: " + email)));
            // Every captured message under this subject must have a "To: " header with an '@', so
            // the volunteer without an address was not mailed.
            Assert.All(Mails(subject), m => Assert.Contains("@", m.Split('\n').First(l => l.StartsWith("To: "))));
            Assert.Equal(Sql("SELECT MAX(Id) FROM VolunteerMailDocument"), Sql("SELECT MailDocumentID FROM VolunteerMail WHERE MailSubject = '" + subject + "' AND ToVolunteer = '" + email + "'"));

            // Both mail endpoints reject a request with no attached document; the call is expected
            // to throw HttpRequestException.
            Assert.Throws<System.Net.Http.HttpRequestException>(() => PostForm("VolunteerMail/MailToVolunteer", new { AllUserOption = "true", IndividualOption = "false", Subject = Unique("Bare"), Message = "Hi" }));
            Assert.Throws<System.Net.Http.HttpRequestException>(() => PostForm("DevoteesList/MailToDevotees", new { AllUserOption = "true", IndividualOption = "false", Subject = Unique("Bare"), Message = "Hi" }));

            string one = Unique("One");
            string id = Sql("SELECT ID FROM VolunteerRegistration WHERE Email = '" + email + "'");
            // The individual option addresses the volunteer by registration ID, and only that
            // volunteer receives the message.
            PostForm("VolunteerMail/MailToVolunteer", new { AllUserOption = "false", IndividualOption = "true", IndividualRecipientID = id, Subject = one, Message = "Hi" }, File("doc", "plan.pdf", "%PDF plan"));
            Assert.Contains("To: " + email, Assert.Single(Mails(one)));
        }
    }
}

/*
 * Runs sign-up, login, user listing and internal mail against the running API. Each result is
 * checked twice: in the JSON reply, and directly in the SQLite tables through ApiClient.Sql. Every
 * test makes its own users with emails from Unique, so no test relies on rows written by another.
 * SignUp is the shared helper: it registers a user through the site's action and reads back the
 * UserID the database assigned.
 */
using Newtonsoft.Json.Linq;
using System.Linq;
using Xunit;
using static BELVONIA.Api.Tests.ApiClient;

namespace BELVONIA.Api.Tests
{
    public class AccountTests
    {
        /// <summary>
        /// The email must be new. A repeated email gets the reply "0", which fails the assertion
        /// before any lookup happens.
        /// </summary>
        static int SignUp(string email, string password)
        {
            // The action answers with a JSON string, so success arrives as the quoted text "1",
            // not as a number.
            Assert.Equal("\"1\"", PostJson("Signup/PostUserRegistration", new { UserName = "devotee", Email = email, Password = password, ConfirmPassword = password }));
            return int.Parse(Sql("SELECT UserID FROM A_U_Management WHERE Email = '" + email + "'"));
        }

        [Fact]
        public void SignUpStoresTheUserWithBothPasswordsHashed()
        {
            string email = Unique("u") + "@site.example";
            Assert.Equal("\"1\"", PostJson("Signup/PostUserRegistration", new { UserName = "ravi", FullName = "Ravi Kumar", Email = email, Password = "secret1", ConfirmPassword = "secret1" }));
            // Four '|'-separated columns come back: the first nine characters of each stored
            // password, whether the two stored values differ, and the full name. The 1 shows the
            // two hashes differ even though the same text was entered in both fields.
            Assert.Equal("$HASH|V1$|$HASH|V1$|1|Ravi Kumar", Sql("SELECT substr(ConfirmPassword, 1, 9), substr(Password, 1, 9), ConfirmPassword <> Password, FullName FROM A_U_Management WHERE Email = '" + email + "'"));

            // A second registration with the same email is refused with "0", whatever the other
            // fields hold, and the row count stays at one.
            Assert.Equal("\"0\"", PostJson("Signup/PostUserRegistration", new { UserName = "again", Email = email, Password = "x", ConfirmPassword = "x" }));
            Assert.Equal("1", Sql("SELECT COUNT(*) FROM A_U_Management WHERE Email = '" + email + "'"));
        }

        [Fact]
        public void LoginAnswersTheUserOnlyForTheRightPassword()
        {
            string email = Unique("admin") + "@site.example";
            int id = SignUp(email, "secret2");
            // FirstName is not sent at sign-up, so it is written directly to check that login
            // returns it.
            Sql("UPDATE A_U_Management SET FirstName = 'Ravi' WHERE UserID = " + id);

            var user = JToken.Parse(PostJson("Login/Login", new { Email = email, Password = "secret2" }));
            Assert.Equal(email, (string)user["Email"]);
            // A user made through sign-up logs in with RoleId 1.
            Assert.Equal(1, (int)user["RoleId"]);
            Assert.Equal(id, (int)user["UserID"]);
            Assert.Equal("Ravi", (string)user["FirstName"]);
            Assert.Equal("devotee", (string)user["UserName"]);
            // The stored password must not come back in the login reply.
            Assert.Null((string)user["Password"]);

            Assert.Equal("\"fail\"", PostJson("Login/Login", new { Email = email, Password = "wrong" }));
            // Sending the stored hash itself as the password must also fail. Login accepts only
            // the typed text that matches, not the stored value.
            Assert.Equal("\"fail\"", PostJson("Login/Login", new { Email = email, Password = Sql("SELECT Password FROM A_U_Management WHERE UserID = " + id) }));

            // A password stored in plain text before hashing still logs in, and is hashed then.
            Sql("UPDATE A_U_Management SET Password = 'old' WHERE UserID = " + id);
            Assert.Equal(id, (int)JToken.Parse(PostJson("Login/Login", new { Email = email, Password = "old" }))["UserID"]);
            // After that login the row holds a hashed value. The next login checks that the same
            // plain password still works against it.
            Assert.StartsWith("$HASH|V1$", Sql("SELECT Password FROM A_U_Management WHERE UserID = " + id));
            Assert.Equal(id, (int)JToken.Parse(PostJson("Login/Login", new { Email = email, Password = "old" }))["UserID"]);
        }

        [Fact]
        public void UsersAreListedWithTheNamesOfTheirPlacesAndRoleAndDeleted()
        {
            // Seeds one country, one state and one city, and makes sure role 1 exists, so the
            // listing has names to join. The new rows are taken by their largest ID right after
            // insertion.
            Sql("INSERT INTO C_Country(CntName) VALUES('UCountry'); INSERT INTO C_State(StateName) VALUES('UState'); INSERT INTO C_City(CityName) VALUES('UCity'); INSERT OR IGNORE INTO A_U_RoleMaster(RoleID, RoleName) VALUES(1, 'Admin');");
            string email = Unique("list") + "@site.example";
            Assert.Equal("\"1\"", PostJson("Signup/PostUserRegistration", new
            {
                UserName = "lister", Email = email, Password = "p", ConfirmPassword = "p",
                Country = int.Parse(Sql("SELECT MAX(CntID) FROM C_Country")),
                State = int.Parse(Sql("SELECT MAX(StateID) FROM C_State")),
                City = int.Parse(Sql("SELECT MAX(CityID) FROM C_City"))
            }));

            var user = GetJson("Users/GetUserRegistration").Single(u => (string)u["Email"] == email);
            Assert.Equal("UCity", (string)user["City"]);
            Assert.Equal("UState", (string)user["State"]);
            Assert.Equal("UCountry", (string)user["Country"]);
            // The listing puts the role's name, not its number, in the RoleId field.
            Assert.Equal(Sql("SELECT RoleName FROM A_U_RoleMaster WHERE RoleID = 1"), (string)user["RoleId"]);
            // Password is present in each row as a key, but its value is null.
            Assert.Equal(JTokenType.Null, user["Password"].Type);

            // Deletion is a GET with the UserID in the path. Afterwards the row count for the
            // email drops to zero.
            Get("Users/GetDeleteUserData/" + (int)user["UserID"]);
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM A_U_Management WHERE Email = '" + email + "'"));
        }

        [Fact]
        public void InternalMailShowsInSentAndInboxAndMovesToDeleted()
        {
            // Both users get UserName devotee from SignUp. The mail user list reports that value
            // under FullName.
            int from = SignUp(Unique("from") + "@site.example", "p");
            int to = SignUp(Unique("to") + "@site.example", "p");
            Assert.Contains(GetJson("MailSystem/GetAllUsersAngular"), u => (int)u["UserID"] == to && (string)u["FullName"] == "devotee");

            string subject = Unique("Subject");
            // Sender and recipient IDs are sent as text fields.
            PostJson("MailSystem/PostSaveMail", new { FromID = from.ToString(), ToID = to.ToString(), Subject = subject, Message = "Om" });
            var sent = GetJson("MailSystem/GetSentMails/" + from).Single(m => (string)m["Subject"] == subject);
            Assert.Contains(GetJson("MailSystem/InboxMails/" + to), m => (string)m["Subject"] == subject);
            Assert.Empty(GetJson("MailSystem/DeletedMailData/" + from));

            // Deleting by MailID has three effects. The mail leaves the sender's sent list and the
            // recipient's inbox, and it appears in the sender's deleted list with DeletedOn set.
            Get("MailSystem/GetDeleteMailData/" + (int)sent["MailID"]);
            Assert.Empty(GetJson("MailSystem/GetSentMails/" + from));
            Assert.DoesNotContain(GetJson("MailSystem/InboxMails/" + to), m => (string)m["Subject"] == subject);
            Assert.Contains(GetJson("MailSystem/DeletedMailData/" + from), m => (string)m["Subject"] == subject && m["DeletedOn"].Type != JTokenType.Null);
        }
    }
}

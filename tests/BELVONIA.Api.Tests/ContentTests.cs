/*
 * Runs the site's content actions end to end through the API: group members, blogs, notifications
 * and uploaded notices, gallery images, videos, bhajan playlists, feedback and the contact form.
 * Uploads go as multipart forms built by PostForm. Stored files are checked by downloading the
 * link a list action returns and comparing the bytes. Each test names its rows with Unique and
 * finds them again in the list replies, so rows left by other runs don't disturb it.
 */
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Text;
using Xunit;
using static BELVONIA.Api.Tests.ApiClient;

namespace BELVONIA.Api.Tests
{
    public class ContentTests
    {
        [Fact]
        public void GroupMembersGetNumberedMemberIdsAndTheirImageIsStoredAsABlob()
        {
            // An empty prefix gives a bare eight-character group ID, which becomes the start of
            // every MemberID in the group.
            string group = Unique("");
            // The member data travels as one JSON text in the credentials field, next to an
            // optional profileimage file.
            string first = PostForm("Group/PostGroupMembersAngular",
                new { credentials = new JObject { ["GroupID"] = group, ["GroupName"] = "Annadana", ["MemberName"] = "Ravi" }.ToString() },
                File("profileimage", "ravi.png", "image of ravi"));
            Assert.Equal("\"1\"", first);
            PostForm("Group/PostGroupMembersAngular", new { credentials = new JObject { ["GroupID"] = group, ["GroupName"] = "Annadana", ["MemberName"] = "Sita" }.ToString() });

            var members = GetJson("Group/GetGroupMemberData/" + group);
            // A MemberID is built from three parts: the group ID, the first four letters of the
            // group name, and a running number. Ravi gets group+Anna1 and Sita gets group+Anna2.
            Assert.Equal(new[] { group + "Anna1", group + "Anna2" }, members.Select(m => (string)m["MemberID"]));
            Assert.Equal("image of ravi", Encoding.UTF8.GetString(Download((string)members[0]["MemberImage"])));
            // The first member's row reads TotalMembers 2 after the second joins, so earlier rows
            // carry the new count as well.
            Assert.Equal("2", Sql("SELECT TotalMembers FROM GroupMembersDetail WHERE MemberID = '" + group + "Anna1'"));
            // A group name shorter than four letters is used whole, giving group+s, then Om, then
            // 1.
            Assert.Equal("\"1\"", PostForm("Group/PostGroupMembersAngular", new { credentials = new JObject { ["GroupID"] = group + "s", ["GroupName"] = "Om", ["MemberName"] = "Uma" }.ToString() }));
            Assert.Equal(group + "sOm1", (string)GetJson("Group/GetGroupMemberData/" + group + "s")[0]["MemberID"]);
        }

        [Fact]
        public void BlogIsPostedReadAndDeleted()
        {
            string title = Unique("Blog");
            PostJson("Blog/PostBlog", new { BlogTitle = title, BlogContent = "<p>Om</p>" });
            var blog = GetJson("Blog/GetBlogs").Single(b => (string)b["BlogTitle"] == title);
            // The Id taken from the list reply is the key the read and delete actions use.
            var read = GetJson("Blog/GetBlogData/" + (int)blog["Id"]);
            Assert.Equal("<p>Om</p>", (string)read["BlogContent"]);
            // The read action returns the title under Blogname, not under BlogTitle.
            Assert.Equal(title, (string)read["Blogname"]);

            Get("Blog/GetDeleteBlogData/" + (int)blog["Id"]);
            Assert.DoesNotContain(GetJson("Blog/GetBlogs"), b => (string)b["BlogTitle"] == title);
        }

        [Fact]
        public void NotificationIsEnabledDisabledAndDeleted()
        {
            string title = Unique("Notice");
            PostJson("Notification/PostNotification", new { TitleName = title, Details = "Utsava" });
            int id = (int)GetJson("Notification/GetNotificationsData").Single(n => (string)n["TitleName"] == title)["Id"];
            // Refetches GetNotificationss on every call and returns the current status of this Id.
            System.Func<string> status = () => (string)GetJson("Notification/GetNotificationss").Single(n => (int)n["Id"] == id)["NotificationStatus"];
            Assert.Equal("Enable", status());

            // PostenableNotification moves the status from Enable to Disable, and
            // PostdisableNotification moves it from Disable back to Enable.
            PostJson("Notification/PostenableNotification", new { Id = id });
            Assert.Equal("Disable", status());
            PostJson("Notification/PostdisableNotification", new { Id = id });
            Assert.Equal("Enable", status());

            // Deleting answers success once. A second delete of the same Id finds no row and
            // answers failure.
            Assert.Equal("\"success\"", Get("Notification/GetDeleteNotificationData/" + id));
            Assert.Equal("\"failure\"", Get("Notification/GetDeleteNotificationData/" + id));
        }

        [Fact]
        public void UploadedNotificationDocumentIsShownThenArchivedThenDeleted()
        {
            string title = Unique("Circular");
            PostForm("Notification/Uploadnotificationdoc", new { Title = title }, File("doc", "circular.pdf", "%PDF circular"));
            var shown = GetJson("Notification/GetDynamicNotificationss").Single(n => (string)n["Title"] == title);
            int id = (int)shown["Id"];
            // A shown notice carries the label of the action available on it, Make InActive.
            Assert.Equal("Make InActive", (string)shown["Active"]);
            Assert.Equal("%PDF circular", Encoding.UTF8.GetString(Download((string)shown["BlobLink"])));
            Assert.Contains(GetJson("Notification/GetDynamicNotificationssNavbar"), n => (int)n["Id"] == id);

            // Deactivating removes the notice from the navbar list and moves it to the archived
            // list.
            Get("Notification/DeActivateDynamicNotificationData/" + id);
            Assert.DoesNotContain(GetJson("Notification/GetDynamicNotificationssNavbar"), n => (int)n["Id"] == id);
            Assert.Contains(GetJson("Notification/GetArchivedDynamicNotificationss"), n => (int)n["Id"] == id);

            // Activating brings the notice back to the main list. Deleting then removes it from
            // that list.
            Get("Notification/ActivateDynamicNotificationData/" + id);
            Assert.Contains(GetJson("Notification/GetDynamicNotificationss"), n => (int)n["Id"] == id);
            Get("Notification/GetDeleteDynamicNotificationData/" + id);
            Assert.DoesNotContain(GetJson("Notification/GetDynamicNotificationss"), n => (int)n["Id"] == id);
            // Id 0 matches no row, so activation answers failure.
            Assert.Equal("\"failure\"", Get("Notification/ActivateDynamicNotificationData/0"));
        }

        [Fact]
        public void GalleryImagesAreUploadedRecategorisedListedAndDeleted()
        {
            string category = Unique("Cat");
            PostJson("ImageUploadCategory/PostImageUploadCategory", new { ImageCategoryName = category });
            int categoryId = int.Parse(Sql("SELECT ImageCategoryID FROM ImageUploadCategory WHERE ImageCategoryName = '" + category + "'"));
            string title = Unique("Gopuram");
            // Two files under one title become two gallery images. Both start in the category
            // named Old, with ID 0.
            Assert.Equal("\"success\"", PostForm("Gallery/UploadImagesAngular", new { ImageTitle = title, ImageCategory = "Old", ImageCategoryID = "0" },
                File("a", "a.png", "first image"), File("b", "b.png", "second image")));

            var all = GetJson("Gallery/GetAllImages");
            var mine = all["Ascendinglist"].Where(i => (string)i["title"] == title).ToList();
            Assert.Equal(2, mine.Count);
            Assert.Equal("first image", Encoding.UTF8.GetString(Download((string)mine[0]["Bloblink"])));
            // Descendinglist starts at the highest Id, so its first entry is at least the Id of
            // the second new image.
            Assert.True((int)all["Descendinglist"][0]["Id"] >= (int)mine[1]["Id"]);

            // Two routes re-categorise an image. The Gallery one sends only the category ID, while
            // the ImageUploadCategory one also sends CategoryName. The listing then shows the
            // category's own name for the first image and Given for the second.
            PostJson("Gallery/UpdateGalleryUploadCategory", new { ImageID = (int)mine[0]["Id"], CategoryID = categoryId });
            PostJson("ImageUploadCategory/UpdateGalleryUploadCategory", new { ImageID = (int)mine[1]["Id"], CategoryID = categoryId, CategoryName = "Given" });
            var inCategory = GetJson("Gallery/GetCategoryImage/" + categoryId);
            Assert.Equal(new[] { category, "Given" }, inCategory.Select(i => (string)i["ImageCategory"]));
            // ImageID 0 matches no image, so the update answers failure.
            Assert.Equal("\"failure\"", PostJson("Gallery/UpdateGalleryUploadCategory", new { ImageID = 0, CategoryID = categoryId }));

            Get("Gallery/GetDeleteImage/" + (int)mine[0]["Id"]);
            // After the first image is deleted, the ManageImageGallery listing holds exactly one
            // image with this title.
            Assert.Single(GetJson("ManageImageGallery/GetAllImages"), i => (string)i["title"] == title);
        }

        [Fact]
        public void VideosAreAddedEditedListedAndDeleted()
        {
            string name = Unique("Video");
            // Video data goes as form fields, not JSON. Success is the quoted text 1.
            Assert.Equal("\"1\"", PostForm("Video/AddNewVideo", new { videoname = name, videobloblink = "http://videos.example/1" }));
            int id = (int)GetJson("Video/GetAllVideoList").Single(v => (string)v["FileName"] == name)["Id"];
            PostForm("Video/EditVideo", new { videoname = name + "e", videobloblink = "http://videos.example/2", id = id.ToString() });
            Assert.Contains(GetJson("Video/GetVideoList"), v => (int)v["Id"] == id && (string)v["Bloblink"] == "http://videos.example/2");

            // Adds rows with Videolist 2 and 3 directly. GetVideoListTwo is checked for the
            // Videolist 3 row, and GetVideoListThree for the Videolist 2 row.
            Sql("INSERT INTO C_MP4(FileName, Videolist) VALUES('" + name + "2', 2), ('" + name + "3', 3);");
            Assert.Contains(GetJson("Video/GetVideoListTwo"), v => (string)v["FileName"] == name + "3");
            Assert.Contains(GetJson("Video/GetVideoListThree"), v => (string)v["FileName"] == name + "2");

            // The first delete answers 1. Repeating it finds no row and answers 0.
            Assert.Equal("\"1\"", Get("Video/GetDeleteVideo/" + id));
            Assert.Equal("\"0\"", Get("Video/GetDeleteVideo/" + id));
        }

        [Fact]
        public void BhajanPlaylistsHoldTheirOwnSongs()
        {
            // Puts one song in playlist 1 and one in playlist 4. Assert.All passes on an empty
            // list, so NotEmpty is what proves playlist 4 returns rows.
            Sql("INSERT INTO C_MP3(Playlist) VALUES(1), (4);");
            Assert.All(GetJson("BhajanMusic/GetPlaylistOne"), s => Assert.Equal(1, (int)s["Playlist"]));
            Assert.All(GetJson("BhajanMusic/GetPlaylistFour"), s => Assert.Equal(4, (int)s["Playlist"]));
            Assert.NotEmpty(GetJson("BhajanMusic/GetPlaylistFour"));
        }

        [Fact]
        public void FeedbackIsSavedAndItsFlagsShowInTheList()
        {
            string name = Unique("Guest");
            // The rating goes under the field name StartRating, which is also the name the list
            // uses.
            Assert.Equal("\"1\"", PostJson("Feedback/PostsaveFeedback", new { Name = name, Email = "g@site.example", Remarks = "Peaceful", StartRating = 4 }));
            // Refetches the list on every call, so each check sees the flags as they are now.
            System.Func<JToken> mine = () => GetJson("Feedback/GetFeedbacks").Single(f => (string)f["Name"] == name);
            Assert.Equal("NO", (string)mine()["isActiveStatus"]);
            Assert.Equal(4, (int)mine()["StartRating"]);
            int id = (int)mine()["ID"];

            Get("Feedback/ActivateFeedback/" + id);
            Get("Feedback/DeleteFeedback/" + id);
            // After activate and delete, both flags read YES. The Active and Delete labels name
            // the reverse actions: Make Inactive and Undo Delete.
            Assert.Equal(new[] { "YES", "Make Inactive", "YES", "Undo Delete" }, new[] { "isActiveStatus", "Active", "isDeletedStatus", "Delete" }.Select(k => (string)mine()[k]));

            Get("Feedback/DeActivateFeedback/" + id);
            Get("Feedback/UnDeleteFeedback/" + id);
            Assert.Equal(new[] { "NO", "NO" }, new[] { "isActiveStatus", "isDeletedStatus" }.Select(k => (string)mine()[k]));
            // Id 0 matches no feedback, so delete answers failure.
            Assert.Equal("\"failure\"", Get("Feedback/DeleteFeedback/0"));
        }

        [Fact]
        public void ContactMessageIsMailedToTheManagerWithTheNameEncoded()
        {
            string message = Unique("Please call ");
            // The name contains markup, which must arrive HTML-encoded in the mail sent to the
            // manager address.
            Assert.Equal("\"success\"", PostJson("ContactUs/PostContactMessage", new { Name = "Ravi <b>", Email = "r@site.example", Message = message }));
            // The unique message text picks out exactly one message among everything in the mail
            // folder.
            string mail = Assert.Single(Mails(message));
            Assert.Contains("To: manager@mail.example", mail);
            Assert.Contains("Ravi &lt;b&gt;", mail);
        }
    }
}

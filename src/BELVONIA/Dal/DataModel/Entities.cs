/*
 * Entity Framework classes whose properties map one to one onto columns of same-named tables in
 * the DortarioEntities context. Each class needs a single key: where the key property is Id or the
 * class name plus Id (case ignored) EF finds it by convention, and every other key carries [Key].
 * These declarations hold no navigation properties, so EF infers no relationships and ID columns
 * such as RoleId or MailDocumentID are plain nullable ints. Nullable value types and strings give
 * nullable columns; dates, amounts and flags use a mix of DateTime?, string, int? and decimal?.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BELVONIA.Dal.DataModel
{
    public partial class A_U_Management
    {
        /// <summary>
        /// UserID matches neither Id nor A_U_ManagementId, so [Key] is required; as a single int
        /// key EF treats it as a database-generated identity.
        /// </summary>
        [Key]
        public int UserID { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string FullName { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        /// <summary>
        /// Password and ConfirmPassword are both columns; UserDetailsVM carries only Password.
        /// </summary>
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        /// <summary>
        /// City, State and Country hold integer IDs here, while UserDetailsVM carries them as
        /// strings.
        /// </summary>
        public int? City { get; set; }
        public int? State { get; set; }
        public int? Country { get; set; }
        public string AddressLineone { get; set; }
        public string AddressLinetwo { get; set; }
        public string Landmark { get; set; }
        public string Pincode { get; set; }
        public int? RoleId { get; set; }
    }

    public partial class A_U_RoleMaster
    {
        /// <summary>
        /// RoleID does not match A_U_RoleMasterId, hence [Key].
        /// </summary>
        [Key]
        public int RoleID { get; set; }
        public string RoleName { get; set; }
    }

    public partial class BookService
    {
        /// <summary>
        /// Id is found by convention. One booking row carries a single person's name, gothra,
        /// nakshathra and rashi, unlike ServiceDonationn's list of Persondata.
        /// </summary>
        public int Id { get; set; }
        public string ServicerName { get; set; }
        public string ServiceName { get; set; }
        public string ServiceDate { get; set; }
        public string ServiceBookingID { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Amount, ServiceDate and the counts are strings in the model, so parsing and validation
        /// fall to the code that writes them.
        /// </summary>
        public string Amount { get; set; }
        public string ServiceDuration { get; set; }
        public string TotalPeople { get; set; }
        public string PersonName { get; set; }
        public string PersonGothra { get; set; }
        public string PersonNakshathra { get; set; }
        public string PersonRashi { get; set; }
        public string PhoneNumber { get; set; }
        public string PanNumber { get; set; }
        public string Email { get; set; }
        public string RoomsNeeded { get; set; }
    }

    public partial class BookServiceList
    {
        /// <summary>
        /// This declaration holds only the key.
        /// </summary>
        public int Id { get; set; }
    }

    public partial class C_Activity
    {
        public int Id { get; set; }
        public string ActivityName { get; set; }
        public string Description { get; set; }
        public string CreatedBy { get; set; }
    }

    public partial class C_City
    {
        /// <summary>
        /// CityID is neither Id nor C_CityId, so [Key] marks it; the same holds for CntID, StateID
        /// and CommitteeID below.
        /// </summary>
        [Key]
        public int CityID { get; set; }
        public string CityName { get; set; }
        /// <summary>
        /// CityCntID and CityStateID are nullable ints; CityVM adds the matching names, which this
        /// class does not store.
        /// </summary>
        public int? CityCntID { get; set; }
        public int? CityStateID { get; set; }
    }

    public partial class C_Country
    {
        [Key]
        public int CntID { get; set; }
        public string CntName { get; set; }
        public string CrBy { get; set; }
    }

    public partial class C_Groupcreation
    {
        [Key]
        public int CommitteeID { get; set; }
        /// <summary>
        /// ActivityID is an int? but Subactivity is stored as text rather than an ID.
        /// </summary>
        public int? ActivityID { get; set; }
        public string Subactivity { get; set; }
        public string Committeename { get; set; }
        public string CommitteeDescription { get; set; }
        public string Purpose { get; set; }
        public string specialprogramme { get; set; }
        public DateTime? LastUpdated { get; set; }
    }

    public partial class C_Images
    {
        public int Id { get; set; }
        public string title { get; set; }
        public string Bloblink { get; set; }
        public DateTime? UploadedOn { get; set; }
        /// <summary>
        /// ImageCategory text and ImageCategoryID are both stored, so they can disagree if only one
        /// is set.
        /// </summary>
        public string ImageCategory { get; set; }
        public int? ImageCategoryID { get; set; }
    }

    public partial class C_MP3
    {
        public int Id { get; set; }
        /// <summary>
        /// Playlist is a nullable int; this declaration has no file or link column, unlike C_MP4.
        /// </summary>
        public int? Playlist { get; set; }
    }

    public partial class C_MP4
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string Bloblink { get; set; }
        public DateTime? AddedOn { get; set; }
        public int? Videolist { get; set; }
    }

    public partial class C_State
    {
        [Key]
        public int StateID { get; set; }
        public string StateName { get; set; }
        public string CrBy { get; set; }
    }

    public partial class C_Subactivity
    {
        public int Id { get; set; }
        /// <summary>
        /// ActivityId is a nullable int; C_Activity and C_Subactivity both use the conventional Id
        /// key.
        /// </summary>
        public int? ActivityId { get; set; }
        public string SubActivityName { get; set; }
        public string Description { get; set; }
        public string CreatedBy { get; set; }
    }

    public partial class CasteMaster
    {
        public int ID { get; set; }
        /// <summary>
        /// CasteMaster and DesignationMaster are plain ID and name pairs keyed by the Id
        /// convention.
        /// </summary>
        public string CasteName { get; set; }
    }

    public partial class DesignationMaster
    {
        public int ID { get; set; }
        public string DesignationName { get; set; }
    }

    public partial class Devotees_List
    {
        /// <summary>
        /// DevoteesID does not match Devotees_ListId, so [Key] marks it.
        /// </summary>
        [Key]
        public int DevoteesID { get; set; }
        public string LifeMembershipNo { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public string AadhaarNumber { get; set; }
        public string PanNumber { get; set; }
        public DateTime? AddedOn { get; set; }
        public DateTime? UpdatedOn { get; set; }
        /// <summary>
        /// Three nullable flags let one person belong to any mix of the lists; null is neither true
        /// nor false, so queries should test == true.
        /// </summary>
        public bool? IsDevotees { get; set; }
        public bool? IsPuduvattudars { get; set; }
        public bool? IsSevaSadhanaSubscribers { get; set; }
        public string Nakshatra { get; set; }
        public string Gothra { get; set; }
        public string SevaType { get; set; }
        /// <summary>
        /// SevaDate and the date parts Day, DayDate, Month, Year and FullDate are all strings, kept
        /// separately rather than as one DateTime.
        /// </summary>
        public string SevaDate { get; set; }
        public string Rashi { get; set; }
        public string Paksha { get; set; }
        public string Tithi { get; set; }
        public string Masa { get; set; }
        public string Day { get; set; }
        public string DayDate { get; set; }
        public string Month { get; set; }
        public string Year { get; set; }
        public string FullDate { get; set; }
    }

    public partial class DevoteesMail
    {
        public int Id { get; set; }
        public string ToVolunteer { get; set; }
        /// <summary>
        /// DevoteesMail and VolunteerMail share this shape, as do their two MailDocument classes.
        /// </summary>
        public int? FromUserID { get; set; }
        public string MailSubject { get; set; }
        public string MailMessage { get; set; }
        public DateTime? SentOn { get; set; }
        /// <summary>
        /// MailDocumentID is a nullable int with no declared relationship to a mail document table.
        /// </summary>
        public int? MailDocumentID { get; set; }
    }

    public partial class DevoteesMailDocument
    {
        public int Id { get; set; }
        public string DocumentType { get; set; }
        public string DocumentSize { get; set; }
        public string DocumentName { get; set; }
        public string DocumentUrl { get; set; }
        public DateTime? UploadedOn { get; set; }
        public string UploadType { get; set; }
        /// <summary>
        /// PdfByte is a string, not byte[], so PDF content has to be turned into text before it is
        /// stored here.
        /// </summary>
        public string PdfByte { get; set; }
    }

    public partial class Donation
    {
        public int DonationId { get; set; }
        /// <summary>
        /// Amount is decimal? here, where CustomerPaymentVM sends it as a string.
        /// </summary>
        public decimal? Amount { get; set; }
        public string DonationCategory { get; set; }
        /// <summary>
        /// ServiceDonationId is text, while DonationId is the int key found by convention.
        /// </summary>
        public string ServiceDonationId { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string Name { get; set; }
        public string Aadhaar { get; set; }
        public string PAN { get; set; }
        public string CIN { get; set; }
        public string Pincode { get; set; }
        public string Address { get; set; }
    }

    public partial class DonationCatrgory
    {
        public int Id { get; set; }
        public string DonationCategoryName { get; set; }
    }

    public partial class DonationEntry
    {
        public int Id { get; set; }
        public string DonorName { get; set; }
        /// <summary>
        /// Amount, date and identity fields are all strings; only CreatedOn is a DateTime?.
        /// </summary>
        public string DonationAmount { get; set; }
        public string DonorAddress { get; set; }
        public string DonationDate { get; set; }
        public string DonationIdentity { get; set; }
        public string IdentityNumber { get; set; }
        public string DonationType { get; set; }
        public string ModeOfReceipt { get; set; }
        public DateTime? CreatedOn { get; set; }
    }

    public partial class DynamicBlog
    {
        public int Id { get; set; }
        public string BlogTitle { get; set; }
        public string BlogContent { get; set; }
        public string Blogname { get; set; }
        public string Bloblink { get; set; }
        public string PdfByte { get; set; }
        /// <summary>
        /// CreatedOn and DeletedOn are strings here, unlike the DateTime? timestamps on
        /// DynamicNotificationn.
        /// </summary>
        public string CreatedOn { get; set; }
        public string DeletedOn { get; set; }
    }

    public partial class DynamicNotificationn
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string BlobLink { get; set; }
        /// <summary>
        /// Each of the three states has its own timestamp and nullable flag, so a row may be
        /// active, deleted and archived at once unless writers keep them apart.
        /// </summary>
        public DateTime? AddedOn { get; set; }
        public DateTime? DeletedOn { get; set; }
        public DateTime? ArchivedOn { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsDeleted { get; set; }
        public bool? IsArchived { get; set; }
    }

    public partial class Feedback
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Address { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// StartRating is a nullable int with no range limit in the model.
        /// </summary>
        public int? StartRating { get; set; }
        public DateTime? DateofFeedback { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsDeleted { get; set; }
    }

    public partial class GroupMembersDetail
    {
        public int Id { get; set; }
        /// <summary>
        /// GroupID and MemberID are stored as strings, not ints.
        /// </summary>
        public string GroupID { get; set; }
        public string GroupName { get; set; }
        public string MemberID { get; set; }
        public string MemberName { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string Pincode { get; set; }
        public string Designation { get; set; }
        public string MemberImage { get; set; }
        public int? TotalMembers { get; set; }
        public DateTime? AddedOn { get; set; }
    }

    public partial class ImageUploadCategory
    {
        /// <summary>
        /// ImageCategoryID does not match ImageUploadCategoryId, hence [Key];
        /// C_Images.ImageCategoryID uses the same name.
        /// </summary>
        [Key]
        public int ImageCategoryID { get; set; }
        public string ImageCategoryName { get; set; }
    }

    public partial class KumbhaabhishekaDevotee
    {
        [Key]
        public int KumbhaabhishekaID { get; set; }
        public string DevoteeName { get; set; }
        public string FamilyKarthru { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public string AadhaarNumber { get; set; }
        public string PanNumber { get; set; }
        public string Address { get; set; }
        public string Gothra { get; set; }
        /// <summary>
        /// Each lookup (nakshatra, rashi, seva, masa, paksha, tithi, prasada) is saved as both an
        /// ID and its name, so the two copies only agree if writers set both.
        /// </summary>
        public int? NakshatraID { get; set; }
        public string NakshatraName { get; set; }
        public int? RashiID { get; set; }
        public string RashiName { get; set; }
        public int? SevaID { get; set; }
        public string SevaName { get; set; }
        public int? MasaID { get; set; }
        public string MasaName { get; set; }
        public int? PakshaID { get; set; }
        public string PakshaName { get; set; }
        public int? TithiID { get; set; }
        public string TithiName { get; set; }
        public int? PrasadaSentID { get; set; }
        public string PrasadaSentName { get; set; }
        public string Sevaday { get; set; }
        public string ReceiptNumber { get; set; }
        /// <summary>
        /// Amount is int? here, whereas Donation and OnlineDonation use decimal?, so fractional
        /// amounts cannot be stored.
        /// </summary>
        public int? Amount { get; set; }
        public DateTime? CreatedOn { get; set; }
        public DateTime? EditedOn { get; set; }
    }

    public partial class Mail_Master
    {
        /// <summary>
        /// MailID needs [Key] because Mail_MasterId is the conventional name.
        /// </summary>
        [Key]
        public int MailID { get; set; }
        public string FromID { get; set; }
        public string ToID { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string Doclink { get; set; }
        public DateTime? SentOn { get; set; }
        public DateTime? DeletedOn { get; set; }
        /// <summary>
        /// IsSent and IsDeleted are nullable, with SentOn and DeletedOn recorded separately.
        /// </summary>
        public bool? IsSent { get; set; }
        public bool? IsDeleted { get; set; }
    }

    public partial class Masa
    {
        /// <summary>
        /// MasaID, PakshaID, RashiID, SevaID, TithiID and PrasadaSentID match the class name plus
        /// Id, so these lookups need no [Key].
        /// </summary>
        public int MasaID { get; set; }
        public string MasaName { get; set; }
        /// <summary>
        /// CreatedOn is nullable on all seven lookup classes.
        /// </summary>
        public DateTime? CreatedOn { get; set; }
    }

    public partial class Month
    {
        public int ID { get; set; }
        /// <summary>
        /// ID is the int key; MonthID is a separate string column.
        /// </summary>
        public string MonthID { get; set; }
        public string MonthName { get; set; }
    }

    public partial class MonthlyDonorsList
    {
        public int ID { get; set; }
        public string MonthName { get; set; }
        public string BlobLink { get; set; }
        public DateTime? CreatedOn { get; set; }
    }

    public partial class Nakshatra
    {
        /// <summary>
        /// NakshtraID is spelled without the a in Nakshatra, so convention misses it and [Key] is
        /// required.
        /// </summary>
        [Key]
        public int NakshtraID { get; set; }
        public string NakshatraName { get; set; }
        public DateTime? CreatedOn { get; set; }
    }

    public partial class Notification
    {
        public int Id { get; set; }
        public string TitleName { get; set; }
        public string Details { get; set; }
        public DateTime? AddedOn { get; set; }
        public bool? IsActive { get; set; }
    }

    public partial class OnlineDonation
    {
        public int Id { get; set; }
        /// <summary>
        /// UserId is a nullable int, so a donation row need not point at a user account.
        /// </summary>
        public int? UserId { get; set; }
        public string UserName { get; set; }
        public string Category { get; set; }
        /// <summary>
        /// Ammount is decimal?; SendReceipt and PdfDocDetail use the same name and type.
        /// </summary>
        public decimal? Ammount { get; set; }
        public string TransactionId { get; set; }
        public string TransactionStatus { get; set; }
        public bool? IsPaid { get; set; }
        public DateTime? Dateofpayment { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Aadhaar { get; set; }
        public string PAN { get; set; }
        public string CIN { get; set; }
        public string Address { get; set; }
        public string Pincode { get; set; }
        public string BookingID { get; set; }
        public string ServiceName { get; set; }
        public string ServicerName { get; set; }
        public string ServiceDuration { get; set; }
        public string ServiceDate { get; set; }
        /// <summary>
        /// TotaPeoples holds the count as text, like BookService.TotalPeople.
        /// </summary>
        public string TotaPeoples { get; set; }
        public string PersonName { get; set; }
        public string PersonGothra { get; set; }
        public string PersonNakshathra { get; set; }
        public string PersonRashi { get; set; }
    }

    public partial class Paksha
    {
        public int PakshaID { get; set; }
        public string PakshaName { get; set; }
        public DateTime? CreatedOn { get; set; }
    }

    public partial class PdfDocDetail
    {
        public int Id { get; set; }
        /// <summary>
        /// Repeats the payment fields of OnlineDonation and adds the document name, PDF name, text
        /// PdfByte and blob link.
        /// </summary>
        public string UserName { get; set; }
        public string Category { get; set; }
        public decimal? Ammount { get; set; }
        public string TransactionId { get; set; }
        public string TransactionStatus { get; set; }
        public bool? IsPaid { get; set; }
        public DateTime? Dateofpayment { get; set; }
        public string Email { get; set; }
        public string DocumentName { get; set; }
        public string PDFName { get; set; }
        public string PdfByte { get; set; }
        public string BlobLink { get; set; }
    }

    public partial class PrasadaSent
    {
        public int PrasadaSentID { get; set; }
        public string PrasadaSentName { get; set; }
        public DateTime? CreatedOn { get; set; }
    }

    public partial class Rashi
    {
        public int RashiID { get; set; }
        public string RashiName { get; set; }
        public DateTime? CreatedOn { get; set; }
    }

    public partial class Seva
    {
        public int SevaID { get; set; }
        public string SevaName { get; set; }
        public DateTime? CreatedOn { get; set; }
    }

    public partial class Tithi
    {
        public int TithiID { get; set; }
        public string TithiName { get; set; }
        public DateTime? CreatedOn { get; set; }
    }

    public partial class TransactionTable
    {
        /// <summary>
        /// Id is the conventional int key; TransactionId is a separate string column.
        /// </summary>
        public int Id { get; set; }
        public string TransactionId { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Amount is a string here, unlike the decimal? amounts on OnlineDonation.
        /// </summary>
        public string Amount { get; set; }
        public string Hash { get; set; }
        public string TransactionStatus { get; set; }
        public DateTime? Date { get; set; }
    }

    public partial class VolunteerMail
    {
        public int Id { get; set; }
        public string ToVolunteer { get; set; }
        public int? FromUserID { get; set; }
        public string MailSubject { get; set; }
        public string MailMessage { get; set; }
        public DateTime? SentOn { get; set; }
        public int? MailDocumentID { get; set; }
    }

    public partial class VolunteerMailDocument
    {
        public int Id { get; set; }
        public string DocumentType { get; set; }
        public string DocumentSize { get; set; }
        public string DocumentName { get; set; }
        public string DocumentUrl { get; set; }
        public DateTime? UploadedOn { get; set; }
        public string UploadType { get; set; }
        public string PdfByte { get; set; }
    }

    public partial class VolunteerRegistration
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string WhatsappNumber { get; set; }
        public string AadhaarNumber { get; set; }
        public string Pan { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// City, State and Country are text while StateID and CountryID are nullable ints, so both
        /// forms can be stored side by side.
        /// </summary>
        public int? StateID { get; set; }
        public int? CountryID { get; set; }
        public string Pincode { get; set; }
        public string Image { get; set; }
        public DateTime? CreatedOn { get; set; }
    }

    public partial class YearMaster
    {
        public int Id { get; set; }
        /// <summary>
        /// Year is a string; LastUpdated is the only timestamp.
        /// </summary>
        public string Year { get; set; }
        public DateTime? LastUpdated { get; set; }
    }
}

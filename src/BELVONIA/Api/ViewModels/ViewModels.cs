/*
 * Plain data classes with no behaviour. Several mirror a Dal.DataModel entity but add display
 * strings or change types, such as RoleId and Amount held as strings where the entities use int?
 * and decimal?, so copying between them needs conversion.
 */
using BELVONIA.Api.Classes;
using System;
using System.Collections.Generic;

namespace BELVONIA.Api.ViewModels
{
    public class LoginVM
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }

    public class UserDetailsVM
    {
        /// <summary>
        /// Same user fields as A_U_Management minus AddressLinetwo, Landmark and ConfirmPassword,
        /// with City, State and Country as strings instead of int? IDs.
        /// </summary>
        public int UserID { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string FullName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string AddressLineone { get; set; }
        public string Pincode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// RoleId is a string here but a nullable int on A_U_Management, so it has to be parsed
        /// when written back.
        /// </summary>
        public string RoleId { get; set; }
    }

    public class CityVM
    {
        public int CityID { get; set; }
        public string CityName { get; set; }
        public int? CityCntID { get; set; }
        public int? CityStateID { get; set; }
        /// <summary>
        /// StateName and CountryName have no column on C_City, so they are only set where the
        /// caller fills them.
        /// </summary>
        public string StateName { get; set; }
        public string CountryName { get; set; }
    }

    public class ContactUsVM
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Message { get; set; }
    }

    public class FeedbackVM
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Address { get; set; }
        public string Remarks { get; set; }
        public int? StartRating { get; set; }
        public DateTime? DateofFeedback { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsDeleted { get; set; }
        /// <summary>
        /// These four strings have no Feedback column; the entity's state lives only in the
        /// nullable IsActive and IsDeleted.
        /// </summary>
        public string isActiveStatus { get; set; }
        public string isDeletedStatus { get; set; }
        public string Active { get; set; }
        public string Delete { get; set; }
    }

    public class UploadVM
    {
    }

    public class Notify
    {
        public int Id { get; set; }
        public string TitleName { get; set; }
        public string Details { get; set; }
        public DateTime? AddedOn { get; set; }
        public bool? IsActive { get; set; }
        /// <summary>
        /// NotificationStatus has no column on Notification; the other fields match it one to one.
        /// </summary>
        public string NotificationStatus { get; set; }
    }

    public class DynamicNotificationVM
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string BlobLink { get; set; }
        public DateTime? AddedOn { get; set; }
        public DateTime? DeletedOn { get; set; }
        public bool? IsActive { get; set; }
        /// <summary>
        /// Covers DynamicNotificationn without ArchivedOn, IsArchived and IsDeleted; Active is a
        /// string with no column behind it.
        /// </summary>
        public string Active { get; set; }
    }

    public class PuduvattudarsList
    {
        /// <summary>
        /// Mirrors Devotees_List field for field and adds IntDay, a non-nullable int with no
        /// column, which stays 0 when unset.
        /// </summary>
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
        public bool? IsDevotees { get; set; }
        public bool? IsPuduvattudars { get; set; }
        public bool? IsSevaSadhanaSubscribers { get; set; }
        public string Nakshatra { get; set; }
        public string Gothra { get; set; }
        public string SevaType { get; set; }
        public string SevaDate { get; set; }
        public string Rashi { get; set; }
        public string Paksha { get; set; }
        public string Tithi { get; set; }
        public string Masa { get; set; }
        public string Day { get; set; }
        public string DayDate { get; set; }
        public int IntDay { get; set; }
        public string Month { get; set; }
        public string Year { get; set; }
        public string FullDate { get; set; }
    }

    public class CustomerPaymentVM
    {
        public string DonationId { get; set; }
        /// <summary>
        /// Amount is a string here while Donation.Amount is decimal?, so text such as 500.00 has to
        /// parse as a decimal before saving.
        /// </summary>
        public string Amount { get; set; }
        public string DonationCategory { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string Aadhaar { get; set; }
        public string Pan { get; set; }
        public string CIN { get; set; }
        public string Pincode { get; set; }
        public string Address { get; set; }
    }

    public class PaymentVM
    {
        public int PaymentID { get; set; }
    }

    public class PayUPaymentVM
    {
        public string UserId { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Amount is text here; OnlineDonation.Ammount is decimal?.
        /// </summary>
        public string Amount { get; set; }
        public string DesBusiness { get; set; }
        public string Mobileno { get; set; }
        public string Email { get; set; }
        public string Aadhaar { get; set; }
        public string Pan { get; set; }
        public string CIN { get; set; }
        public string Pincode { get; set; }
        public string Address { get; set; }
        public string BookingID { get; set; }
    }

    public class RemotePostvm
    {
        public string FormName { get; set; }
        public string Url { get; set; }
        public string Method { get; set; }
        /// <summary>
        /// Same shape as RemotePost, with its dvo list exposed as valpair of name/value pairs.
        /// </summary>
        public List<DataViewObj> valpair { get; set; }
    }

    public class ServiceDonationn
    {
        public string ServicerName { get; set; }
        public string ServiceName { get; set; }
        public string ServiceDate { get; set; }
        public string ServiceDuration { get; set; }
        public string TotalPeople { get; set; }
        public string Address { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public string RoomsNeeded { get; set; }
        /// <summary>
        /// One entry per person; BookService and OnlineDonation each hold only a single set of
        /// person fields.
        /// </summary>
        public List<Persondata> PersonsDataList { get; set; }
    }

    public class Persondata
    {
        public string PersonName { get; set; }
        public string PersonGothra { get; set; }
        public string PersonNakshathra { get; set; }
        public string PersonRashi { get; set; }
    }

    public class SendReceipt
    {
        public string TransactionId { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Category { get; set; }
        /// <summary>
        /// Ammount matches the name and decimal? type used on OnlineDonation and PdfDocDetail.
        /// </summary>
        public decimal? Ammount { get; set; }
        public DateTime? Dateofpayment { get; set; }
    }

    public class PdfDetails
    {
        public string DocumentName { get; set; }
        /// <summary>
        /// Raw PDF bytes; PdfDocDetail.PdfByte is a string, so these need converting to text before
        /// that entity can hold them.
        /// </summary>
        public byte[] Pdf { get; set; }
    }
}

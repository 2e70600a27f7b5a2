/*
 * Follows donations and service bookings from the contribution form to the receipt. Along the way
 * it covers the payment-gateway form, a paid state written by SQL, receipt PDFs and their mail,
 * the paid-transaction lists, and Excel or form-based donation entry. The steps must run in order:
 * Contribute, then GetOrderDetailsforPayment to create the transaction and hash, then
 * PaidTransaction, then a mail action, because each reads rows the earlier one wrote. Mails are
 * found by transaction ID, so each paid donation's messages stay separate.
 */
using Newtonsoft.Json.Linq;
using OfficeOpenXml;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using static BELVONIA.Api.Tests.ApiClient;

namespace BELVONIA.Api.Tests
{
    public class PaymentTests
    {
        /// <summary>
        /// Posts a full contribution and parses the reply, a bare JSON number, as the DonationId.
        /// </summary>
        static int Contribute(string email)
        {
            return (int)JToken.Parse(PostJson("Contributions/CoustomerPayments", new
            {
                Amount = "501", DonationCategory = "Annadana", Name = "Donor", Email = email, Mobile = "98",
                Aadhaar = "1234", Pan = "ABCDE1234F", CIN = "", Pincode = "570001", Address = "Mysuru"
            }));
        }

        // The gateway's return marks a donation paid; it comes from outside this program, so the test does it.
        static string PaidTransaction(string bookingId, string date)
        {
            // Order details must already have been requested, so that an OnlineDonation row exists
            // with BookingID set to the donation ID or the service booking code.
            string transaction = Sql("SELECT TransactionId FROM OnlineDonation WHERE BookingID = '" + bookingId + "'");
            // Sets the three values the paid lists and receipts depend on: IsPaid, a success
            // status and the payment time.
            Sql("UPDATE OnlineDonation SET IsPaid = 1, TransactionStatus = 'success', Dateofpayment = '" + date + "' WHERE TransactionId = '" + transaction + "'");
            return transaction;
        }

        static string PaidDonation(string email, string date)
        {
            int id = Contribute(email);
            PostJson("Payu/GetOrderDetailsforPayment", new { PaymentID = id });
            return PaidTransaction(id.ToString(), date);
        }

        static void AssertMailedWithPdf(string marker, string to)
        {
            // Exactly one message with the marker goes to the given address, and it must carry a
            // Receipt.pdf attachment.
            string mail = Assert.Single(Mails(marker), m => m.Contains("To: " + to));
            Assert.Contains("filename=Receipt.pdf", mail);
            Assert.Contains("JVBERi0", mail);
        }

        [Fact]
        public void ContributionIsStoredUnderTheIdItAnswersEvenOnAnEmptyTable()
        {
            // Emptying Donation first checks the first ID handed out on an empty table. The reply
            // must be the ID the row is actually stored under.
            Sql("DELETE FROM Donation;");
            string email = Unique("d") + "@site.example";
            int id = Contribute(email);
            // The query returns name, amount and category, joined by '|'.
            Assert.Equal("Donor|501|Annadana", Sql("SELECT Name, Amount, DonationCategory FROM Donation WHERE DonationId = " + id + " AND Email = '" + email + "'"));
        }

        [Fact]
        public void PaymentFormCarriesTheDonationAndItsHashAndIsRecordedInIndianTime()
        {
            int id = Contribute(Unique("f") + "@site.example");
            JToken form = JToken.Parse(PostJson("Payu/GetOrderDetailsforPayment", new { PaymentID = id }));
            Assert.Equal("https://secure.payu.in/_payment", (string)form["Url"]);
            Assert.Equal("post", (string)form["Method"]);
            // The gateway form's fields arrive as name/value pairs under valpair. They are turned
            // into a dictionary by name.
            var fields = form["valpair"].ToDictionary(f => (string)f["name"], f => (string)f["value"]);
            Assert.Equal("501", fields["amount"]);
            Assert.Equal("ABCDE1234F", fields["udf2"]);

            // Rebuilds the hash text from eleven fields, key through udf5, joined by '|'. Six more
            // separators follow, then the salt. In short: value|value|…|udf5value||||||salt.
            string text = string.Join("|", new[] { "key", "txnid", "amount", "productinfo", "firstname", "email", "udf1", "udf2", "udf3", "udf4", "udf5" }.Select(k => fields[k])) + "||||||YOUR_MERCHANT_SALT";
            // Writes each byte as two lowercase hex digits, so the SHA-512 hash becomes 128
            // characters.
            string hash = string.Concat(SHA512.Create().ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            Assert.Equal(hash, fields["hash"]);

            string txn = fields["txnid"];
            // The same hash must be stored in TransactionTable under the form's txnid.
            Assert.Equal(hash, Sql("SELECT Hash FROM TransactionTable WHERE TransactionId = '" + txn + "'"));
            DateTime recorded = DateTime.Parse(Sql("SELECT Date FROM TransactionTable WHERE TransactionId = '" + txn + "'"));
            // Indian time is UTC plus five and a half hours. The stored Date must fall within two
            // minutes of that.
            Assert.InRange((recorded - DateTime.UtcNow.AddHours(5.5)).TotalMinutes, -2, 2);

            JToken status = GetJson("Payu/GetPaymentStatus?id=" + id);
            Assert.Equal(txn, (string)status["TransactionId"]);
            // Before any gateway return, the status is an empty string.
            Assert.Equal("", (string)status["TransactionStatus"]);
        }

        [Fact]
        public void ReceiptPdfIsStoredAsABlobAndMailedToTheDonorAndTheManager()
        {
            string email = Unique("r") + "@site.example";
            string transaction = PaidDonation(email, "2026-12-10 10:00:00");
            // The receipt mail is requested by transaction ID, not by donation ID.
            GetJson("Payu/GetMailPdf?id=" + transaction);

            string blob = Sql("SELECT BlobLink FROM PdfDocDetail WHERE TransactionId = '" + transaction + "'");
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(Download(blob)));
            // The PDF row records the donor's name, IsPaid 1 and the file name DortarioReceipt
            // plus the transaction ID plus .pdf.
            Assert.Equal("Donor|1|DortarioReceipt" + transaction + ".pdf", Sql("SELECT UserName, IsPaid, PDFName FROM PdfDocDetail WHERE TransactionId = '" + transaction + "'"));
            AssertMailedWithPdf(transaction, email);
            // The same receipt also goes, as a separate message, to the trust manager's address.
            AssertMailedWithPdf(transaction, "manager@trust.example");
        }

        [Fact]
        public void ReceiptPdfIsMadeOnlyThroughTheMailActions()
        {
            string transaction = PaidDonation(Unique("n") + "@site.example", "2026-12-10 11:00:00");
            // Each of these actions must answer a failing status, which Read turns into
            // HttpRequestException. None of them may leave a PdfDocDetail row.
            foreach (string action in new[] { "Payu/PdfConvertData", "Payu/PdfConvertDataService", "PayuServices/PdfConvertDataService", "SendReceiptMail/PdfConvertData" })
            {
                Assert.Throws<System.Net.Http.HttpRequestException>(() => PostJson(action, new { TransactionId = transaction }));
            }
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM PdfDocDetail WHERE TransactionId = '" + transaction + "'"));
        }

        [Fact]
        public void ServiceIsBookedPerPersonPaidForAndItsApplicationMailed()
        {
            // Adds a blank service row, so the services list has at least one entry.
            Sql("INSERT INTO BookServiceList(Id) VALUES(NULL);");
            Assert.NotEmpty(GetJson("Service/GetServicesList"));
            string email = Unique("s") + "@site.example";
            // The reply is the booking code as a JSON string. Two persons are sent, and one
            // BookService row is stored per person.
            string booking = (string)JToken.Parse(PostJson("Service/PostServicedonationData", new
            {
                ServicerName = "Priest", ServiceName = "Homa", ServiceDate = "2026-12-20", ServiceDuration = "2h", TotalPeople = "2",
                Address = "Mysuru", PhoneNumber = "98", Email = email, RoomsNeeded = "1",
                PersonsDataList = new[] { new { PersonName = "Asha", PersonGothra = "G1", PersonNakshathra = "Ashwini", PersonRashi = "Mesha" }, new { PersonName = "Bala", PersonGothra = "G2", PersonNakshathra = "Bharani", PersonRashi = "Vrishabha" } }
            }));
            // A booking code is BOOK, optionally followed by ID, then twelve uppercase hex digits,
            // as in BOOK0A1B2C3D4E5F.
            Assert.Matches("^BOOK(ID)?[0-9A-F]{12}$", booking);
            Assert.Equal("2", Sql("SELECT COUNT(*) FROM BookService WHERE ServiceBookingID = '" + booking + "' AND Email = '" + email + "'"));
            Assert.Equal("Homa", (string)GetJson("Service/GetServiceDetailsforPayment?id=" + booking)["ServiceName"]);

            // The service payment reuses the booking code as DonationId and answers it back.
            Assert.Equal(booking, (string)JToken.Parse(PostJson("Service/CoustomerPaymentsService", new { DonationId = booking, Amount = "1001", DonationCategory = "Homa", Name = "Booker", Email = email })));
            JToken form = GetJson("PayuServices/GetOrderDetailsforServicePayment?id=" + booking);
            Assert.Contains(form["valpair"], f => (string)f["name"] == "amount" && (string)f["value"] == "1001");
            // The status reports the payer's Name, Booker, as UserName, not any of the person
            // names.
            Assert.Equal("Booker", (string)GetJson("PayuServices/GetPaymentStatus?id=" + booking)["UserName"]);

            string transaction = PaidTransaction(booking, "2026-12-11 09:00:00");
            GetJson("PayuServices/GetMailServicePdf?id=" + transaction);
            AssertMailedWithPdf(transaction, email);
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(Download(Sql("SELECT BlobLink FROM PdfDocDetail WHERE TransactionId = '" + transaction + "'"))));
            // Service receipts are named Dortario plus the transaction ID, without the word
            // Receipt.
            Assert.Equal("Dortario" + transaction + ".pdf", Sql("SELECT PDFName FROM PdfDocDetail WHERE TransactionId = '" + transaction + "'"));
        }

        [Fact]
        public void OnlyPaidDonationsAreListedAndThePeriodFilterKeepsItsDates()
        {
            string paid = PaidDonation(Unique("p") + "@site.example", "2025-03-15 12:00:00");
            int unpaid = Contribute(Unique("u") + "@site.example");
            // This donation gets order details, so it has a transaction, but it is never marked
            // paid.
            PostJson("Payu/GetOrderDetailsforPayment", new { PaymentID = unpaid });

            foreach (string list in new[] { "Receipt/GetTrancDetails1", "TransactionDetails/GetPaymetslistPayU" })
            {
                var rows = GetJson(list);
                Assert.Contains(rows, r => (string)r["TransactionId"] == paid);
                // BookingID holds the donation ID as text, so the unpaid donation is matched by
                // its number as a string.
                Assert.DoesNotContain(rows, r => (string)r["BookingID"] == unpaid.ToString());
            }
            Assert.Equal(paid, (string)GetJson("TransactionDetails/GetTrancDetailsAngular/" + paid)["TransactionId"]);
            Assert.Equal(paid, (string)GetJson("TransactionDetails/GetReceiptDownload?id=" + paid)["TransactionId"]);

            // The period is passed as id=from,to with dd-MM-yyyy dates, and both ends include
            // their whole day. A one-day period on the payment day finds the row; a period
            // starting the next day does not.
            Assert.Contains(GetJson("TransactionDetails/GetPeriodwisedata?id=15-03-2025,15-03-2025"), r => (string)r["TransactionId"] == paid);
            Assert.Contains(GetJson("TransactionDetails/GetPeriodwisedata?id=01-03-2025,31-03-2025"), r => (string)r["TransactionId"] == paid);
            Assert.DoesNotContain(GetJson("TransactionDetails/GetPeriodwisedata?id=16-03-2025,31-12-2025"), r => (string)r["TransactionId"] == paid);
            // Text that is not a period gives an empty list, not an error status.
            Assert.Empty(GetJson("TransactionDetails/GetPeriodwisedata?id=not-a-period"));
        }

        [Fact]
        public void ReceiptMailGoesToWhomTheActionNames()
        {
            string email = Unique("m") + "@site.example";
            string transaction = PaidDonation(email, "2026-12-12 08:00:00");
            // The mail actions take the OnlineDonation row's Id, not the transaction ID.
            string id = Sql("SELECT Id FROM OnlineDonation WHERE TransactionId = '" + transaction + "'");

            Get("SendReceiptMail/SendMailtoUser/" + id);
            AssertMailedWithPdf(transaction, email);
            Assert.Equal("DortarioReceipt" + transaction + ".pdf", Sql("SELECT PDFName FROM PdfDocDetail WHERE TransactionId = '" + transaction + "'"));
            // SendMailtoUser writes only the donor's message.
            Assert.DoesNotContain(Mails(transaction), m => m.Contains("To: manager@"));

            Get("SendReceiptMail/SendMailtoManager/" + id);
            Assert.Single(Mails(transaction), m => m.Contains("To: manager@"));

            Get("SendReceiptMail/SendMailtoBoth/" + id);
            // SendMailtoBoth adds one message to each address. That makes four with the marker:
            // user, manager, then one more each.
            Assert.Equal(4, Mails(transaction).Count);
        }

        /// <summary>
        /// Builds an in-memory workbook with headings in row 1 and one donation in row 2. The
        /// checks below read the amount from column 2, the date from 4, the identity number from 6
        /// and the mode from 8.
        /// </summary>
        static byte[] Workbook(string sheet, string donor)
        {
            using (var package = new ExcelPackage())
            {
                var ws = package.Workbook.Worksheets.Add(sheet);
                string[] row = { donor, "1000", "Mysuru", "01-12-2026", "PAN", "ABCDE1234F", "Cash", "Counter" };
                for (int c = 0; c < row.Length; c++)
                {
                    ws.Cells[1, c + 1].Value = "Heading" + c;
                    ws.Cells[2, c + 1].Value = row[c];
                }
                return package.GetAsByteArray();
            }
        }

        [Fact]
        public void ExcelRowsOfSheet1BecomeDonationEntries()
        {
            string donor = Unique("Excel");
            // Only a sheet named Sheet1 is read. The same data on a sheet called Donors gives an
            // error reply further on.
            Assert.Equal("\"Uploaded\"", PostForm("DonationEntry/UploadExcelData", new { }, Tuple.Create("file", donor + ".xlsx", Workbook("Sheet1", donor))));
            JToken entry = GetJson("DonationEntry/GetDonationDetails").Single(e => (string)e["DonorName"] == donor);
            Assert.Equal(new[] { "1000", "01-12-2026", "ABCDE1234F", "Counter" }, new[] { "DonationAmount", "DonationDate", "IdentityNumber", "ModeOfReceipt" }.Select(k => (string)entry[k]));

            string other = Unique("Other");
            Assert.Equal("\"Error while Uploading\"", PostForm("DonationEntry/UploadExcelData", new { }, Tuple.Create("file", other + ".xlsx", Workbook("Donors", other))));
            // A .csv file is refused as unsupported.
            Assert.Equal("\"Uploading not supported\"", PostForm("DonationEntry/UploadExcelData", new { }, File("file", other + ".csv", "a,b")));
            // A folder under src/Excel with the upload's file name blocks the file from being
            // written there. The upload must then end in an error reply and leave no entry. The
            // folder is removed afterwards.
            string blocked = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Root, "src", "Excel", other + ".xlsx")).FullName;
            Assert.Equal("\"Error while Uploading\"", PostForm("DonationEntry/UploadExcelData", new { }, Tuple.Create("file", other + ".xlsx", Workbook("Sheet1", other))));
            System.IO.Directory.Delete(blocked);
            Assert.DoesNotContain(GetJson("DonationEntry/GetDonationDetails"), e => (string)e["DonorName"] == other);
        }

        [Fact]
        public void DonationEntryIsSavedListedAndDeleted()
        {
            string donor = Unique("Entry");
            // Form fields use the names the action reads, such as ModeofReceipt and IIdentity. The
            // list reports the mode as ModeOfReceipt.
            Assert.Equal("\"success\"", PostForm("DonationEntry/PostSaveDonationEntry", new { DonorName = donor, DonationType = "Cash", DonationAmount = "100", ModeofReceipt = "Counter", IIdentity = "PAN", IdentityNumber = "X1", DonorAddress = "Mysuru" }));
            JToken entry = GetJson("DonationEntry/GetDonationDetails").Single(e => (string)e["DonorName"] == donor);
            Assert.Equal("Counter", (string)entry["ModeOfReceipt"]);

            // Delete is a form post, with the row Id sent as text.
            PostForm("DonationEntry/PostDeleteEntry", new { DonationDetailsID = ((int)entry["Id"]).ToString() });
            Assert.DoesNotContain(GetJson("DonationEntry/GetDonationDetails"), e => (string)e["DonorName"] == donor);
        }

        [Fact]
        public void MonthlyDonorsListIsUploadedReplacedAndDeleted()
        {
            string month = Unique("May");
            PostForm("DonorsList/UploadDonosList", new { DonorsMonth = month }, File("list", "may.pdf", "%PDF may donors"));
            JToken list = GetJson("DonorsList/GetMonthlyDonorsLists").Single(l => (string)l["MonthName"] == month);
            Assert.Equal("%PDF may donors", Encoding.UTF8.GetString(Download((string)list["BlobLink"])));
            int id = (int)list["ID"];

            // An update that includes a file replaces both the month name and the stored file.
            PostForm("DonorsList/UpdateDonosList", new { EditMonthName = month + "j", EditMonthID = id.ToString() }, File("list", "june.pdf", "%PDF june donors"));
            list = GetJson("DonorsList/GetMonthlyDonorsLists").Single(l => (int)l["ID"] == id);
            Assert.Equal(month + "j", (string)list["MonthName"]);
            Assert.Equal("%PDF june donors", Encoding.UTF8.GetString(Download((string)list["BlobLink"])));
            // An update without a file changes only the name, and the earlier file stays linked.
            PostForm("DonorsList/UpdateDonosList", new { EditMonthName = month + "k", EditMonthID = id.ToString() });
            Assert.Equal("%PDF june donors", Encoding.UTF8.GetString(Download((string)GetJson("DonorsList/GetMonthlyDonorsLists").Single(l => (int)l["ID"] == id)["BlobLink"])));

            Get("DonorsList/GetDeleteDonorListData/" + id);
            Assert.DoesNotContain(GetJson("DonorsList/GetMonthlyDonorsLists"), l => (int)l["ID"] == id);
        }
    }
}

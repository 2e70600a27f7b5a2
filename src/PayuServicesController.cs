/*
 * Runs the payment and receipt flow for booked services, using the single database context held by
 * this controller for every query. The first action reads a Donation by its service donation id
 * and turns it into a payment request through Upay. The second returns the online donation stored
 * for a booking id. The third starts from a transaction id. It draws a two-page PDF, writes it to
 * disk, hands the bytes to BlobDocuments and records them as a PdfDocDetail row. It then reads the
 * newest stored copy back and emails it. Order matters in that last path: PdfConvertDataService
 * must save its row before GetMailServicePdf queries PdfDocDetails, or there is nothing to attach.
 */
using BELVONIA.Api.Classes;
using BELVONIA.Api.ViewModels;
using BELVONIA.Api.ProcessComponents.DocumentRead;
using BELVONIA.Dal.DataModel;
using Newtonsoft.Json;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Web.Http;
using XFontStyle = PdfSharp.Drawing.XFontStyleEx;

namespace BELVONIA.Api.WebControllers
{
    /// <summary>
    /// Web API controller whose public methods are routed as GET actions, except the one marked
    /// NonAction and the two static helpers, which are called from inside the class.
    /// </summary>
    public class PayuServicesController : ApiController
    {
        /// <summary>
        /// One context is shared by every action and private lookup below. The SaveChanges call in
        /// PdfConvertDataService therefore commits through the same instance that GetMailServicePdf
        /// then queries.
        /// </summary>
        private DortarioEntities db = new DortarioEntities();
        #region order details for service
        /// <summary>
        /// Returns whatever Upay.PayAmount builds from the donation, so the response body's shape
        /// is decided there and not here.
        /// </summary>
        [HttpGet]
        public IHttpActionResult GetOrderDetailsforServicePayment([FromUri(Name = "id")] string id)
        {
            // FirstOrDefault with no ordering: if several donations share one service donation id,
            // any one of them may be used.
            var donation = db.Donations.Where(c => c.ServiceDonationId == id).FirstOrDefault();
            // An unknown id gives 404 before any payment object is built.
            if (donation == null)
            {
                return NotFound();
            }


            // UserId is always the string "0" here. The service donation id is copied into
            // BookingID, the same field GetPaymentStatus filters OnlineDonations by.
            var odvm = new PayUPaymentVM
            {
                Amount=donation.Amount.ToString(),
                Email=donation.Email,
                UserName=donation.Name,
                Mobileno=donation.Mobile,
                UserId=0.ToString(),
                DesBusiness=donation.DonationCategory,
                Aadhaar=donation.Aadhaar,
                Pan=donation.PAN,
                CIN=donation.CIN,
                Pincode=donation.Pincode,
                Address=donation.Address,
                BookingID=donation.ServiceDonationId

                
            };
            Upay pay = new Upay();
            // The payment view model goes to Upay and its result is passed straight to the client.
            var remotePostvm = pay.PayAmount(odvm);

            return Ok(remotePostvm);
        }
        #endregion
        #region takepaymentstatus
        /// <summary>
        /// Looks up a stored online donation by booking id and returns it unchanged.
        /// </summary>
        [HttpGet]
        public IHttpActionResult GetPaymentStatus([FromUri(Name = "id")] string id)
        {
            var det=db.OnlineDonations.Where(c=>c.BookingID==id).FirstOrDefault();

            // Unlike the other two actions, a missing row is not turned into 404: Ok is returned
            // with a null body.
            return Ok(det);

        }
        #endregion
        #region GetMailServicePdf

        /// <summary>
        /// Generates the receipt PDF for a transaction, stores it, emails it to the address on the
        /// donation row, and returns a small summary of that row.
        /// </summary>
        [HttpGet]
        public IHttpActionResult GetMailServicePdf([FromUri(Name = "id")] string id)
        {
            var sendmail=db.OnlineDonations.Where(c=>c.TransactionId==id).FirstOrDefault();
            // A transaction id with no OnlineDonations row returns 404 before any PDF is drawn or
            // mail sent.
            if (sendmail == null)
            {
                return NotFound();
            }

            // Copies only the fields the response and the mail need; the PDF itself is built from
            // fresh queries inside PdfConvertDataService.
            var senrec = new SendReceipt
            {
                TransactionId = sendmail.TransactionId,
                UserName = sendmail.UserName,
                Dateofpayment = sendmail.Dateofpayment,
                Email = sendmail.Email,
                Ammount = sendmail.Ammount,
                Category = sendmail.Category

            };

            // The returned PdfDetails is ignored. What matters is the PdfDocDetail row this call
            // saves, which the next query reads.
            PdfConvertDataService(senrec);
           
           
            // Each call adds a new PdfDocDetail row, so several can exist for one transaction.
            // Ordering by Id descending picks the one just saved.
            var listage = db.PdfDocDetails.Where(c => c.TransactionId == senrec.TransactionId).OrderByDescending(c => c.Id).Select(c => c.PdfByte).FirstOrDefault();
           
            // PdfByte holds the file as base64 and is decoded back to raw bytes for the
            // attachment. If no row were found, null reaches Convert.FromBase64String, which
            // throws ArgumentNullException.
            var bytar = Convert.FromBase64String(listage);
           
            // Mail is sent synchronously inside the request. Any failure propagates out of this
            // action after the PDF row has already been committed.
            SendMailReceipt(sendmail.TransactionId,sendmail.UserName,sendmail.Dateofpayment,sendmail.Email,sendmail.Ammount,sendmail.Category,bytar);
          
            // The client gets the receipt summary only, not the PDF bytes or the blob link.
            return Ok(senrec);
        }

        #region PdfConvertDataService
        /// <summary>
        /// NonAction keeps this public method from being exposed as a Web API action. It builds two
        /// pages, saves them to disk, and inserts a PdfDocDetail row.
        /// </summary>
        [NonAction]
        public PdfDetails PdfConvertDataService(SendReceipt senrec)
        {

           
            int inc = 0;
            

            // A new document with default page size. Both pages are added to this one document and
            // saved together.
            PdfDocument doc = new PdfDocument();
            doc.Info.Title = "Receipt PDF";
            PdfPage page = doc.AddPage();

            // A run of underscores drawn as text acts as a horizontal rule. It is drawn twice on
            // the same line, at x 0 and x 340, to span the page.
            string line = "__________________________________________________________________________________________";


            XFont font = new XFont("Verdana", 10, XFontStyle.Regular);
            XFont font1 = new XFont("Verdana", 6, XFontStyle.Regular);
            XFont fontBold = new XFont("Verdana", 8, XFontStyle.Bold);
            XFont fontBold2 = new XFont("Verdana", 26, XFontStyle.Bold);
            XFont fontBold3 = new XFont("Verdana", 15, XFontStyle.Bold);
            XFont fontBold4 = new XFont("Verdana", 9, XFontStyle.Bold);

            // All first-page drawing goes through this graphics object.
            XGraphics gfx = XGraphics.FromPdfPage(page);
            // Every text box spans the full page size from its offset. TopCenter centres across
            // the page, while the TopLeft lines begin at their fixed x offset, such as 240 or 140.
            gfx.DrawString("SRI DORTARIO TRUST", font, XBrushes.Black, new XRect(0, 30, page.Width.Point, page.Height.Point), XStringFormats.TopCenter);
            gfx.DrawString("Sampletown, Sample District", font, XBrushes.Black, new XRect(240, 45, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx.DrawString("SREE DORTARIOSHRAMA TRUST (Regd),SAMPLETOWN,SAMPLE DIST.", font, XBrushes.Black, new XRect(140, 60, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx.DrawString("Mo:0000000000,Ph:00000-000000 Mail:manager@dortario.example", font, XBrushes.Black, new XRect(130, 75, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx.DrawString(line, fontBold, XBrushes.Black, new XRect(0, 100, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx.DrawString(line, fontBold, XBrushes.Black, new XRect(340, 100, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            // DateTime.Now marks when the PDF is generated, not when payment was made, and is
            // formatted with the server's current culture.
            gfx.DrawString("Date : " + DateTime.Now.ToString(), fontBold, XBrushes.Black, new XRect(350, 120, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx.DrawString("Appplication For Programs", fontBold3, XBrushes.Red, new XRect(0, 140, page.Width.Point, page.Height.Point), XStringFormats.TopCenter);
            gfx.DrawString("Details of Service and Devotees", fontBold4, XBrushes.Black, new XRect(0, 170, page.Width.Point, page.Height.Point), XStringFormats.TopCenter);
            inc = inc + 30;

            // Every helper below runs its own query keyed by the transaction id, and those reading
            // BookServices run two. A missing row makes each one return null, which prints as an
            // empty value after its label.
            string service = GetService(senrec.TransactionId);
            string dateofservice = GetDateofService(senrec.TransactionId);
            string servicedateofservice = GetServiceDuration(senrec.TransactionId);
            string phoneNumber = GetPhoneNumber(senrec.TransactionId);
            string address = GetAddress(senrec.TransactionId);
            string totalpeople = GetTotalPeople(senrec.TransactionId);
            string tranId = GetTransactionID(senrec.TransactionId);
            string transusername=GetTransUserName(senrec.TransactionId);
            string transamt=GetTransAmmount(senrec.TransactionId);
            string transdate=GetTransDate(senrec.TransactionId);
            string transemail=GetTransEmail(senrec.TransactionId);
            string transcategory=GetTransCategory(senrec.TransactionId);
            string transstatus=GetTransStatus(senrec.TransactionId);
            string transpaid=GetTransPaid(senrec.TransactionId);

            string pan=GetTransPan(senrec.TransactionId);
            string Aadhar = GetTransAadhaar(senrec.TransactionId);
            string cin = GetTransCin(senrec.TransactionId);
            string transaddress= GetTransaddress(senrec.TransactionId);
            string transpincode= GetTranspincode(senrec.TransactionId);

            // The file name depends only on the transaction id, e.g. "T42" gives DortarioT42.pdf.
            // Repeated calls for the same transaction therefore reuse the same disk path.
            string filename = "Dortario" + tranId;
            // The numbered detail lines sit at a fixed left margin of 20 and step down 30 points
            // each, from y 200 to 440. The person table starts below them at 470.
            gfx.DrawString("1. Service / Program : " + service, fontBold4, XBrushes.Black, new XRect(20, 200, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx.DrawString("2. Date :" + dateofservice, fontBold4, XBrushes.Black, new XRect(20, 230, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx.DrawString("3. Duration of Program :" + servicedateofservice, fontBold4, XBrushes.Black, new XRect(20, 260, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx.DrawString("4. Name of Devotee :" + transusername, fontBold4, XBrushes.Black, new XRect(20, 290, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);    
            gfx.DrawString("5. Address of  Devotee :" + address, fontBold4, XBrushes.Black, new XRect(20, 320, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx.DrawString("6. Mobile Number :" + phoneNumber, fontBold4, XBrushes.Black, new XRect(20, 350, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx.DrawString("7. Email Address :" + transemail, fontBold4, XBrushes.Black, new XRect(20, 380, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx.DrawString("8. Estimated No of Participants :" + totalpeople, fontBold4, XBrushes.Black, new XRect(20, 410, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx.DrawString("6. Mobile Number :" + phoneNumber, fontBold4, XBrushes.Black, new XRect(20, 440, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);

         

            List<Persondata> details = new List<Persondata>();
            // Joins the transaction to its booking through BookingID. BookServices holds one row
            // per person on that booking, and each becomes a table row.
            var serve = db.OnlineDonations.Where(c => c.TransactionId == senrec.TransactionId).Select(c => c.BookingID).FirstOrDefault();
            var namedetails = db.BookServices.Where(c => c.ServiceBookingID == serve).ToList();

            for (int i = 0; i < namedetails.Count; i++)
            {
                var persondata = new Persondata
                {
                    PersonName = namedetails[i].PersonName,
                    PersonGothra = namedetails[i].PersonGothra,
                    PersonNakshathra = namedetails[i].PersonNakshathra,
                    PersonRashi = namedetails[i].PersonRashi


                };
                if (persondata != null)
                {
                    details.Add(persondata);

                }
            }
            // The four header labels line up by position with the four 100-point widths, which add
            // up to the 400-point table width set next.
            string[] namesFromDataBase = { "Person Name", "Person Gothra", "Person Nakshathra", "Person Rashi" };
            double[] columnWidths = { 100, 100, 100, 100 };
            // One header row plus one row per person, each 30 points tall. For 3 people that gives
            // 4 rows, so the border runs from y 470 down to 590.
            int rowsnumber = details.Count + 1;
            int tableheight = rowsnumber * 30;
            // The outer border is drawn once at its full height. The inner lines are added row by
            // row below.
            XRect recttt = new XRect(100, 470, 400, tableheight);
            XPen Pen = new XPen(XColors.Black, .5);
            gfx.DrawRectangle(Pen, recttt);
            recttt.Y += 50;
            double xPos = recttt.X;
            // yPos starts at the border's top edge, so the header row fills its first 30 points.
            double yPos = 470;
            double yDelta = 30;
            for (int a = 0; a < namesFromDataBase.Length; a++)
            {
                // Header labels are centred in their 100 by 30 cell, and xPos moves right by that
                // column's width after each one.
                gfx.DrawString(namesFromDataBase[a], font, XBrushes.Black, new XRect(xPos, yPos, columnWidths[a], yDelta), XStringFormats.Center);
                xPos += columnWidths[a];
            }
            // Moves down past the header so the first person row starts at 500.
            yPos += yDelta;

            // No paging is done: each person adds another 30-point row lower on the same first
            // page.
            foreach (var t in details)
            {
                xPos = recttt.X;
                // The horizontal line at the top of each row separates it from the row above. The
                // header's top edge comes from the outer border.
                gfx.DrawLine(Pen, xPos, yPos, xPos + recttt.Width, yPos);



                gfx.DrawString(t.PersonName, font, XBrushes.Black, new XRect(xPos, yPos, columnWidths[0], yDelta), XStringFormats.Center);
                xPos += columnWidths[0];
                // After each cell, xPos moves to the column's right edge and a vertical divider is
                // drawn there for this row's height. The fourth divider, at x 500, lies on the
                // border's right edge.
                gfx.DrawLine(Pen, xPos, yPos, xPos, yPos + yDelta);

                gfx.DrawString(t.PersonGothra, font, XBrushes.Black, new XRect(xPos, yPos, columnWidths[1], yDelta), XStringFormats.Center);
                xPos += columnWidths[1];
                gfx.DrawLine(Pen, xPos, yPos, xPos, yPos + yDelta);

                gfx.DrawString(t.PersonNakshathra, font, XBrushes.Black, new XRect(xPos, yPos, columnWidths[2], yDelta), XStringFormats.Center);
                xPos += columnWidths[2];
                gfx.DrawLine(Pen, xPos, yPos, xPos, yPos + yDelta);



                gfx.DrawString(t.PersonRashi, font, XBrushes.Black, new XRect(xPos, yPos, columnWidths[3], yDelta), XStringFormats.Center);
                xPos += columnWidths[3];
                gfx.DrawLine(Pen, xPos, yPos, xPos, yPos + yDelta);

                // Steps down one row height for the next person.
                yPos += yDelta;
            }
            //Second Page
            PdfPage page2 = doc.AddPage();

            string line2 = "__________________________________________________________________________________________";


            XFont font2 = new XFont("Verdana", 10, XFontStyle.Regular);
            XFont font3 = new XFont("Verdana", 6, XFontStyle.Regular);
            XFont fontBold5 = new XFont("Verdana", 8, XFontStyle.Bold);
            XFont fontBold6 = new XFont("Verdana", 26, XFontStyle.Bold);
            XFont fontBold7 = new XFont("Verdana", 10, XFontStyle.Bold);
            XFont fontBold8 = new XFont("Verdana", 15, XFontStyle.Bold);
            XFont fontBold9 = new XFont("Verdana", 9, XFontStyle.Bold);

            // Rectangles here reuse the first page's width and height. Both pages are created the
            // same way by AddPage, so they share the same size.
            XGraphics gfx2 = XGraphics.FromPdfPage(page2);
            gfx2.DrawString("SRI DORTARIO TRUST", font2, XBrushes.Black, new XRect(0, 30, page.Width.Point, page.Height.Point), XStringFormats.TopCenter);
            gfx2.DrawString("Sampletown, Sample District", font2, XBrushes.Black, new XRect(240, 45, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx2.DrawString("SREE DORTARIOSHRAMA TRUST (Regd),SAMPLETOWN,SAMPLE DIST.", font2, XBrushes.Black, new XRect(140, 60, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx2.DrawString("Mo:0000000000,Ph:00000-000000 Mail:manager@dortario.example", font2, XBrushes.Black, new XRect(130, 75, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            // Same underscore rule as on page one, in red this time.
            gfx2.DrawString(line2, fontBold5, XBrushes.Red, new XRect(0, 100, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx2.DrawString(line2, fontBold5, XBrushes.Red, new XRect(340, 100, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);

            gfx2.DrawString("Bank Account details:Sri Dortarioshrama Trust", font2, XBrushes.Black, new XRect(20, 130, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);

            gfx2.DrawString("Bank Name:Karnataka Bank", font2, XBrushes.Black, new XRect(20, 150, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx2.DrawString("Account number:<ACCOUNT_NUMBER> (Savings Bank Account)", font2, XBrushes.Black, new XRect(20, 170, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx2.DrawString("IFSC code:<IFSC_CODE>", font2, XBrushes.Black, new XRect(20, 190, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx2.DrawString("Branch:Sampletown branch", font2, XBrushes.Black, new XRect(20, 210, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx2.DrawString("Amount can also be paid through website:www.dortario.example", font2, XBrushes.Black, new XRect(20, 230, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);

            gfx2.DrawString("Note:Kindly share amount transferred details along with screen shot for the given number", fontBold7, XBrushes.Black, new XRect(20, 260, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
            gfx2.DrawString("For Office use only:", font2, XBrushes.Black, new XRect(20, 290, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);

            // Six rows of 40 points make a 240-point grid, from y 350 to 590, 450 wide starting at
            // x 50.
            var rowsnumber2 = 6;
            var tableheight2 = rowsnumber2 * 40;

            XRect recttt2 = new XRect(50, 350, 450, tableheight2);
            // One label per row. DrawTableWithoutHeaders prints them in the first column, and the
            // second column's area is left empty.
            List<string> splitline2 = new List<string>
                    {
                        $" 1. Estimated Amount",
                        $" 2. Amount paid in advance",
                        $" 3. Balance amount to be paid",
                        $" 4. Special requirements",
                        $" 5. Receipt no",
                        $" 6. Mode of payment",
                    };

            DrawTableWithoutHeaders(gfx2, rowsnumber2, 2, recttt2, splitline2);
            // Save the document...
            var path = "G:\\PleskVhosts\\dortario.example\\DortarioAPI.dortario.example\\App.Modules\\pdfs\\" + filename + ".pdf";
            // The bare file name is stored separately from the full path in the PdfDocDetail row.
            var pdfname = filename + ".pdf";
            // The whole document, both pages, is written to disk first. The bytes stored and
            // mailed are read back from this file.
            doc.Save(path);

            // Reads the saved file into one array sized to the file length. Convert.ToInt32 limits
            // the read to files under 2 GB.
            System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            Byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, Convert.ToInt32(fs.Length));
            fs.Close();

            // The file bytes go to BlobDocuments, and its returned string is kept as BlobLink on
            // the stored row.
            string potlinkedin2 = BlobDocuments.GetDocumentorfileUri4(bytes);
            #region PdfState
            // The returned object carries the disk path and raw bytes.
            var pdf = new PdfDetails
            {
                DocumentName = path,
                Pdf = bytes

            };
            // Several values come back from the helpers as strings and are converted again here.
            // The amount, paid flag and date round-trip through ToString and Convert. An empty
            // string from a null amount or paid flag makes Convert throw FormatException, while a
            // null date becomes DateTime.MinValue.
            var pdffile = new PdfDocDetail
            {

                Id = 0,
                UserName=transusername,
                Category=transcategory,
                Ammount=Convert.ToDecimal(transamt),
                TransactionId=tranId,
                TransactionStatus=transstatus,
                IsPaid = Convert.ToBoolean(transpaid),
                Dateofpayment=Convert.ToDateTime(transdate),
                Email=transemail,
                DocumentName = path,
                PdfByte = Convert.ToBase64String(bytes),
                BlobLink = potlinkedin2,
                PDFName = pdfname

            };
            db.PdfDocDetails.Add(pdffile);
            // Commits the new row at once, so it is visible to the PdfDocDetails query made right
            // after this method returns.
            db.SaveChanges();
            #endregion
            return pdf;
        }
        #endregion

        #region Method
        /// <summary>
        /// Returns the stored id itself, so it equals the argument when a row exists and is null
        /// when none does.
        /// </summary>
        private string GetTransactionID(string transactionID)
        {
            string transactionid = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.TransactionId).FirstOrDefault();
            return transactionid;
        }
        /// <summary>
        /// Two-step lookup, shared by the next five helpers: first the booking id from
        /// OnlineDonations, then the first BookServices row for that booking. Because BookServices
        /// has one row per person, booking-wide fields come from whichever row the store returns
        /// first.
        /// </summary>
        private string GetService(string transactionID)
        {
            var serve = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            string service = db.BookServices.Where(c => c.ServiceBookingID == serve).Select(c => c.ServiceName).FirstOrDefault();
            return service;
        }
        private string GetDateofService(string transactionID)
        {
            var serve = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            // ServiceDate is read as a string and printed as stored, with no date parsing.
            string dateofby = db.BookServices.Where(c => c.ServiceBookingID == serve).Select(c => c.ServiceDate).FirstOrDefault();
            return dateofby;
        }
        private string GetServiceDuration(string transactionID)
        {
            var serve = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            string duration = db.BookServices.Where(c => c.ServiceBookingID == serve).Select(c => c.ServiceDuration).FirstOrDefault();
            return duration;
        }
        private string GetPhoneNumber(string transactionID)
        {
            var serve = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            string mobil = db.BookServices.Where(c => c.ServiceBookingID == serve).Select(c => c.PhoneNumber).FirstOrDefault();
            return mobil;
        }
        private string GetAddress(string transactionID)
        {
            var serve = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            string add = db.BookServices.Where(c => c.ServiceBookingID == serve).Select(c => c.Address).FirstOrDefault();
            return add;
        }
        private string GetTotalPeople(string transactionID)
        {
            var serve = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            // TotalPeople is also a string and is printed unchanged as the estimated participant
            // count.
            string tot = db.BookServices.Where(c => c.ServiceBookingID == serve).Select(c => c.TotalPeople).FirstOrDefault();
            return tot;
        }
        private string GetTransUserName(string transactionID)
        {
            string userName = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.UserName).FirstOrDefault();
            return userName;
        }
        private string GetTransAmmount(string transactionID)
        {
            // ToString turns the amount into text using the current culture. PdfConvertDataService
            // parses it back with Convert.ToDecimal.
            string amount = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Ammount).FirstOrDefault().ToString();
            return amount;
        }
        private string GetTransEmail(string transactionID)
        {
            string email = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Email).FirstOrDefault();
            return email;
        }
        private string GetTransCategory(string transactionID)
        {
            string category = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Category).FirstOrDefault();
            return category;
        }
        private string GetTransDate(string transactionID)
        {
            // The payment date is converted to text inside the query. PdfConvertDataService later
            // turns it back into a DateTime for the stored row.
            string date = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Dateofpayment.ToString()).FirstOrDefault();
            return date;
        }
        private string GetTransStatus(string transactionID)
        {
            string status = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.TransactionStatus).FirstOrDefault();
            return status;
        }
        /// <summary>
        /// Both branches return the stored value: non-empty and null values pass through as they
        /// are, and an empty string yields an empty string. The four helpers that follow use the
        /// same pattern.
        /// </summary>
        private string GetTransAadhaar(string transactionID)
        {
            var identi = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Aadhaar).FirstOrDefault();
            if (identi != "")
            {
                return identi;

            }
            else
            {
                return identi = "";
            }
        }
        private string GetTransPan(string transactionID)
        {
            var identi = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.PAN).FirstOrDefault();
            if (identi != "")
            {
                return identi;

            }
            else
            {
                return identi = "";
            }
        }
        private string GetTransCin(string transactionID)
        {
            var identi = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.CIN).FirstOrDefault();
            if (identi != "")
            {
                return identi;

            }
            else
            {
                return identi = "";
            }
        }
        private string GetTransaddress(string transactionID)
        {
            var address = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Address).FirstOrDefault();
            if (address != "")
            {
                return address;

            }
            else
            {
                return address = "";
            }
        }
        private string GetTranspincode(string transactionID)
        {
            var pincode = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Pincode).FirstOrDefault();
            if (pincode != "")
            {
                return pincode;

            }
            else
            {
                return pincode = "";
            }
        }

        /// <summary>
        /// The paid flag comes back as text such as "True" or "False", which Convert.ToBoolean
        /// parses when the row is built.
        /// </summary>
        private string GetTransPaid(string transactionID)
        {
            string paid = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.IsPaid).FirstOrDefault().ToString();
            return paid;
        }
        /// <summary>
        /// Draws a bordered grid whose rows are always 40 points tall, whatever the rectangle's
        /// height. Column width is the rectangle width over numCols, e.g. 450 / 2 = 225. xPos never
        /// moves, so cell boxes and text appear only in the first column. Later columns are bounded
        /// only by the outer border.
        /// </summary>
        public static void DrawTableWithoutHeaders(XGraphics gfx, int numRows, int numCols, XRect recttt, List<string> data)
        {
            XUnit colWidth = recttt.Width / numCols;
            XFont font = new XFont("Verdana", 10);

            // x, y values to put data cells

            double xPos = recttt.X;
            // Row i starts at yPos + 40·i. With the second page's values, rows begin at 350, 390,
            // 430, 470, 510 and 550.
            double yPos = recttt.Y;





            // go through the rows

            for (int i = 0; i < numRows; i++)

            {
                // The first row needs no separator because its top edge is part of the outer
                // border drawn at the end.
                if (i > 0)
                    gfx.DrawLine(XPens.Black, recttt.Left, yPos + (i * 40), recttt.Right, yPos + (i * 40));
                // draw the rectangle object in the cell



                XRect rect = new XRect(xPos, yPos + (i * 40), colWidth, 40);

                // Rows beyond the supplied strings are drawn empty, so a shorter list leaves blank
                // trailing cells.
                if (i < data.Count)
                    gfx.DrawString(data[i], font, XBrushes.Black, rect, XStringFormats.Center);


                // The cell box is drawn after its text, so its outline sits on top of the text.
                gfx.DrawRectangle(XPens.Black, rect);

            }
            // The outer border spans the full given rectangle, including the empty second column.
            gfx.DrawRectangle(XPens.Black, recttt);
        }
        /// <summary>
        /// Sends one HTML receipt mail with the PDF bytes attached. The details shown in the body
        /// come from the arguments, not from the PDF.
        /// </summary>
        public static void SendMailReceipt(string TransId,string user, DateTime? date,string email, decimal? amount, string category, byte[] pdfbyte)
        {
            try
            {
                var fromAddress = "manager@dortario.example";
                // The recipient is the email stored on the donation row. A null or empty address
                // makes the MailMessage constructor throw, and that exception is rethrown below.
                var toAddress = email;


                MailMessage msg = new MailMessage(fromAddress, toAddress);
                // The attachment reads from a stream over the given bytes. Seek and Position both
                // put it at the start before it is attached.
                System.IO.MemoryStream ms = new System.IO.MemoryStream(pdfbyte);
                ms.Seek(0, System.IO.SeekOrigin.Begin); //to start at the begining of memory stream buffer 
                ms.Position = 0;
                System.Net.Mime.ContentType pdfcon = new System.Net.Mime.ContentType("application/pdf");
                Attachment atache = new Attachment(ms, pdfcon);
                // The attachment is always named Receipt.pdf, whatever name the file has on disk.
                atache.ContentDisposition.FileName = "Receipt.pdf";
                msg.Attachments.Add(atache);
                // The relay host is given to the constructor and then assigned again through Host
                // with the same value.
                SmtpClient SmtpServer = new SmtpClient("relay-hosting.secureserver.net");

                SmtpServer.Host = "relay-hosting.secureserver.net";
                msg.Subject = "CONTRIBUTIONS";
                // The body is built by plain string concatenation. Null arguments appear as empty
                // text, and the nullable amount and date print in the server's current culture
                // format.
                string tempbody = "<html> \r\n                             <body>\r\n\r\n                 <p style='font-size:15px;margin-top: 0.25em ; margin-bottom: 0em;color:#f93d01;font-weight: 700; align: left;'>SRI DORTARIOSHRAMA </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Sampletown, Sample District, </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Karnataka. </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Pincode: 000000 </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Phone:+91 0000000000 </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Email: manager@dortario.example </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Website: https://dortario.example </p><br/>\r\n                   <p style='font-size:14px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: bold; align: center;'>Transaction Details </p><br/>\r\n                    <p style='font-size:15px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 500;'>Thank you  " + user + " Your donation of Rupees " + amount + " to the Dortarioshrama for " + category + " on " + date + " is successfull and your transactionId is  " + TransId +" </p><br/>\r\n\r\n\r\n\r\n\r\n\r\n                            <p style='font-size:15px;margin-top: 1em ; margin-bottom: 1em;color:#f93d01;font-weight: bold;'>The Receipt is Attached  </p> \r\n\r\n                            <p style='font-size:15px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: bold;'> Jaya Dortario </p> <br/>\r\n                            <p style='font-size:15px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: bold;'> Manager </p> <br/>\r\n\r\n\r\n                           </body>\r\n                              </html> \r\n                             ";

                msg.Body = tempbody;
                msg.IsBodyHtml = true;
                // Port 25 without TLS. The login is the sender address, and the password is read
                // from the SmtpPassword app setting when the mail is sent.
                SmtpServer.Port = 25;
                SmtpServer.EnableSsl = false;
                SmtpServer.UseDefaultCredentials = false;
                SmtpServer.Credentials = new NetworkCredential(fromAddress, System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);
                SmtpServer.Send(msg);
            }
            catch (Exception ex)
            {
                // The caught exception is thrown again, so a mail failure fails the calling
                // GetMailServicePdf request after the PDF row has already been saved.
                throw ex;
            }
        }

        #endregion
        #endregion
    }
}

/*
 * Looks up donation records, prepares payment data for a gateway helper, and builds PDF receipts
 * that it saves to disk, uploads, records in the database and emails. GetOrderDetailsforPayment
 * turns a Donations row into a payment view model. GetMailPdf finds an OnlineDonations row by
 * transaction id and calls PdfConvertData, which draws, saves and records the receipt. It then
 * reads the newest stored PDF for that transaction back as base64 and mails it to the donor and
 * the manager. PdfConvertDataService draws a two-page service application from BookServices rows.
 * Every method shares the one db context, and each private Get* helper runs its own query keyed by
 * transaction id.
 */
using BELVONIA.Api.Classes;
using BELVONIA.Api.ViewModels;
using BELVONIA.Api.ProcessComponents.DocumentRead;
using BELVONIA.Dal.DataModel;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Web;
using System.Web.Http;
using XFontStyle = PdfSharp.Drawing.XFontStyleEx;

namespace BELVONIA.Api.WebControllers
{
    /// <summary>
    /// Web API controller, so its public methods without NonAction are routed as HTTP actions.
    /// </summary>
    public class PayuController : ApiController
    {
        /// <summary>
        /// Shared by every action and helper below, so the PdfDocDetails row that PdfConvertData
        /// saves is visible to the query that GetMailPdf runs right after it.
        /// </summary>
        DortarioEntities db = new DortarioEntities();

        [HttpPost]
        public IHttpActionResult GetOrderDetailsforPayment(PaymentVM data)
        {
            // PaymentID is treated as a DonationId, so the client must send the id of an existing
            // donation.
            int oid = data.PaymentID;
            // FirstOrDefault yields null when no donation has this id, which the next check turns
            // into a 404.
            Donation pc = db.Donations.Where(c => c.DonationId == oid).FirstOrDefault();
            if (pc == null)
            {
                return NotFound();
            }

            // Every field is passed as text; for example a donation with id 42 gives BookingID
            // "42", and UserId is always "0". Amount.ToString uses the server's current culture.
            PayUPaymentVM dr = new PayUPaymentVM
            {
                Amount = pc.Amount.ToString(),
                Email = pc.Email,
                UserName = pc.Name,
                Mobileno = pc.Mobile,
                UserId = 0.ToString(),
                DesBusiness = pc.DonationCategory,
                Aadhaar=pc.Aadhaar,
                Pan=pc.PAN,
                CIN=pc.CIN,
                Pincode=pc.Pincode,
                Address=pc.Address,
                BookingID = oid.ToString()

            };
            // The RemotePostvm that Upay.PayAmount builds from the view model is passed to the
            // client unchanged.
            Upay obj = new Upay();
            RemotePostvm remotePostvm = obj.PayAmount(dr);

            return Ok(remotePostvm);

        }

        /// <summary>
        /// Looks up by BookingID, not by transaction id, unlike GetMailPdf below.
        /// </summary>
        [HttpGet]
        public IHttpActionResult GetPaymentStatus([FromUri(Name = "id")] string id)
        {
            // There is no not-found branch here, so a missing booking returns Ok with a null body.
            OnlineDonation customer = db.OnlineDonations.Where(c => c.BookingID == id).FirstOrDefault();
            return Ok(customer);
        }



        /// <summary>
        /// Generates, stores and mails the receipt for one transaction; each call adds another
        /// PdfDocDetails row and sends both emails again.
        /// </summary>
        [HttpGet]
        public IHttpActionResult GetMailPdf([FromUri(Name = "id")] string id)
        {
            // Keyed by the payment transaction id; a missing row gives a 404 before any PDF is
            // drawn or any mail is sent.
            OnlineDonation customer = db.OnlineDonations.Where(c => c.TransactionId == id).FirstOrDefault();
            if (customer == null)
            {
                return NotFound();
            }

            // Only TransactionId is read by PdfConvertData; the other fields go back to the client
            // in the Ok response.
            SendReceipt senrec = new SendReceipt
            {
                TransactionId = customer.TransactionId,
                UserName = customer.UserName,
                Dateofpayment = customer.Dateofpayment,
                Email = customer.Email,
                Ammount = customer.Ammount,
                Category = customer.Category
            };
            // The returned PdfDetails is ignored; what matters is that this call has already saved
            // a PdfDocDetails row before the next line queries for it.
            PdfConvertData(senrec);
            // Ordering by descending Id picks the most recently inserted row, since repeated calls
            // leave several rows for one transaction. PdfByte holds base64 text, so it is decoded
            // back to raw PDF bytes; if no row is found, Convert.FromBase64String receives null
            // and throws.
            byte[] bytebase64 = Convert.FromBase64String(db.PdfDocDetails.Where(c => c.TransactionId == senrec.TransactionId).OrderByDescending(c => c.Id).Select(c => c.PdfByte).FirstOrDefault());

            // The donor mail goes first; if it throws, the manager mail is never attempted and the
            // action fails with that exception.
            SendMailReceipt(customer.TransactionId, customer.UserName, customer.Dateofpayment, customer.Email, customer.Ammount, customer.Category, bytebase64);
            SendMailReceiptformanager(customer.TransactionId, customer.UserName, customer.Dateofpayment, customer.Email, customer.Ammount, customer.Category, bytebase64);


            return Ok(senrec);
        }

        /// <summary>
        /// NonAction stops Web API from routing this public method as an endpoint. Draws a one-page
        /// receipt, then saves, reads back, uploads and records it.
        /// </summary>
        [NonAction]
        public PdfDetails PdfConvertData(SendReceipt senrec)
        {
            // Running vertical position, in points, for the two-column details block drawn further
            // down.
            int y = 0;
            int j = 0;
            PdfDocument pdfDocument = new PdfDocument();

            pdfDocument.Info.Title = "Receipt PDF";
            PdfPage pdfpage = pdfDocument.AddPage();

            // A rule made of underscores; each rule is drawn twice, at x 0 and x 340, to reach
            // across the page.
            string line = "__________________________________________________________________________________________";

            XGraphics graph = XGraphics.FromPdfPage(pdfpage);

            XFont font = new XFont("Verdana", 10, XFontStyle.Regular);
            XFont font1 = new XFont("Verdana", 6, XFontStyle.Regular);
            XFont fontBold = new XFont("Verdana", 8, XFontStyle.Bold);
            XFont fontBold2 = new XFont("Verdana", 26, XFontStyle.Bold);
            XFont fontBold3 = new XFont("Verdana", 15, XFontStyle.Bold);
            XFont fontBold4 = new XFont("Verdana", 9, XFontStyle.Bold);


            // The layout rectangle is page-sized, but with TopLeft alignment only its X and Y
            // place the text, so each item's position comes from the two numbers alone.
            graph.DrawString("SRI DORTARIOSHRAMA", fontBold2, XBrushes.OrangeRed, new XRect(100, 30, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString("Sampletown, Sample District,Karnataka", font, XBrushes.Black, new XRect(220, 065, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString("Phone:+91 0000000000,", font, XBrushes.Black, new XRect(220, 080, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString("Email: manager@trust.example ", font, XBrushes.Black, new XRect(220, 095, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString(line, fontBold, XBrushes.Black, new XRect(0, 100, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString(line, fontBold, XBrushes.Black, new XRect(340, 100, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString("Receipt", fontBold3, XBrushes.Black, new XRect(250, 120, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString("               ", fontBold3, XBrushes.Black, new XRect(220, 140, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString("               ", fontBold3, XBrushes.Black, new XRect(220, 150, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString("               ", fontBold3, XBrushes.Black, new XRect(220, 160, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph.DrawString("               ", fontBold3, XBrushes.Black, new XRect(220, 170, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph.DrawString("               ", fontBold3, XBrushes.Black, new XRect(220, 180, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString("               ", fontBold3, XBrushes.Black, new XRect(220, 190, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            
            // Footer text and rules sit at fixed heights from 450 to 500, under the details block,
            // which ends near y 410 for short values.
            graph.DrawString("This invoice is system generated from the website hence does not requires any signature", fontBold, XBrushes.Black, new XRect(90, 450, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString(line, fontBold, XBrushes.Black, new XRect(0, 470, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString(line, fontBold, XBrushes.Black, new XRect(340, 470, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString("Donations to Sri Dortarioshrama, Sampletown are exempt from Income Tax under 80(G)(5)(VI) of IT Act 1961.", fontBold, XBrushes.OrangeRed, new XRect(80, 490, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);


            graph.DrawString(line, fontBold, XBrushes.Black, new XRect(0, 500, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString(line, fontBold, XBrushes.Black, new XRect(340, 500, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            y += 30;



            // Each helper runs its own query on OnlineDonations by the same transaction id; a
            // value is null when the row or column is missing, and string concatenation below
            // prints null as empty text.
            string trans = GetTransactionID(senrec.TransactionId);
            string user = GetTransUserName(senrec.TransactionId);
            string amount = GetTransAmmount(senrec.TransactionId);
            string date = GetTransDate(senrec.TransactionId);
            string mail = GetTransEmail(senrec.TransactionId);
            string category = GetTransCategory(senrec.TransactionId);
            string status = GetTransStatus(senrec.TransactionId);
            string ispaid = GetTransPaid(senrec.TransactionId);
            string pan = GetTransPan(senrec.TransactionId);
            string adharnumber = GetTransAadhaar(senrec.TransactionId);
            string cin = GetTransCin(senrec.TransactionId);
            string ainput = GetTransaddress(senrec.TransactionId);
            string pinnumber = GetTranspincode(senrec.TransactionId);
            // Base name for both the disk file and PDFName, so each transaction id maps to one
            // file name.
            string name = "DortarioReceipt" + trans;



            // Entries are laid out in pairs: even indexes in a left column at x 40, odd indexes in
            // a right column at x 340.
            List<string> contents = new List<string>();
            contents.Add("Transaction ID : " + trans);
            contents.Add("Transaction UserName : " + user);
            contents.Add("Transaction Amount : Rs " + amount);
            contents.Add("Transaction Date : " + date);
            contents.Add("Transaction Email: " + mail);
            contents.Add("PAN Number: " + pan);
            contents.Add("Aadhaar Number: " + adharnumber);
            contents.Add("CIN: " + cin);
            contents.Add("Pincode: " + pinnumber);
            // Category and address are drawn at fixed heights rather than through the wrapping
            // loop, so long values are not split.
            graph.DrawString("Category: " + category, fontBold, XBrushes.Black, new XRect(40, 370, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph.DrawString("Address: " + ainput, fontBold, XBrushes.Black, new XRect(40, 410, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            // y becomes 170, where the first pair of entries is drawn.
            y += 140;

            //Padding start for reduce fontspacing in description
            j += 140;
            int z = 0;
            // z counts entries, and any past the thirtieth are skipped; with the nine entries
            // built above that limit is never reached.
            for (int k = 0; k < contents.Count; ++k)
            {
                z += 1;
                if (z > 30)
                {
                    continue;
                }
                int length = 50;

                // In the left column y moves down only between pieces of a wrapped entry, so a
                // short left entry leaves y unchanged and its right-hand partner is drawn on the
                // same line.
                if (k % 2 == 0)
                {

                    int startY;
                    startY = y;
                    // Trace for a 60-character entry: y1 0 draws characters 0 to 49 and adds 10 to
                    // y, then y1 50 draws the last 10 characters and breaks. An entry of exactly
                    // 50 characters still adds 10, because the loop ends only after the increment.
                    for (int y1 = 0; y1 < contents[k].Length; y1 += length)
                    {
                        if (y1 + length > contents[k].Length)
                        {
                            graph.DrawString(contents[k].Substring(y1, contents[k].Length - y1), fontBold, XBrushes.Black, new XRect(40, y, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
                            break;
                        }
                        graph.DrawString(contents[k].Substring(y1, length), fontBold, XBrushes.Black, new XRect(40, y, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

                        y += 10;
                    }

                }
                else
                {
                    // Right column, same 50-character wrapping, but drawn at x 340.
                    for (int y2 = 0; y2 < contents[k].Length; y2 += length)
                    {
                        if (y2 + length > contents[k].Length)
                        {
                            graph.DrawString(contents[k].Substring(y2, contents[k].Length - y2), fontBold, XBrushes.Black, new XRect(340, y, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
                            break;
                        }
                        graph.DrawString(contents[k].Substring(y2, length), fontBold, XBrushes.Black, new XRect(340, y, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
                        y += 10;
                    }
                    // After each right-hand entry y moves down 40, which starts the next pair.
                    // With short values the pairs land at y 170, 210, 250, 290 and 330, and the
                    // ninth entry (Pincode) sits alone on the left at 330.
                    y += 40;

                }

            }
            y += 40;
            y += 20;

            int height = y;

            int width = y;


            // The fixed directory is joined with the transaction-based name, so a later receipt
            // for the same transaction writes to the same file.
            String documentName = @"G:\PleskVhosts\trust.example\api.trust.example\App.Modules\pdfs\" + name + ".pdf";
            String documentName2 = name + ".pdf";
            // The PDF must be written to disk first, because the bytes stored and uploaded below
            // are read back from that file.
            pdfDocument.Save(documentName);




            // The file is read whole into an array sized to its length, and the stream is closed
            // before the upload.
            FileStream fs = new FileStream(documentName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, Convert.ToInt32(fs.Length));
            fs.Close();
            // The URI returned for these bytes is stored as BlobLink in the database row below.
            String blobURi = BlobDocuments.GetDocumentorfileUri4(bytes);



            // Returned to the caller with the disk path and raw bytes; GetMailPdf ignores it and
            // reads the stored base64 copy instead.
            PdfDetails Pdfdata = new PdfDetails
            {
                DocumentName = documentName,
                Pdf = bytes,
            };


            // The helpers returned text, so these conversions turn it back into typed values. A
            // missing amount or paid flag gives empty text, which makes Convert.ToDecimal or
            // Convert.ToBoolean throw after the file is saved but before the row is added. PdfByte
            // keeps the PDF as base64 text.
            PdfDocDetail obj = new PdfDocDetail
            {
                Id = 0,
                UserName = user,
                Category = category,
                Ammount = Convert.ToDecimal(amount),
                TransactionId = trans,
                TransactionStatus = status,
                IsPaid = Convert.ToBoolean(ispaid),
                Dateofpayment = Convert.ToDateTime(date),
                Email = mail,
                DocumentName = documentName,
                PdfByte = Convert.ToBase64String(bytes),
                BlobLink = blobURi,
                PDFName = documentName2
            };
            // SaveChanges commits the row immediately; GetMailPdf depends on it being present when
            // its own query runs.
            db.PdfDocDetails.Add(obj);
            db.SaveChanges();
          
            return Pdfdata;

        }

        /// <summary>
        /// Draws a two-page form. Page one has the header, numbered service and devotee fields, and
        /// a table of the booking's persons; page two has payment details and an office-use table.
        /// It is then saved, uploaded and recorded the same way as PdfConvertData, but under a
        /// "Dortario" file prefix.
        /// </summary>
        [NonAction]
        public PdfDetails PdfConvertDataService(SendReceipt senrec)
        {
            int y = 70;
            PdfDocument pdfDocument = new PdfDocument();

            pdfDocument.Info.Title = "Receipt PDF";
            PdfPage pdfpage = pdfDocument.AddPage();

            string line = "__________________________________________________________________________________________";

            XGraphics graph = XGraphics.FromPdfPage(pdfpage);

            XFont font = new XFont("Verdana", 10, XFontStyle.Regular);
            XFont font1 = new XFont("Verdana", 6, XFontStyle.Regular);
            XFont fontBold = new XFont("Verdana", 8, XFontStyle.Bold);
            XFont fontBold2 = new XFont("Verdana", 26, XFontStyle.Bold);
            XFont fontBold3 = new XFont("Verdana", 15, XFontStyle.Bold);
            XFont fontBold4 = new XFont("Verdana", 9, XFontStyle.Bold);


            // TopCenter alignment within the page-wide rectangle centres this heading
            // horizontally; the other header lines use TopLeft at fixed x offsets.
            graph.DrawString("SRI DORTARIO TRUST", font, XBrushes.Black, new XRect(0, 30, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopCenter);

            graph.DrawString("Sampletown, Sample District", font, XBrushes.Black, new XRect(240, 045, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString("SREE DORTARIOSHRAMA TRUST (Regd),SAMPLETOWN,SAMPLE DIST.", font, XBrushes.Black, new XRect(140, 060, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString("Mo:0000000000,Ph:00000-000000 Mail:manager@trust.example", font, XBrushes.Black, new XRect(130, 075, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString(line, fontBold, XBrushes.Black, new XRect(0, 100, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph.DrawString(line, fontBold, XBrushes.Black, new XRect(340, 100, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            // Prints the server's current local time in the current culture format, not the
            // payment date.
            graph.DrawString("Date : " + DateTime.Now.ToString(), fontBold, XBrushes.Black, new XRect(350, 120, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph.DrawString("Appplication For Programs", fontBold3, XBrushes.Red, new XRect(0, 140, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopCenter);
            graph.DrawString("Details of Service and Devotees", fontBold4, XBrushes.Black, new XRect(0, 170, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopCenter);
            y += 30;

            string trans = GetTransactionID(senrec.TransactionId);
            // These six helpers go from the transaction to its BookingID and then read the first
            // BookServices row with that ServiceBookingID, so each costs two queries.
            string serv = GetService(senrec.TransactionId);
            string datofser = GetDateofService(senrec.TransactionId);
            string duroff = GetServiceDuration(senrec.TransactionId);
            string number = GetPhoneNumber(senrec.TransactionId);
            string address = GetAddress(senrec.TransactionId);
            string tp = GetTotalPeople(senrec.TransactionId);

            string user = GetTransUserName(senrec.TransactionId);
            string amount = GetTransAmmount(senrec.TransactionId);
            string date = GetTransDate(senrec.TransactionId);
            string mail = GetTransEmail(senrec.TransactionId);
            string category = GetTransCategory(senrec.TransactionId);
            string status = GetTransStatus(senrec.TransactionId);
            string ispaid = GetTransPaid(senrec.TransactionId);
            string pan = GetTransPan(senrec.TransactionId);
            string adharnumber = GetTransAadhaar(senrec.TransactionId);
            string cin = GetTransCin(senrec.TransactionId);
            string ainput = GetTransaddress(senrec.TransactionId);
            string pinnumber = GetTranspincode(senrec.TransactionId);
            string name = "Dortario" + trans;
            // The numbered fields sit at fixed heights 30 points apart, from 200 to 440, with no
            // wrapping, so long values run past the right edge.
            graph.DrawString("1. Service / Program : "+ serv, fontBold4, XBrushes.Black, new XRect(20, 200, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph.DrawString("2. Date :"+ datofser, fontBold4, XBrushes.Black, new XRect(20, 230, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph.DrawString("3. Duration of Program :"+ duroff, fontBold4, XBrushes.Black, new XRect(20, 260, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph.DrawString("4. Name of Devotee :"+ user, fontBold4, XBrushes.Black, new XRect(20, 290, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph.DrawString("5. Address of  Devotee :"+ address, fontBold4, XBrushes.Black, new XRect(20, 320, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph.DrawString("6. Mobile Number :"+ number, fontBold4, XBrushes.Black, new XRect(20, 350, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph.DrawString("7. Email Address :"+ mail, fontBold4, XBrushes.Black, new XRect(20, 380, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph.DrawString("8. Estimated No of Participants :"+ tp, fontBold4, XBrushes.Black, new XRect(20, 410, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph.DrawString("6. Mobile Number :" + number, fontBold4, XBrushes.Black, new XRect(20, 440, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            var person = new List<Persondata>();

            // Uses the same two-step lookup as the service helpers, but keeps every BookServices
            // row for the booking, one per person in the table.
            string serve = db.OnlineDonations.Where(c => c.TransactionId == senrec.TransactionId).Select(c=>c.BookingID).FirstOrDefault();
            List<BELVONIA.Dal.DataModel.BookService>serdata=db.BookServices.Where(c=>c.ServiceBookingID==serve).ToList();
          
            for (int p = 0; p < serdata .Count; p += 1)
            {

                var d = new Persondata
                {
                    PersonName = serdata[p].PersonName,
                    PersonGothra = serdata[p].PersonGothra,
                    PersonNakshathra = serdata[p].PersonNakshathra,
                    PersonRashi = serdata[p].PersonRashi
                };
                if (d != null) person.Add(d);

            }

            // Four columns of 100 points each add up to 400, the width of the table rectangle
            // below, so the column edges line up with its frame.
            string[] headers = { "Person Name", "Person Gothra", "Person Nakshathra", "Person Rashi", };
            double[] widths = { 100, 100, 100,100 };

            // One 30-point band for the header plus one per person. For example, 3 persons give 4
            // × 30 = 120, so the frame runs from y 470 to 590.
            int r = person.Count + 1;
            int height = r * 30;
            XRect rect = new XRect(100, 470, 400, height);
            XPen pen = new XPen(XColors.Black, 0.5);
            graph.DrawRectangle(pen, rect);
            rect.Y += 50;

            double xPos = rect.X;
            double yPos = 470;
            double height2 = 30;


            // Header labels are centred in 100-by-30 cells along y 470; vertical dividers are
            // drawn only for data rows, not for the header.
            for (int x = 0; x < headers.Length; ++x)
            {
                graph.DrawString(headers[x], font, XBrushes.Black, new XRect(xPos, yPos, widths[x], height2), XStringFormats.Center);
                xPos += widths[x];
            }
            yPos += height2;
            // Each row draws a full-width line at its top edge, then a vertical divider after each
            // cell. With the frame at x 100 the dividers fall at 200, 300, 400 and 500, and yPos
            // then moves down 30 points.
            foreach (Persondata row in person)
            {
                xPos = rect.X;
                graph.DrawLine(pen, xPos, yPos, xPos + rect.Width, yPos);//to draw height row line

                graph.DrawString(row.PersonName, font, XBrushes.Black, new XRect(xPos, yPos, widths[0], height2), XStringFormats.Center);
                xPos += widths[0];
                graph.DrawLine(pen, xPos, yPos, xPos, yPos + height2);

                graph.DrawString(row.PersonGothra, font, XBrushes.Black, new XRect(xPos, yPos, widths[1], height2), XStringFormats.Center);
                xPos += widths[1];
                graph.DrawLine(pen, xPos, yPos, xPos, yPos + height2);

                graph.DrawString(row.PersonNakshathra, font, XBrushes.Black, new XRect(xPos, yPos, widths[2], height2), XStringFormats.Center);
                xPos += widths[2];
                graph.DrawLine(pen, xPos, yPos, xPos, yPos + height2);

                graph.DrawString(row.PersonRashi, font, XBrushes.Black, new XRect(xPos, yPos, widths[3], height2), XStringFormats.Center);
                xPos += widths[3];
                graph.DrawLine(pen, xPos, yPos, xPos, yPos + height2);
                yPos += height2;

            }


            // The second page gets its own XGraphics; its text is placed with the first page's
            // width and height, which only shape the layout rectangles.
            PdfPage pdfpage2 = pdfDocument.AddPage();

            string line2 = "__________________________________________________________________________________________";

            

            XFont font2 = new XFont("Verdana", 10, XFontStyle.Regular);
            XFont font3 = new XFont("Verdana", 6, XFontStyle.Regular);
            XFont fontBold5 = new XFont("Verdana", 8, XFontStyle.Bold);
            XFont fontBold6 = new XFont("Verdana", 26, XFontStyle.Bold);


           XFont fontBold7 = new XFont("Verdana", 10, XFontStyle.Bold);

            XFont fontBold8 = new XFont("Verdana", 15, XFontStyle.Bold);
          XFont fontBold9 = new XFont("Verdana", 9, XFontStyle.Bold);


            XGraphics graph2 = XGraphics.FromPdfPage(pdfpage2);


            graph2.DrawString("SRI DORTARIO TRUST", font, XBrushes.Black, new XRect(0, 30, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopCenter);

            graph2.DrawString("Sampletown, Sample District", font, XBrushes.Black, new XRect(240, 045, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph2.DrawString("SREE DORTARIOSHRAMA TRUST (Regd),SAMPLETOWN,SAMPLE DIST.", font, XBrushes.Black, new XRect(140, 060, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph2.DrawString("Mo:0000000000,Ph:00000-000000 Mail:manager@trust.example", font, XBrushes.Black, new XRect(130, 075, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph2.DrawString(line2, fontBold,XBrushes.Red, new XRect(0, 100, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);

            graph2.DrawString(line2, fontBold, XBrushes.Red, new XRect(340, 100, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            // Fixed payment instructions at 20-point steps from y 130, with no values from the
            // database.
            graph2.DrawString("Bank Account details:Sri Dortarioshrama Trust", font2, XBrushes.Black, new XRect(20, 130, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph2.DrawString("Bank Name:Karnataka Bank" , font2, XBrushes.Black, new XRect(20, 150, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph2.DrawString("Account number:0000000000000000 (Savings Bank Account)" , font2, XBrushes.Black, new XRect(20, 170, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph2.DrawString("IFSC code:XXXX0000000" , font2, XBrushes.Black, new XRect(20, 190, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph2.DrawString("Branch:Sampletown branch" , font2, XBrushes.Black, new XRect(20, 210, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph2.DrawString("Amount can also be paid through website:www.trust.example" , font2, XBrushes.Black, new XRect(20, 230, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph2.DrawString("Note:Kindly share amount transferred details along with screen shot for the given number" , fontBold7, XBrushes.Black, new XRect(20, 260, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            graph2.DrawString("For Office use only:" , font2, XBrushes.Black, new XRect(20, 290, pdfpage.Width.Point, pdfpage.Height.Point), XStringFormats.TopLeft);
            // Six rows at 40 points each make a 240-point-tall frame at (50, 350), 450 wide, so it
            // ends at y 590.
            int rows = 6;
            int tableHeight = rows * 40;
            XRect recttt = new XRect(50, 350, 450, tableHeight);
            List<string> data = new List<string>();
            data.Add(" 1. Estimated Amount");
            data.Add(" 2. Amount paid in advance");
            data.Add(" 3. Balance amount to be paid");
            data.Add(" 4. Special requirements");
            data.Add(" 5. Receipt no");
            data.Add(" 6. Mode of payment");


            // Two columns are requested, so each label sits in the left 225-point half and the
            // right half stays blank for handwritten entries.
            DrawTableWithoutHeaders(graph2, rows, 2, recttt, data);

            

            // Same save, read-back, upload and record sequence as in PdfConvertData, with the same
            // failure points in the typed conversions.
            string documentName = @"G:\PleskVhosts\trust.example\api.trust.example\App.Modules\pdfs\" + name + ".pdf";
            string documentName2 = name + ".pdf";
            pdfDocument.Save(documentName);




            FileStream fs = new FileStream(documentName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, Convert.ToInt32(fs.Length));
            fs.Close();
            String blobURi = BlobDocuments.GetDocumentorfileUri4(bytes);



            PdfDetails Pdfdata = new PdfDetails
            {
                DocumentName = documentName,
                Pdf = bytes,
            };


            PdfDocDetail obj = new PdfDocDetail
            {
                Id = 0,
                UserName = user,
                Category = category,
                Ammount = Convert.ToDecimal(amount),
                TransactionId = trans,
                TransactionStatus = status,
                IsPaid = Convert.ToBoolean(ispaid),
                Dateofpayment = Convert.ToDateTime(date),
                Email = mail,
                DocumentName = documentName,
                PdfByte = Convert.ToBase64String(bytes),
                BlobLink = blobURi,
                PDFName = documentName2
            };
            db.PdfDocDetails.Add(obj);
            db.SaveChanges();

            return Pdfdata;

        }

        /// <summary>
        /// Sends the receipt to the donor's address. The PDF bytes are attached as Receipt.pdf, and
        /// the transaction values are joined into an HTML body.
        /// </summary>
        public static void SendMailReceipt(string TransId, string user, DateTime? date, string email, decimal? amount, string category, byte[] pdfbyte)
        {
            try
            {
                string mailfrom = "manager@trust.example";
                string to = email;
                MailMessage mail = new MailMessage(mailfrom, to);
                // A MemoryStream over the byte array is what the Attachment reads from, so its
                // position must be 0 when the message is sent.
                MemoryStream ms = new MemoryStream(pdfbyte);
                ms.Seek(0, SeekOrigin.Begin);
                ms.Position = 0;
                ContentType ct = new ContentType("application/pdf");
                Attachment a = new Attachment(ms, ct);
                a.ContentDisposition.FileName = "Receipt.pdf";
                mail.Attachments.Add(a);
                // Plain SMTP on port 25 without SSL; the sender's password is read from the
                // SmtpPassword app setting, and a missing setting gives a null password.
                SmtpClient smtp = new SmtpClient("relay-hosting.secureserver.net");
                smtp.Host = "relay-hosting.secureserver.net";
                mail.Subject = "CONTRIBUTIONS";
                // Values are inserted by concatenation; a null date or amount prints as empty
                // text, and date uses DateTime's default culture formatting.
                mail.Body = "<html> \r\n                             <body>\r\n\r\n                 <p style='font-size:15px;margin-top: 0.25em ; margin-bottom: 0em;color:#f93d01;font-weight: 700; align: left;'>SRI DORTARIOSHRAMA </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Sampletown, Sample District, </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Karnataka. </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Pincode: 000000 </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Phone:+91 0000000000 </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Email: manager@trust.example </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Website: https://trust.example </p><br/>\r\n                   <p style='font-size:14px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: bold; align: center;'>Transaction Details </p><br/>\r\n                    <p style='font-size:15px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 500;'>Thank you  " + user + " Your donation of Rupees " + amount + " to the Dortarioshrama for " + category + " on " + date + " is successfull and your transactionId is  " + TransId + " </p><br/>\r\n\r\n\r\n\r\n\r\n\r\n                            <p style='font-size:15px;margin-top: 1em ; margin-bottom: 1em;color:#f93d01;font-weight: bold;'>The Receipt is Attached  </p> \r\n\r\n                            <p style='font-size:15px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: bold;'> Jaya Dortario </p> <br/>\r\n                            <p style='font-size:15px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: bold;'> Manager </p> <br/>\r\n\r\n\r\n                           </body>\r\n                              </html> \r\n                             ";
                mail.IsBodyHtml = true;
                smtp.Port = 25;
                smtp.EnableSsl = false;
                smtp.UseDefaultCredentials = false;
                smtp.Credentials = new NetworkCredential(mailfrom, System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);
                // Send blocks until the server accepts or rejects the message; any failure
                // surfaces as an exception.
                smtp.Send(mail);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Same delivery and attachment steps as SendMailReceipt, but addressed to the fixed sender
        /// mailbox, with a different subject and a body that describes the transaction to the
        /// manager; the email parameter is not used.
        /// </summary>
        public static void SendMailReceiptformanager(string TransId, string user, DateTime? date, string email, decimal? amount, string category, byte[] pdfbyte)
        {
            try
            {
                string mailfrom = "manager@trust.example";
                string to = "manager@trust.example";
                MailMessage mail = new MailMessage(mailfrom, to);
                MemoryStream ms = new MemoryStream(pdfbyte);
                ms.Position = 0;
                ContentType ct = new ContentType("application/pdf");
                Attachment a = new Attachment(ms, ct);
                a.ContentDisposition.FileName = "Receipt.pdf";
                mail.Attachments.Add(a);
                SmtpClient smtp = new SmtpClient("relay-hosting.secureserver.net");
                smtp.Host = "relay-hosting.secureserver.net";
                mail.Subject = "Contribution details by devotees as donation";
                mail.Body = "<html> \r\n                             <body>\r\n\r\n\r\n                 <p style='font-size:15px;margin-top: 0.25em ; margin-bottom: 0em;color:#f93d01;font-weight: 700; align: left;'>SRI DORTARIO TRUST </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Sampletown, Sample District, </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Karnataka. </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Pincode: 000000 </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Phone:+91 0000000000 </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Email: manager@trust.example </p><br/>\r\n                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Website: https://trust.example </p><br/>\r\n                   <p style='font-size:14px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: bold; align: center;'>Transaction Details </p><br/>\r\n                    <p style='font-size:15px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 500;'>Transaction from  " + user + " as donation of rupees " + amount + " to the dortarioshrama for " + category + " on " + date + " is done successfully with transactionid   " + TransId + "</p><br/>\r\n\r\n                 \r\n\r\n\r\n  </p>                        <p style='font-size:15px;margin-top: 1em ; margin-bottom: 1em;color:#f93d01;font-weight: bold;'>The Receipt is Attached  </p> \r\n\r\n                            <p style='font-size:15px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: bold;'> Jaya Dortario </p> <br/>\r\n                            <p style='font-size:15px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: bold;'> Manager </p> <br/>\r\n                              \r\n\r\n                                </ body>\r\n\r\n\r\n\r\n                                </html>\r\n\r\n\r\n\r\n\r\n                             ";
                mail.IsBodyHtml = true;
                smtp.Port = 25;
                smtp.EnableSsl = false;
                smtp.UseDefaultCredentials = false;
                smtp.Credentials = new NetworkCredential(mailfrom, System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);
                smtp.Send(mail);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        
        

        /// <summary>
        /// Draws a framed grid with rows 40 points high, ignoring the rectangle's own height for
        /// row spacing. Each row gets one cell, the leftmost, with its label centred in it. Row
        /// dividers span the full width. The outer frame is drawn last so it sits over the cell
        /// borders.
        /// </summary>
        public static void DrawTableWithoutHeaders(XGraphics gfx, int numRows, int numCols, XRect recttt, List<string> data)
        {
            // Column width is the rectangle width divided by numCols; with 450 and 2 this is 225,
            // so only the left half gets cell borders.
            XUnit colWidth = recttt.Width / numCols;

            XFont font = new XFont("Verdana", 10);

            double xOffset = recttt.X;
            double yOffset = recttt.Y;
            for (int row = 0; row < numRows; ++row)
            {
                // The first row needs no divider because the outer frame supplies its top edge.
                if (row > 0)
                {
                    gfx.DrawLine(XPens.Black, recttt.Left, yOffset + (row * 40), recttt.Right, yOffset + (row * 40));
                }
                XRect rectt = new XRect(xOffset, yOffset + (row * 40), colWidth, 40);
                // When data has fewer entries than numRows, the remaining cells are drawn empty
                // rather than indexing past the list.
                if (row < data.Count)
                {
                    gfx.DrawString(data[row], font, XBrushes.Black, rectt, XStringFormats.Center);
                }
                gfx.DrawRectangle(XPens.Black, rectt);
            }

            gfx.DrawRectangle(XPens.Black, recttt);
        }
        /// <summary>
        /// Echoes the id back if an OnlineDonations row has it, otherwise null, so the receipt
        /// prints the id as stored in the database.
        /// </summary>
        private string GetTransactionID(string transactionID)
        {
            string getTransactionID = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.TransactionId).FirstOrDefault();
            return getTransactionID;
        }

        /// <summary>
        /// Two queries: the transaction's BookingID, then the ServiceName of the first BookServices
        /// row for that booking.
        /// </summary>
        private string GetService(string transactionID)
        {
            string serve = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            string serve2= db.BookServices.Where(c => c.ServiceBookingID == serve).Select(c => c.ServiceName).FirstOrDefault();

            return serve2;
        }

        private string GetDateofService(string transactionID)
        {
            string serve = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            string serve2 =  db.BookServices.Where(c => c.ServiceBookingID == serve).Select(c => c.ServiceDate).FirstOrDefault();

            return serve2;
        }
        private string GetServiceDuration(string transactionID)
        {
            string serve = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            string serve2= db.BookServices.Where(c => c.ServiceBookingID == serve).Select(c => c.ServiceDuration).FirstOrDefault();

            return serve2;
        }
        private string GetPhoneNumber(string transactionID)
        {
            string serve = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            string serve2 =  db.BookServices.Where(c => c.ServiceBookingID == serve).Select(c => c.PhoneNumber).FirstOrDefault();

            return serve2;
        }
        private string GetAddress(string transactionID)
        {
            string serve = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            string serve2 =db.BookServices.Where(c => c.ServiceBookingID == serve).Select(c => c.Address).FirstOrDefault();

            return serve2;
        }
        private string GetTotalPeople(string transactionID)
        {
            string serve = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            string serve2= db.BookServices.Where(c => c.ServiceBookingID == serve).Select(c => c.TotalPeople).FirstOrDefault();

            return serve2;
        }

        private string GetTransUserName(string transactionID)
        {
            string getUserName = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.UserName).FirstOrDefault();
            return getUserName;
        }
        /// <summary>
        /// FirstOrDefault on the nullable amount column gives null when the row or value is
        /// missing, and its ToString is then empty text rather than an exception.
        /// </summary>
        private string GetTransAmmount(string transactionID)
        {
            string getAmount = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Ammount).FirstOrDefault().ToString();
            return getAmount;
        }
        private string GetTransEmail(string transactionID)
        {
            string getEmail = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Email).FirstOrDefault();
            return getEmail;
        }
        private string GetTransCategory(string transactionID)
        {
            string getCategory = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Category).FirstOrDefault();

            return getCategory;
        }

        /// <summary>
        /// The date is turned into text within the query; the PDF methods parse it back with
        /// Convert.ToDateTime.
        /// </summary>
        private string GetTransDate(string transactionID)
        {
            string getDate = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Dateofpayment.ToString()).FirstOrDefault();

            return getDate;
        }
        private string GetTransStatus(string transactionID)
        {
            string getStatus = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.TransactionStatus).FirstOrDefault();

            return getStatus;
        }
        /// <summary>
        /// Null, from a missing row or column, passes through unchanged, and the string
        /// concatenation at the call sites prints it as empty.
        /// </summary>
        private string GetTransAadhaar(string transactionID)
        {
            string getAadhaar = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Aadhaar).FirstOrDefault();
            if (getAadhaar != "")
            {
                return getAadhaar;
            }
            else
            {
                return getAadhaar = "";
            }
        }
        private string GetTransPan(string transactionID)
        {
            string getPan = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.PAN).FirstOrDefault();

            if (getPan != "")
            {
                return getPan;
            }
            else
            {
                return getPan = "";
            }
        }
        private string GetTransCin(string transactionID)
        {
            string getCin = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.CIN).FirstOrDefault();

            if (getCin != "")
            {
                return getCin;
            }
            else
            {
                return getCin = "";
            }
        }
        private string GetTransaddress(string transactionID)
        {
            string getAddress = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Address).FirstOrDefault();

            if (getAddress != "")
            {
                return getAddress;
            }
            else
            {
                return getAddress = "";
            }
        }
        private string GetTranspincode(string transactionID)
        {
            string getPincode = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.Pincode).FirstOrDefault();

            if (getPincode != "")
            {
                return getPincode;
            }
            else
            {
                return getPincode = "";
            }
        }


        /// <summary>
        /// ToString gives "True" or "False", which is the form Convert.ToBoolean accepts when the
        /// PDF methods convert it back.
        /// </summary>
        private string GetTransPaid(string transactionID)
        {
            string getPaid = db.OnlineDonations.Where(c => c.TransactionId == transactionID).Select(c => c.IsPaid).FirstOrDefault().ToString();
            return getPaid;
        }
    }
}

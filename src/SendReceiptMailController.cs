/*
 * Serves three GET endpoints that take an online-donation id, build a one-page PDF receipt for it
 * and email that receipt to the donor, to the fixed manager mailbox, or to both. Each endpoint
 * loads the donation and returns 404 when it is absent. Otherwise it calls PdfConvertData, which
 * re-reads every field by transaction id through small per-field query helpers, draws the receipt
 * with PdfSharp, writes it to disk, reads the bytes back and inserts a PdfDocDetails row holding
 * them as base64. The endpoint then decodes the newest stored copy and passes it to the static
 * SMTP senders. All database work shares the single db context field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Mime;
using System.Web;
using System.Web.Http;
using BELVONIA.Api;
using BELVONIA.Api.ProcessComponents.DocumentRead;
using BELVONIA.Api.ViewModels;
using BlobDocuments = BELVONIA.Api.ProcessComponents.DocumentRead.BlobDocuments;
using BELVONIA.Dal.DataModel;
using XFontStyle = PdfSharp.Drawing.XFontStyleEx;

namespace BELVONIA.Api.WebControllers
{
    public class SendReceiptMailController : ApiController
    {
        /// <summary>
        /// Shared by the endpoints, PdfConvertData and every Get* helper. Web API creates a
        /// controller per request, so this context and the entities it tracks live for one request.
        /// </summary>
        DortarioEntities db = new DortarioEntities();

        /// <summary>
        /// The id is bound from the value named "id" and matched against OnlineDonations.Id, the
        /// row key, not against the transaction id used everywhere after this lookup.
        /// </summary>
        [HttpGet]
        public IHttpActionResult SendMailtoBoth(
            [FromUri(Name = "id")]
            int id
            )
        {
            // FirstOrDefault yields null for an unknown id, which the following check turns into a
            // 404 before any PDF file, database row or mail is produced.
            var regdetails = db.OnlineDonations.Where(
                    c => c.Id == id).FirstOrDefault();
            if (regdetails == null)
            {
                return NotFound();
            }
            // Downstream, only TransactionId of this view model is read. PdfConvertData fetches
            // every other value again from OnlineDonations using that id.
            var Receiptdetails = new BELVONIA.Api.ViewModels.SendReceipt()
            {
                TransactionId = regdetails.TransactionId,
                UserName = regdetails.UserName,
                Dateofpayment = regdetails.Dateofpayment,
                Email = regdetails.Email,
                Ammount = regdetails.Ammount,
                Category = regdetails.Category,
            };
            try
            {         
                // Generates and stores the receipt. Its returned PdfDetails is ignored here
                // because the bytes are read back from PdfDocDetails just below. Every call
                // inserts another row, so repeated requests for one donation leave several receipt
                // rows for the same transaction.
                PdfConvertData(Receiptdetails);
                // Sorting by Id descending and taking the first row picks the newest-by-Id receipt
                // for this transaction. That is the row PdfConvertData has just saved whenever
                // keys grow on insert.
                var PdfBy = db.PdfDocDetails.Where(c => c.TransactionId == Receiptdetails.TransactionId).OrderByDescending(c => c.Id)
                  .Select(c => c.PdfByte).FirstOrDefault();
                // PdfByte holds the text written by Convert.ToBase64String in PdfConvertData. If
                // no row matched, Convert.FromBase64String receives null and throws
                // ArgumentNullException.
                byte[] pdfbyte = Convert.FromBase64String(PdfBy);  
                // The donor mail is sent first. If it throws, the exception leaves the method and
                // the manager copy below is never attempted, although the PDF file and database
                // row already exist.
                SendMailReceipt(regdetails.TransactionId, regdetails.UserName, regdetails.Dateofpayment, regdetails.Email,
                    regdetails.Ammount ,  regdetails.Category ,pdfbyte);
                SendMailReceiptformanager(regdetails.TransactionId, regdetails.UserName, regdetails.Dateofpayment, regdetails.Email,
                    regdetails.Ammount , regdetails.Category , pdfbyte);
              return Ok("success");

            }
            catch (Exception e)
            {
                // The exception is rethrown unchanged, so Web API turns it into an error response
                // instead of the "success" result. Nothing is logged or retried here.
                throw e;
            }
        }


        /// <summary>
        /// Same flow as SendMailtoBoth, but only the address stored on the donation record receives
        /// the mail.
        /// </summary>
        [HttpGet]
        public IHttpActionResult SendMailtoUser(
           [FromUri(Name = "id")]
            int id
           )
        {
            var regdetails = db.OnlineDonations.Where(
                    c => c.Id == id).FirstOrDefault();
            if (regdetails == null)
            {
                return NotFound();
            }
            var Receiptdetails = new BELVONIA.Api.ViewModels.SendReceipt()
            {
                TransactionId = regdetails.TransactionId,
                UserName = regdetails.UserName,
                Dateofpayment = regdetails.Dateofpayment,
                Email = regdetails.Email,
                Ammount = regdetails.Ammount,
                Category = regdetails.Category,
            };

            try
            {
                // The PDF is regenerated and a new row is stored even when a receipt for this
                // transaction already exists.
                PdfConvertData(Receiptdetails);
                var PdfBy = db.PdfDocDetails.Where(c => c.TransactionId == Receiptdetails.TransactionId).OrderByDescending(c => c.Id)
                  .Select(c => c.PdfByte).FirstOrDefault();
                byte[] pdfbyte = Convert.FromBase64String(PdfBy);
                SendMailReceipt(regdetails.TransactionId, regdetails.UserName, regdetails.Dateofpayment, regdetails.Email,
                               regdetails.Ammount, regdetails.Category, pdfbyte);
                return Ok("success");

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same flow again, sending only the copy addressed to the fixed manager mailbox.
        /// </summary>
        [HttpGet]
        public IHttpActionResult SendMailtoManager(
          [FromUri(Name = "id")]
            int id
          )
        {
            var regdetails = db.OnlineDonations.Where(
                    c => c.Id == id).FirstOrDefault();
            if (regdetails == null)
            {
                return NotFound();
            }
            var Receiptdetails = new BELVONIA.Api.ViewModels.SendReceipt()
            {
                TransactionId = regdetails.TransactionId,
                UserName = regdetails.UserName,
                Dateofpayment = regdetails.Dateofpayment,
                Email = regdetails.Email,
                Ammount = regdetails.Ammount,
                Category = regdetails.Category,
            };

            try
            {
                PdfConvertData(Receiptdetails);
                var PdfBy = db.PdfDocDetails.Where(c => c.TransactionId == Receiptdetails.TransactionId).OrderByDescending(c => c.Id)
                  .Select(c => c.PdfByte).FirstOrDefault();
                byte[] pdfbyte = Convert.FromBase64String(PdfBy);
                SendMailReceiptformanager(regdetails.TransactionId, regdetails.UserName, regdetails.Dateofpayment, regdetails.Email,
                    regdetails.Ammount , regdetails.Category , pdfbyte);
                return Ok("success");

            }
            catch (Exception e)
            {
                throw e;
            }
        }



        /// <summary>
        /// NonAction keeps Web API from routing HTTP requests to this public method. It returns the
        /// disk path and raw bytes. Its lasting effects are the file written to disk and the
        /// PdfDocDetails row that the endpoints read back.
        /// </summary>
        [NonAction]
        public PdfDetails PdfConvertData(SendReceipt senrec)
        {
         // y is the running vertical position, in points, of the two-column detail block. It only
         // ever increases as lines are drawn.
         int y = 0;

            int paraLenth = 0;
            int y1 = 0;
         

        // Create a new PDF document 
        PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();

            // This sets the document's metadata title, which PDF viewers show; it is not drawn on
            // the page.
            document.Info.Title = "Receipt PDF";

            // Create an empty page
            PdfSharp.Pdf.PdfPage page = document.AddPage();
            // A run of underscores drawn as a horizontal rule. Each time it is used it is drawn
            // twice on one height, at x 0 and at x 340, so the second copy carries the rule
            // further right.
            string dottedLine = "__________________________________________________________________________________________";
             
            // Get an XGraphics object for drawing 
            PdfSharp.Drawing.XGraphics gfx = PdfSharp.Drawing.XGraphics.FromPdfPage(page);

            // Create a font
            PdfSharp.Drawing.XFont font = new PdfSharp.Drawing.XFont("Verdana", 10, XFontStyle.Regular);
            PdfSharp.Drawing.XFont fontLine = new PdfSharp.Drawing.XFont("Verdana", 6, XFontStyle.Regular);
            
            // The 8-point bold font is used for the rules, both footer sentences, the category and
            // address lines, and every detail entry.
            PdfSharp.Drawing.XFont fontbold = new PdfSharp.Drawing.XFont("Verdana", 8, XFontStyle.Bold);

            // The 26-point font is for the header title and the 15-point one for the "Receipt"
            // heading.
            PdfSharp.Drawing.XFont fontbolda = new PdfSharp.Drawing.XFont("Verdana", 26, XFontStyle.Bold);
            PdfSharp.Drawing.XFont fontbold1a = new PdfSharp.Drawing.XFont("Verdana", 15, XFontStyle.Bold);
            PdfSharp.Drawing.XFont fontbold3a = new PdfSharp.Drawing.XFont("Verdana", 9, XFontStyle.Bold);



            // Draw the text
            gfx.DrawString("SRI ZENRARO", fontbolda, PdfSharp.Drawing.XBrushes.OrangeRed, new PdfSharp.Drawing.XRect(100 , 30 , page.Width.Point, page.Height.Point),
                        PdfSharp.Drawing.XStringFormats.TopLeft);
            // Each XRect begins at the text's top-left corner, in points from the page's top-left.
            // The full page width and height only bound the layout box, so the first two numbers
            // alone place the text.
            gfx.DrawString("Sampleville, Sample District,Karnataka", font, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(220, 65, page.Width.Point, page.Height.Point),
                       PdfSharp.Drawing.XStringFormats.TopLeft);
            gfx.DrawString("Phone:+91 9000000000,", font, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(220, 80, page.Width.Point, page.Height.Point),
                       PdfSharp.Drawing.XStringFormats.TopLeft);
            gfx.DrawString("Email: manager@trust.example ", font, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(220,95, page.Width.Point, page.Height.Point),
                       PdfSharp.Drawing.XStringFormats.TopLeft);
         


            // Rule under the header address lines, at height 100, just below the last address line
            // at 95.
            gfx.DrawString(dottedLine, fontbold, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(0, 100, page.Width.Point, page.Height.Point),
PdfSharp.Drawing.XStringFormats.TopLeft);
            gfx.DrawString(dottedLine, fontbold, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(340, 100, page.Width.Point, page.Height.Point),
PdfSharp.Drawing.XStringFormats.TopLeft);

            // The heading sits at height 120; the detail block below starts at 170.
            gfx.DrawString("Receipt", fontbold1a, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(250, 120, page.Width.Point, page.Height.Point),
PdfSharp.Drawing.XStringFormats.TopLeft);
            gfx.DrawString("               ", fontbold1a, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(220, 140, page.Width.Point, page.Height.Point),
PdfSharp.Drawing.XStringFormats.TopLeft);
            gfx.DrawString("               ", fontbold1a, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(220, 150, page.Width.Point, page.Height.Point),
PdfSharp.Drawing.XStringFormats.TopLeft);
            gfx.DrawString("               ", fontbold1a, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(220, 160, page.Width.Point, page.Height.Point),
PdfSharp.Drawing.XStringFormats.TopLeft);
            gfx.DrawString("               ", fontbold1a, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(220, 170, page.Width.Point, page.Height.Point),
PdfSharp.Drawing.XStringFormats.TopLeft);
            gfx.DrawString("               ", fontbold1a, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(220, 180, page.Width.Point, page.Height.Point),
PdfSharp.Drawing.XStringFormats.TopLeft);
            gfx.DrawString("               ", fontbold1a, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(220, 190, page.Width.Point, page.Height.Point),
PdfSharp.Drawing.XStringFormats.TopLeft);

            // The footer sentences and rules use fixed heights from 450 to 500, whatever height
            // the detail block has reached.
            gfx.DrawString("This invoice is system generated from the website hence does not requires any signature", fontbold, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(90, 450, page.Width.Point, page.Height.Point),
                    PdfSharp.Drawing.XStringFormats.TopLeft);

            gfx.DrawString(dottedLine, fontbold, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(0, 470, page.Width.Point, page.Height.Point),
PdfSharp.Drawing.XStringFormats.TopLeft);
            gfx.DrawString(dottedLine, fontbold, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(340, 470, page.Width.Point, page.Height.Point),
PdfSharp.Drawing.XStringFormats.TopLeft);
          gfx.DrawString("Donations to Sri Zenraro, Sampleville are exempt from Income Tax under 80(G)(5)(VI) of IT Act 1961.", fontbold, PdfSharp.Drawing.XBrushes.OrangeRed, new PdfSharp.Drawing.XRect(80, 490, page.Width.Point, page.Height.Point),
                 PdfSharp.Drawing.XStringFormats.TopLeft);
            gfx.DrawString(dottedLine, fontbold, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(0, 500, page.Width.Point, page.Height.Point),
PdfSharp.Drawing.XStringFormats.TopLeft);
            gfx.DrawString(dottedLine, fontbold, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(340, 500, page.Width.Point, page.Height.Point),
PdfSharp.Drawing.XStringFormats.TopLeft);

            // Together with the later addition of 140, this puts the first detail row at height
            // 170.
            y += 30;
            // Each value comes from its own query on the same transaction id, thirteen round trips
            // in all. When no donation has that id, all but the amount and paid helpers return
            // null.
            string trans = GetTransactionID(senrec.TransactionId);
            string user = GetTransUserName(senrec.TransactionId);
            string amount = GetTransAmmount(senrec.TransactionId);
            string date = GetTransDate(senrec.TransactionId);
            string mail = GetTransEmail(senrec.TransactionId);
            string category = GetTransCategory(senrec.TransactionId);
            string TransactionStatus = GetTransStatus(senrec.TransactionId);
            string Ispaid = GetTransPaid(senrec.TransactionId);
            string PAN = GetTransPan(senrec.TransactionId);
            string Aadhaar = GetTransAadhaar(senrec.TransactionId);
            string CIN = GetTransCin(senrec.TransactionId);
            string address = GetTransaddress(senrec.TransactionId);
            string pincode = GetTranspincode(senrec.TransactionId);

            // The name is "DortarioReceipt" followed by the transaction id, so every receipt for
            // one transaction reuses the same file name on disk, while each database row keeps its
            // own copy of the bytes.
            string fileName = "DortarioReceipt" + trans;

            // Entries are listed in drawing order. Even indexes go in the left column and odd ones
            // in the right, so pairs such as ID and user name share a row, and the ninth entry,
            // Pincode, stands alone on the left.
            List<string> serviceparam = new List<string>();

            serviceparam.Add("Transaction ID : " + trans);
            serviceparam.Add("Transaction UserName : " + user);
            // "Rs " is placed before the amount text, which is the culture-formatted decimal
            // returned by GetTransAmmount.
            serviceparam.Add("Transaction Amount : " +"Rs "+ amount);
            serviceparam.Add("Transaction Date : " + date);
            serviceparam.Add("Transaction Email: " + mail);
            // A null PAN, Aadhaar, CIN or pincode concatenates as empty text, so only the label is
            // printed for it.
            serviceparam.Add("PAN Number: " + PAN);
            serviceparam.Add("Aadhaar Number: " + Aadhaar);
            serviceparam.Add("CIN: " + CIN);
            serviceparam.Add("Pincode: " + pincode);


            // Category and address are drawn at fixed heights on the left, outside the paired
            // list. With entries of 50 characters or fewer the list's last row is at 330, so they
            // follow it at 40-point steps, 370 and 410.
            gfx.DrawString("Category: " + category, fontbold, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(40, 370, page.Width.Point, page.Height.Point),
         PdfSharp.Drawing.XStringFormats.TopLeft);
            // The address is drawn as one line, without the 50-character splitting applied to the
            // paired entries.
            gfx.DrawString("Address: " + address, fontbold, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(40, 410, page.Width.Point, page.Height.Point),
         PdfSharp.Drawing.XStringFormats.TopLeft);

            y += 140;
            y1 += 140;


            // paraIndex counts entries, and any entry past the 30th is skipped. The nine-entry
            // list stays under that limit.
            int paraIndex = 0;
            for (int i = 0; i < serviceparam.Count; i++)
            {
                paraIndex++;
                if (paraIndex > 30)
                {
                    continue;
                }
                // Each entry is cut into 50-character slices, one per 10-point line. Example: for
                // a 60-character entry, characters 0 to 49 are drawn at y, y moves down 10, and
                // the last 10 characters are drawn at the new y.
                int subLength = 50;

                // Left-column entries at x 40 add no row gap, so the next odd entry starts on the
                // same y unless the left entry wrapped.
                if (i % 2 == 0)
                {
                    int z = y;
                    for (int j = 0; j < serviceparam[i].Length; j = j + subLength)
                    {
                        // The last, shorter slice is drawn without advancing y. For a length that
                        // is an exact multiple of 50, say 50, j=0 draws characters 0 to 49, y
                        // grows by 10, and j=50 ends the loop with no remainder.
                        if (j + subLength > serviceparam[i].Length)
                        {
                            gfx.DrawString(serviceparam[i].Substring(j), fontbold, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(40, y, page.Width.Point, page.Height.Point),
                              PdfSharp.Drawing.XStringFormats.TopLeft);
                            break;

                        }
                        gfx.DrawString(serviceparam[i].Substring(j, subLength), fontbold, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(40, y, page.Width.Point, page.Height.Point),
                             PdfSharp.Drawing.XStringFormats.TopLeft);
                        // Only full slices move y, so a 60-character left entry pushes its
                        // right-hand partner down by 10 points.
                        y += 10;

                    }
                }
                else
                {
                    // The right column at x 340 continues from whatever y the left entry left
                    // behind.
                    for (int j = 0; j < serviceparam[i].Length; j = j + subLength)
                    {
                        if (j + subLength > serviceparam[i].Length)
                        {
                            gfx.DrawString(serviceparam[i].Substring(j), fontbold, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(340, y, page.Width.Point, page.Height.Point),
                  PdfSharp.Drawing.XStringFormats.TopLeft);
                            break;

                        }
                        gfx.DrawString(serviceparam[i].Substring(j, subLength), fontbold, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(340, y, page.Width.Point, page.Height.Point),
                             PdfSharp.Drawing.XStringFormats.TopLeft);
                        y += 10;
                    }
                    // The row gap is added only after a right-hand entry. With entries of 50
                    // characters or fewer, the rows fall at 170, 210, 250 and 290, and Pincode
                    // alone at 330.
                    y += 40;
                }

            }

            y += 40;
            y += 20;

            y1 = y;
            paraLenth = y;

            // An absolute folder on the server disk. Save writes to it directly and throws if the
            // folder does not exist.
            var path = "G:\\PleskVhosts\\trust.example\\api.trust.example\\App.Modules\\pdfs\\"+ fileName + ".pdf";
            var filename = fileName + ".pdf";
            // Save the document..
            document.Save(path);

            // The saved file is reopened to obtain its bytes. That single array feeds the blob
            // call, the returned PdfDetails and the base64 column.
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);

            byte[] file = new byte[fileStream.Length];
            // A single Read over the whole length fills the array. Convert.ToInt32 limits this to
            // files within int range.
            fileStream.Read(file, 0, Convert.ToInt32(fileStream.Length));
            fileStream.Close();

            // The returned value is stored as BlobLink on the row below and used nowhere else in
            // this method.
            var DownloadblobReceipt = BlobDocuments.GetDocumentorfileUri4(file);

            var pdf = new PdfDetails()
            {
                DocumentName = path,
                Pdf = file
            };



            // Fetched strings are converted back to typed columns. Amount goes through
            // Convert.ToDecimal and date through Convert.ToDateTime, both culture-dependent, and
            // Ispaid through Convert.ToBoolean, which accepts the "True"/"False" text that
            // bool.ToString produces. Text that does not parse throws FormatException before
            // anything is saved.
            var pdfdoc = new BELVONIA.Dal.DataModel.PdfDocDetail()
            {
                Id = 0,
                UserName = user,
                Category = category,
                Ammount =Convert.ToDecimal(amount),
                TransactionId = trans,
                TransactionStatus = TransactionStatus,
                IsPaid = Convert.ToBoolean(Ispaid),
                Dateofpayment = Convert.ToDateTime(date),
                Email = mail,
                DocumentName = path,
                PdfByte = Convert.ToBase64String(file),
                BlobLink = DownloadblobReceipt,
                PDFName = filename
            };
            // SaveChanges writes the row at once, so the endpoint's next query finds it. If
            // mailing fails later, the row stays.
            db.PdfDocDetails.Add(pdfdoc);
            db.SaveChanges();


            return pdf;
        }


        /// <summary>
        /// Sends the donor's copy synchronously. Only email and pdfbyte affect delivery; the other
        /// arguments only fill the HTML body. The SMTP client uses port 25 without SSL and signs in
        /// with the sender address and the SmtpPassword app setting.
        /// </summary>
        public static void SendMailReceipt(string TransId, string user, DateTime? date, string email, decimal? amount  , string category, byte[] pdfbyte)
        {
            try
            {
                var from = "manager@trust.example";
                var to = email;
                MailMessage mm = new MailMessage(from, to);
                // Wraps the bytes for the attachment. The attachment reads this stream when Send
                // runs, so it has to remain open until then.
                MemoryStream pdfstrm = new MemoryStream(pdfbyte);
                pdfstrm.Seek(0, SeekOrigin.Begin);
                pdfstrm.Position = 0;
                ContentType mimeType = new System.Net.Mime.ContentType("application/pdf");
                Attachment attach = new Attachment(pdfstrm, mimeType);
                // Every transaction's attachment carries the same name, Receipt.pdf, whatever the
                // file name on disk.
                attach.ContentDisposition.FileName = "Receipt.pdf";

                mm.Attachments.Add(attach);
                SmtpClient smtp = new SmtpClient("relay-hosting.secureserver.net");
                smtp.Host = "relay-hosting.secureserver.net";
                mm.Subject = "CONTRIBUTIONS";
                // The body splices in user, amount, category, date and TransId. A null amount or
                // date becomes empty text, and the date takes the current culture's format.
                string body = @"<html> 
                             <body>

                 <p style='font-size:15px;margin-top: 0.25em ; margin-bottom: 0em;color:#f93d01;font-weight: 700; align: left;'>SRI ZENRARO </p><br/>
                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Sampleville, Sample District, </p><br/>
                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Karnataka. </p><br/>
                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Pincode: 000000 </p><br/>
                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Phone:+91 9000000000 </p><br/>
                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Email: manager@trust.example </p><br/>
                 <p style='font-size:12px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Website: https://trust.example </p><br/>
                   <p style='font-size:14px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: bold; align: center;'>Transaction Details </p><br/>
                    <p style='font-size:15px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: 500;'>Thank you  " + user + " Your donation of Rupees " + amount + "" +
                    " to the Zenraro for " + category + " on " + date +
                    " is successfull and your transactionId is  " + TransId + " </p><br/>" + @"





                            <p style='font-size:15px;margin-top: 1em ; margin-bottom: 1em;color:#f93d01;font-weight: bold;'>The Receipt is Attached  </p> 

                            <p style='font-size:15px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: bold;'> Jaya Dortario </p> <br/>
                            <p style='font-size:15px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: bold;'> Manager </p> <br/>


                           </body>
                              </html> 
                             ";

                mm.Body =
                    body;
                mm.IsBodyHtml = true;
                smtp.Port = 25;
                smtp.EnableSsl = false;
                smtp.UseDefaultCredentials = false;
                // A missing SmtpPassword setting yields a null password in the credential.
                smtp.Credentials = new NetworkCredential(from, System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);
                smtp.Send(mm);
            }
            catch (Exception ex)
            {
                // Rethrown so the calling endpoint fails before its Ok result. In SendMailtoBoth
                // this also stops the manager copy.
                throw ex;
            }
        }


        /// <summary>
        /// Uses the same attachment and SMTP setup as SendMailReceipt. Sender and recipient are
        /// both the fixed manager address, and the subject and body report the donation to that
        /// mailbox.
        /// </summary>
        public static void SendMailReceiptformanager(string TransId, string user, DateTime? date, string email, decimal? amount, string category, byte[] pdfbyte)
        {
            try
            {
                string tosellerEmail = "manager@trust.example";
                var to = "manager@trust.example";
                MailMessage mm = new MailMessage(tosellerEmail, to);

                MemoryStream pdfstrm = new MemoryStream(pdfbyte); 
                pdfstrm.Position = 0;
                ContentType mimeType = new System.Net.Mime.ContentType("application/pdf");
                Attachment attach = new Attachment(pdfstrm, mimeType);
                attach.ContentDisposition.FileName = "Receipt.pdf";

                mm.Attachments.Add(attach);
                SmtpClient smtp = new SmtpClient("relay-hosting.secureserver.net");
                smtp.Host = "relay-hosting.secureserver.net";
                mm.Subject = "Contribution details by devotees as donation";
                string body = @"<html> 
                             <body>


                 <p style='font-size:15px;margin-top: 0.25em ; margin-bottom: 0em;color:#f93d01;font-weight: 700; align: left;'>SRI DORTARIO TRUST </p><br/>
                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Sampleville, Sample District, </p><br/>
                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Karnataka. </p><br/>
                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Pincode: 000000 </p><br/>
                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Phone:+91 9000000000 </p><br/>
                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Email: manager@trust.example </p><br/>
                 <p style='font-size:12px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 700; align: left;'>Website: https://trust.example </p><br/>
                   <p style='font-size:14px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: bold; align: center;'>Transaction Details </p><br/>
                    <p style='font-size:15px;margin-top: 0.25em ; margin-bottom: 0em;color:black;font-weight: 500;'>Transaction from  " + user + " as donation of rupees "+ amount + " to the zenraro for "+category +
                        " on "+date + " is done successfully with transactionid   "+TransId  +"</p><br/>" +
                    @"

                 


  </p>                        <p style='font-size:15px;margin-top: 1em ; margin-bottom: 1em;color:#f93d01;font-weight: bold;'>The Receipt is Attached  </p> 

                            <p style='font-size:15px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: bold;'> Jaya Dortario </p> <br/>
                            <p style='font-size:15px;margin-top: 0.25em; margin-bottom: 0em;color:black;font-weight: bold;'> Manager </p> <br/>
                              

                                </ body>



                                </html>




                             ";

                mm.Body = body;
                mm.IsBodyHtml = true;
                smtp.Port = 25;
                smtp.EnableSsl = false;
                smtp.UseDefaultCredentials = false;
                // The manager address is both sender and credential user, as in the donor mail.
                smtp.Credentials = new NetworkCredential(tosellerEmail, System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);
                smtp.Send(mm);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }


        /// <summary>
        /// Returns the id itself when a donation with it exists, otherwise null. For an unmatched
        /// id, PdfConvertData's trans becomes null and the file name becomes "DortarioReceipt.pdf".
        /// </summary>
        private string GetTransactionID(string transactionID)
        {
            var getTransactionID = db.OnlineDonations.Where(
                   c => c.TransactionId == transactionID).Select(c => c.TransactionId).FirstOrDefault();

            return getTransactionID;
        }
        /// <summary>
        /// Two-step lookup: it takes the donation's BookingID, then returns the service name of the
        /// first BookServices row whose ServiceBookingID equals it. It returns null when no booking
        /// row matches.
        /// </summary>
        private string GetService(string transactionID)
        {
            var getServiceID = db.OnlineDonations.Where(
                   c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();

            var getService = db.BookServices.Where(
                   c => c.ServiceBookingID == getServiceID).Select(c => c.ServiceName).FirstOrDefault();

            return getService;
        }
        /// <summary>
        /// Same two-step lookup as GetService, returning the booking's ServiceDate.
        /// </summary>
        private string GetDateofService(string transactionID)
        {
            var getServiceID = db.OnlineDonations.Where(
                   c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();

            var getService = db.BookServices.Where(
                   c => c.ServiceBookingID == getServiceID).Select(c => c.ServiceDate).FirstOrDefault();

            return getService;
        }

        /// <summary>
        /// Same two-step lookup, returning ServiceDuration.
        /// </summary>
        private string GetServiceDuration(string transactionID)
        {
            var getServiceID = db.OnlineDonations.Where(
                   c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();

            var getService = db.BookServices.Where(
                   c => c.ServiceBookingID == getServiceID).Select(c => c.ServiceDuration).FirstOrDefault();

            return getService;
        }

        /// <summary>
        /// Same two-step lookup, returning the phone number stored on the booking rather than on
        /// the donation.
        /// </summary>
        private string GetPhoneNumber(string transactionID)
        {
            var getServiceID = db.OnlineDonations.Where(
                   c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();

            var getService = db.BookServices.Where(
                   c => c.ServiceBookingID == getServiceID).Select(c => c.PhoneNumber).FirstOrDefault();

            return getService;
        }
        /// <summary>
        /// Same two-step lookup, returning the booking's Address. GetTransaddress reads the
        /// donation's own Address instead.
        /// </summary>
        private string GetAddress(string transactionID)
        {
            var getServiceID = db.OnlineDonations.Where(
                   c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            var getService = db.BookServices.Where(
                   c => c.ServiceBookingID == getServiceID).Select(c => c.Address).FirstOrDefault();

            return getService;
        }

        /// <summary>
        /// Same two-step lookup, returning TotalPeople.
        /// </summary>
        private string GetTotalPeople(string transactionID)
        {
            var getServiceID = db.OnlineDonations.Where(
                   c => c.TransactionId == transactionID).Select(c => c.BookingID).FirstOrDefault();
            var getService = db.BookServices.Where(
                   c => c.ServiceBookingID == getServiceID).Select(c => c.TotalPeople).FirstOrDefault();

            return getService;
        }

        /// <summary>
        /// Each GetTrans* helper projects one OnlineDonations column for the first row with this
        /// transaction id.
        /// </summary>
        private string GetTransUserName(string transactionID)
        {
            var getUserName = db.OnlineDonations.Where(
                c => c.TransactionId == transactionID).Select(c => c.UserName).FirstOrDefault();
            return getUserName;
        }
        /// <summary>
        /// The amount becomes text through ToString in the current culture. PdfConvertData prints
        /// this text and also parses it back with Convert.ToDecimal, so both steps must run under
        /// the same culture.
        /// </summary>
        private string GetTransAmmount(string transactionID)
        {
            var getAmount = db.OnlineDonations.Where(
                c => c.TransactionId == transactionID).Select(c => c.Ammount).FirstOrDefault();
            return getAmount.ToString();
        }
        private string GetTransEmail(string transactionID)
        {
            var getEmail = db.OnlineDonations.Where(
                c => c.TransactionId == transactionID).Select(c => c.Email).FirstOrDefault();
            return getEmail;
        }
        private string GetTransCategory(string transactionID)
        {
            var getCategory = db.OnlineDonations.Where(
                c => c.TransactionId == transactionID).Select(c => c.Category).FirstOrDefault();
            return getCategory;
        }
        /// <summary>
        /// The date is turned into text inside the projection and later parsed back with
        /// Convert.ToDateTime in PdfConvertData, so the produced format must be one that the parse
        /// accepts.
        /// </summary>
        private string GetTransDate(string transactionID)
        {
            var getDate = db.OnlineDonations.Where(
                c => c.TransactionId == transactionID).Select(c => c.Dateofpayment.ToString()).FirstOrDefault();
            return getDate;
        }
        /// <summary>
        /// The status is stored on the PdfDocDetail row but never printed on the receipt.
        /// </summary>
        private string GetTransStatus(string transactionID)
        {
            var getStatus = db.OnlineDonations.Where(
                c => c.TransactionId == transactionID).Select(c => c.TransactionStatus).FirstOrDefault();
            return getStatus;
        }

        /// <summary>
        /// Both branches return the queried value as is. A null column passes the != "" test and
        /// comes back null.
        /// </summary>
        private string GetTransAadhaar(string transactionID)
        {
            var getAadhaar = db.OnlineDonations.Where(
                c => c.TransactionId == transactionID).Select(c => c.Aadhaar).FirstOrDefault();
            if (getAadhaar != "")
            {
                return getAadhaar;
            } 
            else
            {
                return getAadhaar = "";
            }
        }

        /// <summary>
        /// Same pass-through pattern as GetTransAadhaar, for the PAN column.
        /// </summary>
        private string GetTransPan(string transactionID)
        {
            var getPan = db.OnlineDonations.Where(
                c => c.TransactionId == transactionID).Select(c => c.PAN).FirstOrDefault();
           if (getPan != "")
            {
                return getPan;
            } else
            {
                return getPan="";
            }
        }

        /// <summary>
        /// Same pass-through pattern, for the CIN column.
        /// </summary>
        private string GetTransCin(string transactionID)
        {
            var getCin = db.OnlineDonations.Where(
                c => c.TransactionId == transactionID).Select(c => c.CIN).FirstOrDefault();
            if (getCin != "")
            {
                return getCin;
            }
            else
            {
                return getCin = "";
            }
        }

        /// <summary>
        /// Same pass-through pattern, for the donation's Address column.
        /// </summary>
        private string GetTransaddress(string transactionID)
        {
            var getAddress = db.OnlineDonations.Where(
                c => c.TransactionId == transactionID).Select(c => c.Address).FirstOrDefault();
            if (getAddress != "")
            {
                return getAddress;
            }
            else
            {
                return getAddress = "";
            }
        }
        /// <summary>
        /// Same pass-through pattern, for the Pincode column.
        /// </summary>
        private string GetTranspincode(string transactionID)
        {
            var getPincode = db.OnlineDonations.Where(
                c => c.TransactionId == transactionID).Select(c => c.Pincode).FirstOrDefault();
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
        /// IsPaid is returned as text, "True" or "False" for a set bool. Convert.ToBoolean in
        /// PdfConvertData turns it back into the PdfDocDetail flag.
        /// </summary>
        private string GetTransPaid(string transactionID)
        {
            var getPaid = db.OnlineDonations.Where(
                c => c.TransactionId == transactionID).Select(c => c.IsPaid).FirstOrDefault();
            return getPaid.ToString();
        }

    }
}

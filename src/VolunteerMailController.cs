/*
 * Lists volunteers with a usable email and mails a posted document to one volunteer or to all of
 * them. MailToVolunteer records each uploaded file as the current mail document and fetches the
 * file back from blob storage by name. It passes those bytes to SendMailToVolunteers, which sends
 * an HTML mail with the file attached over SMTP. Each sent mail is logged in VolunteerMails with
 * the id of the newest document row. The IndividualOption field is checked before AllUserOption.
 */
using BELVONIA.Api.ViewModels;
using BELVONIA.Api.ProcessComponents.DocumentRead;
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Net.Mime;
using System.Threading.Tasks;
using System.Web;
using System.Web.Hosting;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class VolunteerMailController : ApiController
    {
        /// <summary>
        /// One context per controller instance, shared by the list action and the mailing action
        /// within a request.
        /// </summary>
        DortarioEntities db = new DortarioEntities();

        /// <summary>
        /// Keeps only registrations whose Email is non-null and contains an @ anywhere, so text
        /// such as a@ passes the check.
        /// </summary>
        public IHttpActionResult GetVolunteers()
        {
            List<VolunteerRegistration> VolunteerRegistration = db.VolunteerRegistrations.ToList();
            List<VolunteerRegistration> validemail = new List<VolunteerRegistration>();
            for (int i = 0; i < VolunteerRegistration.Count; i++)
            {
                try
                {
                    if (VolunteerRegistration[i].Email != null)
                    {
                        if (VolunteerRegistration[i].Email.Contains('@'))
                        {
                            // The copies are new objects never added to the context, so the
                            // returned list carries the same field values without change tracking.
                            VolunteerRegistration objemailvalidation = new VolunteerRegistration()
                            {
                                ID = VolunteerRegistration[i].ID,
                                Name = VolunteerRegistration[i].Name,
                                Email = VolunteerRegistration[i].Email,
                                PhoneNumber = VolunteerRegistration[i].PhoneNumber,
                                State = VolunteerRegistration[i].State,
                                City = VolunteerRegistration[i].City,
                                Country = VolunteerRegistration[i].Country,
                                Address = VolunteerRegistration[i].Address,
                                CreatedOn = VolunteerRegistration[i].CreatedOn,
                                StateID = VolunteerRegistration[i].StateID,
                                CountryID = VolunteerRegistration[i].CountryID,
                                Pan = VolunteerRegistration[i].Pan,
                                AadhaarNumber = VolunteerRegistration[i].AadhaarNumber,
                                WhatsappNumber = VolunteerRegistration[i].WhatsappNumber,
                            };
                            if (objemailvalidation != null)
                            {
                                validemail.Add(objemailvalidation);
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    throw ex;
                }


            }
            return Ok(validemail);
        }


        [HttpPost]
        public async Task<IHttpActionResult> MailToVolunteer()
        {

            try
            {
                // AllUserOption and IndividualOption are later compared with the exact string
                // true, so True or 1 selects neither branch.
                var request = HttpContext.Current.Request;

                var alluseroption = request["AllUserOption"];
                var individualoption = request["IndividualOption"];
                var mailsubject = request["Subject"];
                // Message is read through Unvalidated, which skips ASP.NET request validation so
                // HTML markup in it is accepted; it is later placed as is into the mail's HTML
                // body.
                var mailmessage = HttpContext.Current.Request.Unvalidated["Message"];
                var recepientID = request["IndividualRecipientID"];

                // byteone is declared outside the file loop. If a later file's blob is missing, it
                // keeps the previous file's bytes; for the first file it stays null.
                byte[] byteone = null;
                var doclink = "";
                System.Web.HttpFileCollection hfc = System.Web.HttpContext.Current.Request.Files;
                // Each mail carries its document: without one nothing is sent.
                if (hfc.Count == 0)
                {
                    return BadRequest("No document attached");
                }
                for (int iCnt = 0; iCnt <= hfc.Count - 1; iCnt++)
                {
                    System.Web.HttpPostedFile hpf = hfc[iCnt];
                    // The URI returned for the posted file is stored as DocumentUrl, and its last
                    // segment later names the blob to download.
                    doclink = BlobDocuments.GetDocumentorfileUri(hpf);
                    byte[] fileData;
                    // Disposing the reader also closes the upload stream. fileData is kept only as
                    // base64 in PdfByte; the mail attachment comes from the blob download instead.
                    using (var binaryReader = new BinaryReader(hpf.InputStream))
                    {
                        fileData = binaryReader.ReadBytes(hpf.ContentLength);
                    }
                
                     // Only the newest row still marked Yes is switched to No and saved before the
                     // new row arrives as Yes. With one Yes row at the start, exactly one remains
                     // afterwards.
                     var previousdocdata = db.VolunteerMailDocuments.Where(c => c.UploadType == "Yes").OrderByDescending(c => c.Id).FirstOrDefault();
                            if (previousdocdata != null)
                            {
                                previousdocdata.UploadType = "No";
                                db.Entry(previousdocdata).State = System.Data.Entity.EntityState.Modified;
                                db.SaveChanges();
                            }

                            // DocumentSize stays null, while DocumentType and DocumentName come
                            // straight from the upload.
                            VolunteerMailDocument objdoc = new VolunteerMailDocument()
                            {
                                DocumentType = hpf.ContentType,
                                DocumentSize = null,
                                DocumentName = hpf.FileName,
                                DocumentUrl = doclink,
                                UploadedOn = DateTime.Now,
                                UploadType = "Yes",
                                PdfByte = Convert.ToBase64String(fileData)
                            };
                            db.VolunteerMailDocuments.Add(objdoc);
                            db.SaveChanges();

                    Uri uriOne = new Uri(doclink);

                    // The blob name is the URI's last path segment. For a path
                    // /pictures/report.pdf the Segments are /, pictures/ and report.pdf, giving
                    // report.pdf.
                    string blobNameone = uriOne.Segments[uriOne.Segments.Length - 1];

                    string connectionString = System.Configuration.ConfigurationManager.AppSettings["StorageConnectionString"];





                    // When both flags are true, the individual branch runs. When neither is true,
                    // no mail is sent, but the document row above is already saved.
                    if (individualoption == "true")
                    {

                        // Convert.ToInt32 gives 0 for a missing IndividualRecipientID and throws
                        // on non-numeric text.
                        int userid = Convert.ToInt32(recepientID);
                        var volunteerdata = db.VolunteerRegistrations.Where(c => c.ID == userid).FirstOrDefault();


                        // The newest document by Id is normally the row saved just above, so its
                        // Id links the log entry to the attached file; 0 is used only when the
                        // table is empty.
                        var documentdata = await Task.Run(() => db.VolunteerMailDocuments.OrderByDescending(c => c.Id).FirstOrDefault());

                        int? documentscount = 0;

                        if (documentdata == null)
                        {
                            documentscount = 0;
                        }
                        else
                        {
                            documentscount = documentdata.Id;
                        }




                        var storageAccount = Microsoft.WindowsAzure.Storage.CloudStorageAccount.Parse(connectionString);
                        // The same connection string reaches the blob container. ExistsAsync
                        // guards the download, so a missing blob leaves byteone unchanged.
                        var blobServiceClient = new Azure.Storage.Blobs.BlobServiceClient(connectionString);
                        var containerClient = blobServiceClient.GetBlobContainerClient("pictures");
                        var blobClientone = containerClient.GetBlobClient(blobNameone);
                        
                        var x= await blobClientone.ExistsAsync();
                        if (x)
                        {
                            using (var ms = new MemoryStream())
                            {
                                await blobClientone.DownloadToAsync(ms);
                                byteone = ms.ToArray();


                            }
                        }



                        // The mail is sent before its VolunteerMails row is written, so a send
                        // failure leaves no log entry for this recipient.
                        SendMailToVolunteers(mailsubject, mailmessage, volunteerdata.Email, byteone,hpf.FileName);

                        VolunteerMail objvoluntasingle = new VolunteerMail()
                        {
                            ToVolunteer = volunteerdata.Email,
                            FromUserID = null,
                            MailSubject = mailsubject,
                            MailMessage = mailmessage,
                            SentOn = DateTime.Now,
                            MailDocumentID = documentscount,

                        };
                        db.VolunteerMails.Add(objvoluntasingle);
                        db.SaveChanges();

                    }
                    else if (alluseroption == "true")
                    {

                        // Every registration is loaded, while the blob is downloaded only once
                        // here, and the same bytes go to each recipient.
                        var volunteeersdata = db.VolunteerRegistrations.ToList();

                        var storageAccount1 = Microsoft.WindowsAzure.Storage.CloudStorageAccount.Parse(connectionString);
                        var blobServiceClient1 = new Azure.Storage.Blobs.BlobServiceClient(connectionString);
                        var containerClient1 = blobServiceClient1.GetBlobContainerClient("pictures");
                        var blobClientone1 = containerClient1.GetBlobClient(blobNameone);
                        var x1 = await blobClientone1.ExistsAsync();
                        if (x1)
                        {
                            using (var ms = new MemoryStream())
                            {
                                await blobClientone1.DownloadToAsync(ms);
                                byteone = ms.ToArray();


                            }
                        }

                        if (volunteeersdata != null)
                        {


                            for (int i = 0; i < volunteeersdata.Count; i++)
                            {
                                try
                                {

                                    var volunteeremail = volunteeersdata[i].Email;

                                    // Null, empty and @-less emails are skipped without sending or
                                    // logging.
                                    if (volunteeremail != null && volunteeremail != "")
                                    {

                                        if (volunteeremail.Contains('@'))
                                        {
                                            try
                                            {
                                                // A failure in sending or saving is rethrown and
                                                // ends the loop. Volunteers already processed stay
                                                // mailed and logged, since each log row is saved on
                                                // its own.
                                                SendMailToVolunteers(mailsubject, mailmessage, volunteeremail, byteone,hpf.FileName);

                                                // The newest document is re-read for each recipient;
                                                // within this loop nothing adds documents, so each
                                                // recipient is normally linked to the same row.
                                                var documentdata = await Task.Run(() => db.VolunteerMailDocuments.OrderByDescending(c => c.Id).FirstOrDefault());

                                                int? documentscount = 0;

                                                if (documentdata == null)
                                                {
                                                    documentscount = 0;
                                                }
                                                else
                                                {
                                                    documentscount = documentdata.Id;
                                                }




                                                VolunteerMail objvolunteermail = new VolunteerMail()
                                                {
                                                    ToVolunteer = volunteeremail,
                                                    FromUserID = null,
                                                    MailSubject = mailsubject,
                                                    MailMessage = mailmessage,
                                                    SentOn = DateTime.Now,
                                                    MailDocumentID = documentscount,
                                                };
                                                db.VolunteerMails.Add(objvolunteermail);
                                                db.SaveChanges();
                                            }
                                            catch (Exception ex)
                                            {
                                                throw ex;
                                            }
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }
                            }
                        }
                    }

                    // Commits anything still pending; the steps above have already saved their own
                    // changes.
                    db.SaveChanges();
                }
                // Success is an empty 200 response, while failures propagate as exceptions rather
                // than as a status value.
                return Ok();
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends one HTML mail synchronously through SmtpClient with the given bytes attached; any
        /// error is rethrown to the caller.
        /// </summary>
        public static void SendMailToVolunteers(string subject, string messagebody, string toemailID, byte[] pdfbyte,string filename)
        {
            try
            {
              

                var fromMailAccount = "manager@mail.example";


                string toAddress = toemailID;

                MailMessage message = new MailMessage(fromMailAccount, toAddress);
                // The stream wraps pdfbyte directly, so pdfbyte must be non-null; a null array
                // makes the MemoryStream constructor throw.
                System.IO.MemoryStream ms = new System.IO.MemoryStream(pdfbyte);
                ms.Position = 0;
                // The attachment is always labelled application/pdf, whatever the uploaded file's
                // type, and is named with the caller's file name.
                var attachment = new Attachment(ms, new ContentType("application/pdf"));
                attachment.ContentDisposition.FileName = filename;

                message.Attachments.Add(attachment);

                var Client = new SmtpClient("smtpout.secureserver.net");
                Client.Host = "smtpout.secureserver.net";
                message.Subject = subject;

                // The message text is concatenated unencoded into a styled paragraph below a
                // centred logo image.
                string BodyContent = @"
                <!DOCTYPE html>
                <html>

                <body>
  <center>
        <div class='container' style='width: 100%;'>
            <img src='https://storage.example/pictures/newlogocolored.png' style='display: block; margin: 0 auto; max-width: 100%;' />
           
            <br/>
        </div>
    </center>

              <br/>
                <p style='font-size:15px;margin-top:0px;font-weight: normal;color:#FF5722; text-align: left;'>" + messagebody + @"</p>
                <br/>
               
                </body>
                </html>";
                message.Body = BodyContent;
                message.IsBodyHtml = true;
                // Connects on port 80 without SSL and logs in as the sender account with the
                // password from the SmtpPassword app setting.
                Client.Port = 80;
                Client.EnableSsl = false;
                Client.UseDefaultCredentials = false;
                Client.Credentials = new NetworkCredential(fromMailAccount, System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);
                Client.Send(message);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

/*
 * Web API controller over a devotee table and a mail-document log, with one Entity Framework
 * context per controller instance. The add, edit and delete endpoints read form fields straight
 * from the current HTTP request. They always answer with a 200 response holding a short status
 * string ("1", "2" or "0"), never an HTTP error code. The upload and mail endpoints take posted
 * files and turn each into a blob URI through BlobDocuments. They then fetch that blob from the
 * "pictures" container and either store it in the site's locker folder or attach it to mails.
 * SendMailToDevotees is the shared send step, called once per recipient.
 */
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using BELVONIA.Api.ViewModels;
using BELVONIA.Api.ProcessComponents.DocumentRead;
using BELVONIA.Dal.DataModel;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Web;
using System.Web.Hosting;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    /// <summary>
    /// Actions take no bound model; they read HttpContext.Current.Request directly, so they only
    /// work when hosted under System.Web with a live request.
    /// </summary>
    public class DevoteesListController : ApiController
    {
        public string str;
        /// <summary>
        /// One context serves every action of the instance; rows loaded in an action stay tracked,
        /// so a later SaveChanges in the same action writes any change made to them.
        /// </summary>
        DortarioEntities db = new DortarioEntities();

        /// <summary>
        /// For each posted file, resolves its blob URI and, when that blob exists in the "pictures"
        /// container, copies its bytes into the locker folder under the blob's own name. Exceptions
        /// are rethrown, so one bad file ends the request while files handled before it stay
        /// written. With no files the loop does nothing and the answer is still Ok.
        /// </summary>
        public async Task<IHttpActionResult> UploadExcelData()
        {
            HttpRequest httpRequest = HttpContext.Current.Request;
            string doclink = "";
            string filePathone = "";
            string sPath = "";
            // MapPath turns the virtual "~/locker/" into a physical folder path;
            // File.WriteAllBytes below needs that folder to exist already.
            sPath = System.Web.Hosting.HostingEnvironment.MapPath("~/locker/");
            System.Web.HttpFileCollection hfc = System.Web.HttpContext.Current.Request.Files;
            byte[] byteone;
            for (int iCnt = 0; iCnt <= hfc.Count - 1; iCnt++)
            {
                System.Web.HttpPostedFile hpf = hfc[iCnt];
                // Everything after this point depends on the last path segment of this URI naming
                // the blob.
                doclink = BlobDocuments.GetDocumentorfileUri(hpf);
                byte[] fileData;
                using (var binaryReader = new BinaryReader(hpf.InputStream))
                {
                    fileData = binaryReader.ReadBytes(hpf.ContentLength);
                }

                try
                {
                   
                    {
                        Uri uriOne = new Uri(doclink);
                        string baseUrlone = uriOne.Scheme + "://" + uriOne.Host + uriOne.AbsolutePath + @"/";
                        // Segments keeps each path piece with its trailing slash, so the last one
                        // is the bare file name: a path "/pictures/report.pdf" splits into "/",
                        // "pictures/" and "report.pdf", and the blob name is "report.pdf".
                        string blobNameone = uriOne.Segments[uriOne.Segments.Length - 1];
                        // A missing or malformed connection string makes the client setup throw;
                        // the catch rethrows it and the request fails.
                        string connectionString = System.Configuration.ConfigurationManager.AppSettings["StorageConnectionString"];
                        CloudStorageAccount storageAccount = CloudStorageAccount.Parse(connectionString);
                        BlobServiceClient blobServiceClient = new BlobServiceClient(connectionString);
                        // The container name is fixed here; only the file name is taken from the
                        // URI, so the lookup is always in "pictures".
                        BlobContainerClient containerClient = blobServiceClient.GetBlobContainerClient("pictures");
                        BlobClient blobClientone = containerClient.GetBlobClient(blobNameone);

                        // Only existing blobs are copied; a missing one is passed over without
                        // error and the loop moves to the next file.
                        var existdatasetresult = await blobClientone.ExistsAsync();
                        if (existdatasetresult == true)
                        {
                            using (var ms = new MemoryStream())
                            {
                                await blobClientone.DownloadToAsync(ms);
                                byteone = ms.ToArray();                                                                   
                                filePathone = Path.Combine(sPath, blobNameone);
                                // WriteAllBytes replaces any file of the same name, so two uploads
                                // resolving to the same blob name leave only the later copy on
                                // disk.
                                File.WriteAllBytes(filePathone, byteone);
                               
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            return Ok();       
        }

        [HttpGet]
        public IHttpActionResult GetAllDevoteesList()
        {
            // Returns every row whose IsDevotees flag is true, with all mapped columns; no matches
            // give an empty list, not an error.
            var alldevdata = db.Devotees_List.Where(c => c.IsDevotees == true).ToList();            
            return Ok(alldevdata);
        }


        [HttpGet]
        public IHttpActionResult GetAllDevoteesListMail()
        {
            List<Devotees_List> list1 = new List<Devotees_List>();
            // Builds the mailing view from devotees whose email is non-empty and contains '@'.
            // Example: emails "x@y", "", null and "abc" yield one entry. Each match is copied into
            // a fresh Devotees_List with only the listed columns, so others such as Nakshatra or
            // SevaDate keep their defaults in the response.
            var alldevdata = db.Devotees_List.Where(c => c.IsDevotees == true).ToList();

            if (alldevdata != null)
            {
                var devoteeemail = "0";
                int aa = 0;
                while (aa < alldevdata.Count)
                {
                    devoteeemail = alldevdata[aa].Email;
                    if (devoteeemail != null && devoteeemail != "")
                    {
                        if (alldevdata[aa].Email.Contains('@'))
                        {
                            Devotees_List add = new Devotees_List
                            {
                                DevoteesID = alldevdata[aa].DevoteesID,
                                LifeMembershipNo = alldevdata[aa].LifeMembershipNo,
                                Name = alldevdata[aa].Name,
                                Address = alldevdata[aa].Address,
                                PhoneNumber = alldevdata[aa].PhoneNumber,
                                Email = alldevdata[aa].Email,
                                AadhaarNumber = alldevdata[aa].AadhaarNumber,
                                PanNumber = alldevdata[aa].PanNumber,
                                AddedOn = alldevdata[aa].AddedOn,
                                IsDevotees = alldevdata[aa].IsDevotees,
                                IsPuduvattudars = alldevdata[aa].IsPuduvattudars,
                                IsSevaSadhanaSubscribers = alldevdata[aa].IsSevaSadhanaSubscribers,
                            };
                            if (add != null)
                            {
                                list1.Add(add);
                            }
                        }
                    }
                    aa++;
                }
            }

            return Ok(list1);
        }


        /// <summary>
        /// Registers a devotee from form fields. Answers "2" when an IsDevotees row already has the
        /// same non-empty email, "1" after a save, and "0" if anything throws, including a
        /// malformed date or a failed save. An empty or missing email skips the duplicate check, so
        /// several devotees without email can be stored.
        /// </summary>
        [HttpPost]
        public async Task<IHttpActionResult> AddDevotees()
        {
            try
            {
                HttpRequest httpRequest = HttpContext.Current.Request;

                string devoteename = httpRequest["DevoteeName"];
                string devoteeaddress = httpRequest["DevoteeAddress"];
                string devoteeemail = httpRequest["DevoteeEmail"];
                string devoteenumber = httpRequest["DevoteeNumber"];
                string devoteeaadhaar = httpRequest["DevoteeAaadhaar"];
                string devoteepan = httpRequest["DevoteePan"];
                string devoteenakshatra = httpRequest["DevoteeNakshatra"];
                string devoteerashi = httpRequest["DevoteeRashi"];
                string devoteegothra = httpRequest["DevoteeGothra"];
                string devoteepaksha = httpRequest["DevoteePaksha"];
                string devoteetithi = httpRequest["DevoteeTithi"];
                string devoteemasa = httpRequest["DevoteeMasa"];
                string devoteecalendar = httpRequest["DevoteeCalendar"];
                string devoteecalendarday = httpRequest["Calendarday"];


                // The conditional avoids a query when no email is given; null here means no
                // duplicate was found, so insertion goes ahead.
                var checkdata = string.IsNullOrEmpty(devoteeemail) ? null : db.Devotees_List.Where(c => c.Email == devoteeemail && c.IsDevotees == true ).FirstOrDefault();
                if (checkdata == null)
                {
                    // Only an empty string chooses the date-less branch; a missing field reads as
                    // null, passes this test, and Split then throws, which the catch turns into
                    // "0".
                    if (devoteecalendar !="")
                    {
                        // Expects three dash-separated parts, year first: "a-b-c" gives year "a",
                        // month "b", day "c" and FullDate "c-b-a". Fewer than three parts throw
                        // IndexOutOfRangeException and the answer is "0".
                        string[] dateParts = devoteecalendar.Split('-');
                        string year = dateParts[0];
                        string month = dateParts[1];
                        string day = dateParts[2];

                        // SevaDate joins the lunar fields into one string with a trailing space:
                        // Masa "A", Paksha "B", Tithi "C" give "A Masa B Paksha C Tithi ". Null
                        // fields concatenate as empty text.
                        string devoteesevadate = "" + devoteemasa + " Masa " + devoteepaksha + " Paksha " + devoteetithi + " Tithi ";

                        DateTime utcNow = DateTime.UtcNow;
                        TimeZoneInfo indiaTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                        DateTime indiaTime = TimeZoneInfo.ConvertTimeFromUtc(utcNow, indiaTimeZone);
                        string formattedDatee = indiaTime.ToString(CultureInfo.CreateSpecificCulture("en-IN"));
                        DateTime addingdatee = DateTime.Parse(formattedDatee, CultureInfo.CreateSpecificCulture("en-IN"));
                       

                        // AddedOn is the server's local clock. New rows always start as devotees
                        // only, with both other membership flags false.
                        Devotees_List data = new Devotees_List
                        {
                            Name = devoteename,
                            Address = devoteeaddress,
                            PhoneNumber = devoteenumber,
                            Email = devoteeemail,
                            AadhaarNumber = devoteeaadhaar,
                            PanNumber = devoteepan,
                            AddedOn = DateTime.Now,
                            IsDevotees = true,
                            IsPuduvattudars = false,
                            IsSevaSadhanaSubscribers = false,
                            Nakshatra = devoteenakshatra,
                            Gothra = devoteegothra,
                            SevaDate = devoteesevadate,
                            Rashi = devoteerashi,
                            Paksha = devoteepaksha,
                            Tithi = devoteetithi,
                            Masa = devoteemasa,
                            Day = devoteecalendarday,
                            DayDate = day,
                            Month = month,
                            Year = year,
                            FullDate = day + "-" + month + "-" + year,
                        };
                        db.Devotees_List.Add(data);
                        db.SaveChanges();

                        // Returning here makes the date-less insert below run only when the
                        // calendar field is exactly empty.
                        return Ok("1");
                    }

                    DateTime utcNowa = DateTime.UtcNow;
                    TimeZoneInfo indiaTimeZonea = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    DateTime indiaTimea = TimeZoneInfo.ConvertTimeFromUtc(utcNowa, indiaTimeZonea);
                    string formattedDateea = indiaTimea.ToString(CultureInfo.CreateSpecificCulture("en-IN"));
                    DateTime addingdateea = DateTime.Parse(formattedDateea, CultureInfo.CreateSpecificCulture("en-IN"));


                    // Date-less insert: the same profile is stored, but SevaDate, DayDate, Month,
                    // Year and FullDate are left unset.
                    Devotees_List datas = new Devotees_List
                    {
                        Name = devoteename,
                        Address = devoteeaddress,
                        PhoneNumber = devoteenumber,
                        Email = devoteeemail,
                        AadhaarNumber = devoteeaadhaar,
                        PanNumber = devoteepan,
                        AddedOn = DateTime.Now,
                        IsDevotees = true,
                        IsPuduvattudars = false,
                        IsSevaSadhanaSubscribers = false,
                        Nakshatra = devoteenakshatra,
                        Gothra = devoteegothra,
                        Rashi = devoteerashi,
                        Paksha = devoteepaksha,
                        Tithi = devoteetithi,
                        Masa = devoteemasa,
                        Day = devoteecalendarday
                    };
                    db.Devotees_List.Add(datas);
                    db.SaveChanges();

                    return Ok("1");
                }

                else
                {
                    // "2" means the email is already registered; nothing is saved.
                    return Ok("2");
                }
            }
            catch (Exception ex)
            {
               
                // Every failure, from parsing to the database, becomes "0" in a 200 response; the
                // exception itself is not reported to the caller.
                return Ok("0");
            }
        }

        /// <summary>
        /// Updates one devotee by EditDevoteeID and answers "1" after the save or "0" on any
        /// exception. A missing ID field converts to 0, and a non-numeric one throws. When no row
        /// matches, the first property assignment throws on the null result, so that also ends as
        /// "0".
        /// </summary>
        [HttpPost]
        public async Task<IHttpActionResult> EditDevotees()
        {
            HttpRequest httpRequest = HttpContext.Current.Request;

            try
            {
                string editdevoteeid = httpRequest["EditDevoteeID"];
                string editdevoteename = httpRequest["EditDevoteeName"];
                string editdevoteeemail = httpRequest["EditDevoteeEmail"];
                string editdevoteenumber = httpRequest["EditDevoteeNumber"];
                string editdevoteeaddress = httpRequest["EditDevoteeAddress"];
                string editdevoteeaadhaar = httpRequest["EditDevoteeAaadhaar"];
                string editdevoteepan = httpRequest["EditDevoteePan"];
                string editdevoteerashi = httpRequest["EditDevoteeRashi"];
                string editdevoteenakshatra = httpRequest["EditDevoteeNakshatra"];
                string editdevoteegothra = httpRequest["EditDevoteeGothra"];
                string editdevoteerpaksha = httpRequest["EditDevoteePaksha"];
                string editdevoteetithi = httpRequest["EditDevoteeTithi"];
                string editdevoteemasa = httpRequest["EditDevoteeMasa"];
                string editdevoteecalendar = httpRequest["EditDevoteeCalendar"];
                string editdevoteecalendarday = httpRequest["EditDevoteeCalendarday"];

                // Same empty-string test as in AddDevotees: a filled date rewrites DayDate, Month,
                // Year and FullDate, while a missing field is null, passes, and fails in Split.
                if (editdevoteecalendar != "")
                {
                    string[] dateParts = editdevoteecalendar.Split('-');
                    string year = dateParts[0];
                    string month = dateParts[1];
                    string day = dateParts[2];

                    string devoteesevadate = "" + editdevoteemasa + " Masa " + editdevoteerpaksha + " Paksha " + editdevoteetithi + " Tithi ";

                    int idd = Convert.ToInt32(editdevoteeid);

                    // The UTC clock is moved to India Standard Time, then printed and reparsed
                    // with the en-IN culture. UpdatedOn therefore holds Indian wall-clock time in
                    // whole seconds. A host without that time-zone id throws here, and the answer
                    // is "0".
                    DateTime utcNow = DateTime.UtcNow;
                    TimeZoneInfo indiaTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    DateTime indiaTime = TimeZoneInfo.ConvertTimeFromUtc(utcNow, indiaTimeZone);
                    string formattedDatee = indiaTime.ToString(CultureInfo.CreateSpecificCulture("en-IN"));
                    DateTime addingdatee = DateTime.Parse(formattedDatee, CultureInfo.CreateSpecificCulture("en-IN"));

                    // Loaded through the shared context, so the row is tracked and the assignments
                    // below are what SaveChangesAsync writes.
                    Devotees_List devoteedata = db.Devotees_List.Where(c => c.DevoteesID == idd).FirstOrDefault();

                    
                        devoteedata.Name = editdevoteename;
                        devoteedata.Email = editdevoteeemail;
                        devoteedata.PhoneNumber = editdevoteenumber;
                        devoteedata.Address = editdevoteeaddress;
                        devoteedata.AadhaarNumber = editdevoteeaadhaar;
                        devoteedata.PanNumber = editdevoteepan;
                        devoteedata.Rashi = editdevoteerashi;
                        devoteedata.Nakshatra = editdevoteenakshatra;
                        devoteedata.Gothra = editdevoteegothra;
                        devoteedata.Paksha = editdevoteerpaksha;
                        devoteedata.Tithi = editdevoteetithi;
                        devoteedata.Masa = editdevoteemasa;
                        devoteedata.Day = editdevoteecalendarday;
                        devoteedata.DayDate = day;
                        devoteedata.Month = month;
                        devoteedata.Year = year;
                        devoteedata.FullDate = day + "-" + month + "-" + year;
                        devoteedata.UpdatedOn = addingdatee;
                        // Marking the entry Modified flags every column as changed, so the update
                        // writes all of them, including columns not assigned here.
                        await Task.Run(() => db.Entry(devoteedata).State = System.Data.Entity.EntityState.Modified); 
                        await db.SaveChangesAsync();

                        // Returning here makes the block below run only when the calendar field is
                        // exactly empty.
                        return Ok("1");
                }

                // Date-less update: profile fields are replaced and FullDate takes the empty
                // calendar string. DayDate, Month and Year keep their stored values.
                DateTime utcNowa = DateTime.UtcNow;
                TimeZoneInfo indiaTimeZonea = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                DateTime indiaTimea = TimeZoneInfo.ConvertTimeFromUtc(utcNowa, indiaTimeZonea);
                string formattedDateea = indiaTimea.ToString(CultureInfo.CreateSpecificCulture("en-IN"));
                DateTime addingdateea = DateTime.Parse(formattedDateea, CultureInfo.CreateSpecificCulture("en-IN"));

                string devoteesevadatee = "" + editdevoteemasa + " Masa " + editdevoteerpaksha + " Paksha " + editdevoteetithi + " Tithi ";

                int iddd = Convert.ToInt32(editdevoteeid);

                Devotees_List devoteedataa = db.Devotees_List.Where(c => c.DevoteesID == iddd).FirstOrDefault();
                devoteedataa.Name = editdevoteename;
                devoteedataa.Email = editdevoteeemail;
                devoteedataa.PhoneNumber = editdevoteenumber;
                devoteedataa.Address = editdevoteeaddress;
                devoteedataa.AadhaarNumber = editdevoteeaadhaar;
                devoteedataa.PanNumber = editdevoteepan;
                devoteedataa.Rashi = editdevoteerashi;
                devoteedataa.Nakshatra = editdevoteenakshatra;
                devoteedataa.Gothra = editdevoteegothra;
                devoteedataa.Rashi = editdevoteerashi;
                devoteedataa.Nakshatra = editdevoteenakshatra;
                devoteedataa.Gothra = editdevoteegothra;
                devoteedataa.Paksha = editdevoteerpaksha;
                devoteedataa.Tithi = editdevoteetithi;
                devoteedataa.Masa = editdevoteemasa;
                devoteedataa.Day = editdevoteecalendarday;
                devoteedataa.FullDate = editdevoteecalendar;                
                devoteedataa.UpdatedOn = addingdateea;
                await Task.Run(() => db.Entry(devoteedataa).State = System.Data.Entity.EntityState.Modified);
                await db.SaveChangesAsync();

                return Ok("1");
            }
            catch (Exception ex)
            {
                return Ok("0");
            }
        }

        [HttpGet]
        public async Task<IHttpActionResult> GetDeleteDevotee([FromUri] int id)
        {
            try
            {
                // Deletes by id from the query string through a GET, whatever the row's membership
                // flags. No matching row passes null to Remove, which throws, so the answer is "0"
                // as for any other exception.
                Devotees_List data = db.Devotees_List.Where(c => c.DevoteesID == id).FirstOrDefault();
                db.Devotees_List.Remove(data);
                db.SaveChanges();
                return Ok("1");
            }
            catch (Exception ex)
            {
                return Ok("0");
            }

        }


        // The Function To Mail Folks
        [HttpPost]
        public async Task<IHttpActionResult> MailToDevotees()
        {

            // Form fields choose the audience. IndividualOption "true" mails one devotee by
            // IndividualRecipientID; otherwise AllUserOption "true" mails every row. With neither,
            // the documents are still recorded but no mail goes out. Each posted file runs the
            // whole sequence, so two files send two separate mails to each recipient.
            HttpRequest httpRequest = HttpContext.Current.Request;

            string alluseroption = httpRequest["AllUserOption"];
            string individualoption = httpRequest["IndividualOption"];
            string mailsubject = httpRequest["Subject"];
            // Unvalidated reads Message past ASP.NET request validation, so HTML markup in the
            // text is accepted and later placed into the mail body as it is.
            string mailmessage = HttpContext.Current.Request.Unvalidated["Message"];
            string recepientID = httpRequest["IndividualRecipientID"];
            byte[] byteone = null;


            #region ### Document Informations ###.  
            string doclink = "";
            string sPath = "";
            sPath = System.Web.Hosting.HostingEnvironment.MapPath("~/locker/");
            System.Web.HttpFileCollection hfc = System.Web.HttpContext.Current.Request.Files;
            // Each mail carries its document: without one nothing is sent.
            if (hfc.Count == 0)
            {
                // Rejected with 400 before any database, blob or mail work starts.
                return BadRequest("No document attached");
            }

            for (int iCnt = 0; iCnt <= hfc.Count - 1; iCnt++)
            {
                System.Web.HttpPostedFile hpf = hfc[iCnt];
                doclink = BlobDocuments.GetDocumentorfileUri(hpf);
                byte[] fileData;
                // Reads the whole upload into memory for the Base64 copy stored below; exactly
                // ContentLength bytes are requested.
                using (var binaryReader = new BinaryReader(hpf.InputStream))
                {
                    fileData = binaryReader.ReadBytes(hpf.ContentLength);
                }

                try
                {
                    #region ***Drop Previous Document Usage***.
                    // Only the newest row still marked "Yes" is demoted before the new document is
                    // saved as "Yes", which keeps a single current document while that rule holds.
                    // This save is separate from the insert below.
                    var previousdocdata = db.DevoteesMailDocuments.Where(c=> c.UploadType== "Yes").OrderByDescending(c=> c.Id).FirstOrDefault();                    
                    if (previousdocdata != null)
                    {
                        previousdocdata.UploadType = "No";
                        db.Entry(previousdocdata).State = System.Data.Entity.EntityState.Modified;
                        db.SaveChanges();
                    }
                    #endregion


                    // PdfByte keeps the whole upload as Base64 text, four characters per three
                    // bytes: a 300-byte file stores 400 characters. DocumentSize is left null.
                    DevoteesMailDocument picDes = new DevoteesMailDocument
                    {
                        DocumentType = hpf.ContentType,
                        DocumentSize = null,
                        DocumentName = hpf.FileName,
                        DocumentUrl = doclink,
                        UploadedOn = DateTime.Now,
                        UploadType = "Yes",
                        PdfByte = Convert.ToBase64String(fileData),
                    };
                    db.DevoteesMailDocuments.Add(picDes);
                    db.SaveChanges();

                    {
                        Uri uriOne = new Uri(doclink);
                        string baseUrlone = uriOne.Scheme + "://" + uriOne.Host + uriOne.AbsolutePath + @"/";
                        // As in UploadExcelData, the blob name is the URI's last segment and is
                        // looked up in the fixed "pictures" container.
                        string blobNameone = uriOne.Segments[uriOne.Segments.Length - 1];
                        string connectionString = System.Configuration.ConfigurationManager.AppSettings["StorageConnectionString"];

                        // The individual choice wins: when both options are "true", only the one
                        // recipient is mailed. The comparison is exact and case-sensitive, so
                        // "True" does not match.
                        if (individualoption == "true")
                        {

                            #region ***Individual Emailing***.

                            int userid = Convert.ToInt32(recepientID);
                            // An unknown recipient id leaves this null; reading its Email below
                            // then throws and the request fails.
                            var devoteedata = db.Devotees_List.Where(c => c.DevoteesID == userid).FirstOrDefault();
                            

                            // The highest Id in the document table is stored on the log row as
                            // MailDocumentID; an empty table leaves it 0.
                            var documentdata = await Task.Run(() => db.DevoteesMailDocuments.OrderByDescending(c => c.Id).FirstOrDefault());
                            int? documentscount = 0;
                            if (documentdata == null)
                            {
                                documentscount = 0;
                            }
                            else
                            {
                                documentscount = documentdata.Id;
                            }

                            {
                                CloudStorageAccount storageAccount = CloudStorageAccount.Parse(connectionString);
                                BlobServiceClient blobServiceClient = new BlobServiceClient(connectionString);
                                BlobContainerClient containerClient = blobServiceClient.GetBlobContainerClient("pictures");
                                BlobClient blobClientone = containerClient.GetBlobClient(blobNameone);

                                var existdatasetresult = await blobClientone.ExistsAsync();
                                // Mail is sent only when the blob exists and the devotee has a
                                // non-empty email; this path does not check for '@'. One
                                // DevoteesMail row then records the send.
                                if (existdatasetresult == true)
                                {
                                    using (var ms = new MemoryStream())
                                    {
                                        await blobClientone.DownloadToAsync(ms);
                                        byteone = ms.ToArray();


                                        string emaailID = devoteedata.Email;
                                        if (emaailID != null && emaailID != "")
                                        {
                                            // The send runs synchronously before the log row is
                                            // added, so a failed send throws and leaves no log row
                                            // for that attempt.
                                            SendMailToDevotees(mailsubject, mailmessage, devoteedata.Email, byteone, hpf.FileName);
                                            DevoteesMail add = new DevoteesMail
                                            {
                                                ToVolunteer = devoteedata.Email,
                                                FromUserID = null,
                                                MailSubject = mailsubject,
                                                MailMessage = mailmessage,
                                                SentOn = DateTime.Now,
                                                MailDocumentID = documentscount
                                            };
                                            db.DevoteesMails.Add(add);
                                            db.SaveChanges();
                                        }
                                    }
                                }
                            }
                            #endregion
                        }

                        else if (alluseroption == "true")
                        {

                            #region ***All User Emailing Form***.

                            // Reads every devotee row, not only those flagged IsDevotees, and
                            // mails them one at a time in list order.
                            var devoteesdata = db.Devotees_List.ToList();
                            if (devoteesdata != null)
                            {
                                int i = 0;
                                while (i < devoteesdata.Count)
                                {
                                    string devoteeemail = devoteesdata[i].Email;
                                    {
                                        try
                                        {
                                            // The blob is fetched again on every pass, blocking on
                                            // each call. If it does not exist, byteone keeps an
                                            // earlier pass's bytes, or null on the first pass. A
                                            // null makes the send throw.
                                            CloudStorageAccount storageAccount = CloudStorageAccount.Parse(connectionString);
                                            BlobServiceClient blobServiceClient = new BlobServiceClient(connectionString);
                                            BlobContainerClient containerClient = blobServiceClient.GetBlobContainerClient("pictures");
                                            BlobClient blobClientone = containerClient.GetBlobClient(blobNameone);

                                            var existdatasetresult = blobClientone.ExistsAsync().Result;
                                            if (existdatasetresult == true)
                                            {
                                                using (var ms = new MemoryStream())
                                                {
                                                    blobClientone.DownloadTo(ms);
                                                    byteone = ms.ToArray();
                                                }
                                            }

                                            // Rows whose email is empty or lacks '@' are skipped
                                            // with no log entry.
                                            if (devoteeemail != null && devoteeemail != "")
                                            {
                                                if (devoteeemail.Contains('@'))
                                                {
                                                    SendMailToDevotees(mailsubject, mailmessage, devoteeemail, byteone, hpf.FileName);

                                                    // Same lookup as in the individual path: the highest
                                                    // document Id, or 0 for an empty table.
                                                    var documentdata = await Task.Run(() => db.DevoteesMailDocuments.OrderByDescending(c => c.Id).FirstOrDefault());
                                                    int? documentscount = 0;
                                                    if (documentdata == null)
                                                    {
                                                        documentscount = 0;
                                                    }
                                                    else
                                                    {
                                                        documentscount = documentdata.Id;
                                                    }

                                                    DevoteesMail add = new DevoteesMail
                                                    {
                                                        ToVolunteer = devoteeemail,
                                                        FromUserID = null,
                                                        MailSubject = mailsubject,
                                                        MailMessage = mailmessage,
                                                        SentOn = DateTime.Now,
                                                        MailDocumentID = documentscount
                                                    };
                                                    db.DevoteesMails.Add(add);
                                                    // Saving per recipient means a later failure leaves
                                                    // the earlier log rows, and the mails already sent,
                                                    // in place.
                                                    db.SaveChanges();
                                                }
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            // Rethrowing stops the whole loop at the first failed
                                            // recipient; no later devotee is mailed.
                                            throw ex;
                                        }
                                    }
                                    i = i + 1;
                                }
                            }

                            #endregion
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure in the per-file work ends the request; files after the failing
                    // one are not processed.
                    throw e;
                }

                db.SaveChanges();
            }
            #endregion

            // Ok carries no body; success is signalled only by the 200 status.
            return Ok();
        }


        /// <summary>
        /// Sends one HTML mail with a single attachment, synchronously, and lets any failure reach
        /// the caller. The attachment is labelled application/pdf under the given file name,
        /// whatever bytes it holds. The sender address doubles as the SMTP user name, and the
        /// password comes from the SmtpPassword app setting.
        /// </summary>
        public static void SendMailToDevotees(string subject, string messagebody, string toemailID, byte[] pdfbyte, string filename)
        {
            try
            {
                string mailfrom = "manager@temple.example";
                string mailto = toemailID;

                MailMessage mm = new MailMessage(mailfrom, mailto);

                // pdfbyte must not be null, since the MemoryStream constructor throws on null; the
                // attachment reads from this stream when the mail is sent.
                MemoryStream ms = new MemoryStream(pdfbyte);
                ms.Position = 0;
                ContentType ct = new ContentType(MediaTypeNames.Application.Pdf);
                Attachment att = new Attachment(ms, ct);
                att.ContentDisposition.FileName = filename;
                mm.Attachments.Add(att);

                SmtpClient smtp = new SmtpClient("relay-hosting.secureserver.net");
                smtp.Host = "relay-hosting.secureserver.net";

                mm.Subject = subject;

                // messagebody is placed into the paragraph without encoding, so any markup it
                // holds renders in the mail under the logo.
                string body = @"<!DOCTYPE html>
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
                </html> 
                     ";

                mm.Body = body;
                mm.IsBodyHtml = true;
                smtp.Port = 25;
                smtp.EnableSsl = false;
                // Default credentials are switched off so that the explicit account set next is
                // the one used to authenticate.
                smtp.UseDefaultCredentials = false;
                smtp.Credentials = new NetworkCredential(
                     mailfrom,
                     System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]
                );

                // Send blocks until the server accepts or refuses the message; any error is
                // rethrown to the calling endpoint.
                smtp.Send(mm);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


    }
}

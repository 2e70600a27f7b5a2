/*
 * Imports donation records into the database, either by reading rows from uploaded Excel workbooks
 * or by saving a single entry built from request fields, and also lists all entries and deletes
 * one by id. Every action reads its input directly from the current HTTP request and works through
 * one shared database context field, saving changes as it goes. The upload action saves each file
 * to a server folder, parses it, and then removes it, reporting only a short status string.
 */
using BELVONIA.Dal.DataModel;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Hosting;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class DonationEntryController : ApiController
    {
        /// <summary>
        /// One context per controller instance; every action here adds, queries or removes through
        /// it, so entities tracked by one call stay tracked for the rest of that instance's life.
        /// </summary>
        DortarioEntities db = new DortarioEntities();
        public String str;
        [HttpPost]
        public IHttpActionResult UploadExcelData()
        {

            // Overwritten by each file handled, so the response reflects only the last file whose
            // processing set a status.
            string returnstatement = "";
            string path = "";
            string filePath = "";
            int flag = 0;

            var file = HttpContext.Current.Request.Files;
            path = System.Web.Hosting.HostingEnvironment.MapPath("~/Excel/");

            // Each uploaded file is handled independently; a break on a save or lookup failure
            // stops the remaining files, but the finally block still runs for the current one.
            for (int Count = 0; Count < file.Count; Count++)
            {
                try
                {
                    var FileData = file[Count];

                    // GetFileName strips any directory part from the client-supplied name, so the
                    // file always lands directly in the Excel folder.
                    filePath = System.IO.Path.Combine(path, System.IO.Path.GetFileName(FileData.FileName.Trim()));

                    if (FileData.ContentLength > 0)
                    {
                        // Empty files and names already present in the folder are skipped without
                        // changing the status string.
                        if (!System.IO.File.Exists(filePath))
                        {
                            try
                            {
                                FileData.SaveAs(filePath);
                                Console.WriteLine($"File saved at: {filePath}");
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine($"Error saving file: {ex.Message}");
                                returnstatement = "Error while Uploading";
                                break;
                            }



                            flag = flag + 1;
                            // The extension check ignores case, so "Data.XLSX" is parsed; any
                            // other type is still saved first and then deleted by the finally
                            // block.
                            if (System.IO.Path.GetExtension(FileData.FileName).ToLower() == ".xlsx")
                            {

                                try
                                {
                                    
                                    var excelFile = new System.IO.FileInfo(filePath);
                                    if (!excelFile.Exists)
                                    {
                                        Console.WriteLine($"File does not exist: {filePath}");
                                        returnstatement = "File Not Found";
                                        break;
                                    }
                                    using (ExcelPackage package = new ExcelPackage(excelFile))
                                    {
                                        // Only a worksheet with this exact name is read; a missing
                                        // sheet throws and the file is reported as "Error while
                                        // Uploading".
                                        string worksheetname = "Sheet1";
                                        var worksheet = package.Workbook.Worksheets[worksheetname];

                                        if (worksheet == null)
                                        {
                                            throw new Exception($"Worksheet with name '{worksheetname}' does not exist.");
                                        }
                                        


                                        Console.WriteLine("Processing worksheet: " + worksheet.Name);
                                        int rowcount = worksheet.Dimension.Rows;

                                        // Row 1 is treated as a header; data is read from row 2
                                        // through the last used row.
                                        for (int row = 2; row <= rowcount; row++)
                                        {
                                            // Columns 1 to 8 map in fixed order to the entry's
                                            // fields, and each value is the cell's displayed text,
                                            // so amounts and dates are stored as strings as
                                            // formatted in the sheet.
                                            DonationEntry donations = new DonationEntry()
                                            {
                                                DonorName = worksheet.Cells[row, 1].Text,
                                                DonationAmount = worksheet.Cells[row, 2].Text,
                                                DonorAddress = worksheet.Cells[row, 3].Text,
                                                DonationDate = worksheet.Cells[row, 4].Text,
                                                DonationIdentity = worksheet.Cells[row, 5].Text,
                                                IdentityNumber = worksheet.Cells[row, 6].Text,
                                                DonationType = worksheet.Cells[row, 7].Text,
                                                ModeOfReceipt = worksheet.Cells[row, 8].Text,


                                                CreatedOn = DateTime.Now

                                            };
                                            // Saving per row commits rows one at a time: if rows 2
                                            // to 5 exist and row 4 fails, rows 2 and 3 remain in
                                            // the database while the file is reported as an error.
                                            db.DonationEntries.Add(donations);
                                            db.SaveChanges();

                                        }

                                        returnstatement = "Uploaded";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine($"Error processing Excel file: {ex.Message}");
                                    returnstatement = "Error while Uploading";
                                }
                            }
                            else
                            {
                                returnstatement = "Uploading not supported";
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: " + ex.Message);
                }
                finally
                {
                    // Runs after every file, successful or not, removing whatever sits at the
                    // computed path so uploaded workbooks are not kept on disk.
                    if (System.IO.File.Exists(filePath))
                    {
                        try
                        {
                            System.IO.File.Delete(filePath);
                            Console.WriteLine($"File deleted: {filePath}");
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"Error deleting file: {ex.Message}");
                        }
                    }
                }
            }

            // Responds 200 OK even when the status is an error text or empty, so callers must
            // inspect the string.
            return Ok(returnstatement);
        }

        [HttpPost]
        public async Task<IHttpActionResult> PostSaveDonationEntry()
        {
            string returnstatement = "";
            var httpRequest = HttpContext.Current.Request;

            // Values come from the request's query string, form or other collections by key; an
            // absent key yields null, which is stored as is.
            string donorname = httpRequest["DonorName"];
            string donationtype = httpRequest["DonationType"];
            string donationamount = httpRequest["DonationAmount"];
            string modeofreceipt = httpRequest["ModeofReceipt"];
            string identity = httpRequest["IIdentity"];
            string identitynumber = httpRequest["IdentityNumber"];
            string donoraddress = httpRequest["DonorAddress"];

            try
            {
                // DonationDate is not set in this path, unlike the Excel import, which fills it
                // from column 4.
                DonationEntry DonorEntry = new DonationEntry()
                {
                    Id = 0,
                    DonorName = donorname,
                    DonationType = donationtype,
                    DonationAmount = donationamount,
                    ModeOfReceipt = modeofreceipt,
                    DonationIdentity = identity,
                    IdentityNumber = identitynumber,
                    DonorAddress = donoraddress,
                    CreatedOn = DateTime.Now

                };
                db.DonationEntries.Add(DonorEntry);
                db.SaveChanges();
                returnstatement = "success";
            }
            catch (Exception ex)
            {
                throw ex;
            }
            

            return Ok(returnstatement);
        }

        /// <summary>
        /// Returns every stored entry at once with no filtering or paging.
        /// </summary>
        public IHttpActionResult GetDonationDetails()
        {
            List<DonationEntry> donations = db.DonationEntries.ToList();
            return Ok(donations);
        }

        [HttpPost]
        public IHttpActionResult PostDeleteEntry()
        {
            string returnstatement = "";
            var httpRequest = HttpContext.Current.Request;
            string updateid = httpRequest["DonationDetailsID"];
            
          
            // A missing id yields 0 from Convert.ToInt32, which normally matches no row and
            // returns "failure"; non-numeric text throws before the try block.
            int? updateID = Convert.ToInt32(updateid);
            try
            {
                BELVONIA.Dal.DataModel.DonationEntry donor = (from c in db.DonationEntries where c.Id== updateID select c).FirstOrDefault();
                // A missing record is reported as "failure" in a 200 response rather than as an
                // HTTP error.
                if (donor == null)
                {
                    return Ok("failure");
                }
                db.DonationEntries.Remove(donor);
                db.SaveChanges();

                db.SaveChanges();
                returnstatement = "success";
                return Ok(returnstatement);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

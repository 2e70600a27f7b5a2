/*
 * Serves the monthly donor list records held in the MonthlyDonorsLists table through a
 * DortarioEntities context owned by the controller. Reads return every row, and deletes remove the
 * row outright, reporting "success" or "failure" as the body of a 200 response. Upload and update
 * take multipart form posts: each posted file becomes a stored link through
 * BlobDocuments.GetDocumentorfileUri. Upload adds one row per file under the posted month name,
 * while update renames an existing row and replaces its link only when a file came with the
 * request.
 */
using BELVONIA.Api.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using BELVONIA.Api.ProcessComponents.DocumentRead;
using BELVONIA.Dal.DataModel;
using System.IO;
using System.Web.Hosting;
using System.Threading.Tasks;

namespace BELVONIA.Api.WebControllers
{
    public class DonorsListController : ApiController
    {

        /// <summary>
        /// Web API creates a controller for each request, so this context and the entities it
        /// tracks live only for one request.
        /// </summary>
        DortarioEntities db = new DortarioEntities();


        /// <summary>
        /// Returns all rows, unfiltered and in no set order.
        /// </summary>
        public IHttpActionResult GetMonthlyDonorsLists()
        {
            var res = db.MonthlyDonorsLists.ToList();
            return Ok(res);
        }


        /// <summary>
        /// A missing id still answers 200 with "failure", so callers must check the body rather
        /// than the status code.
        /// </summary>
        [HttpGet]
        public IHttpActionResult GetDeleteDonorListData([FromUri(Name = "id")] int id)
        {
            MonthlyDonorsList det = db.MonthlyDonorsLists.Where(c => c.ID == id).FirstOrDefault();
            if (det == null)
            {
                return Ok("failure");
            }
            db.MonthlyDonorsLists.Remove(det);
            db.SaveChanges();

            return Ok("success");
        }

        /// <summary>
        /// Every file in the request gets its own row, and all of those rows carry the same
        /// "DonorsMonth" value; with no files nothing is added and the result is still 200.
        /// </summary>
        [HttpPost]
        public async Task<IHttpActionResult> UploadDonosList()
        {
            HttpRequest hr = HttpContext.Current.Request;
            string donorsmonth = hr["DonorsMonth"];

            string doclink = "";
            string sPath = "";
            sPath = System.Web.Hosting.HostingEnvironment.MapPath("~/locker/");
            System.Web.HttpFileCollection hfc = System.Web.HttpContext.Current.Request.Files;
            for (int iCnt = 0; iCnt <= hfc.Count - 1; iCnt++)
            {
                System.Web.HttpPostedFile hpf = hfc[iCnt];
                doclink = BlobDocuments.GetDocumentorfileUri(hpf);

                byte[] fileData = null;
                // Disposing the reader also closes the posted file's input stream.
                using (var binaryReader = new BinaryReader(hpf.InputStream))
                {
                    fileData = binaryReader.ReadBytes(hpf.ContentLength);
                }

                try
                {
                    // CreatedOn uses the server's local clock.
                    MonthlyDonorsList donor = new MonthlyDonorsList
                    {
                        MonthName = donorsmonth,
                        BlobLink = doclink,
                        CreatedOn = DateTime.Now,
                    };

                    db.MonthlyDonorsLists.Add(donor);


                }
                catch (Exception e)
                {

                    throw e;
                }

                // Saving inside the loop commits each file on its own, so if the third of three
                // fails, the first two are already stored.
                db.SaveChanges();
            }

            return Ok();
        }

        [HttpPost]
        public async Task<IHttpActionResult> UpdateDonosList()
        {
            HttpRequest hr = HttpContext.Current.Request;
            string donorsmonth = hr["EditMonthName"];
            string donorsmonthID = hr["EditMonthID"];
            // A missing "EditMonthID" converts to 0 and a non-numeric value throws before any file
            // is handled.
            int monthid = Convert.ToInt32(donorsmonthID);
            string doclink = "";
            string sPath = "";
            sPath = System.Web.Hosting.HostingEnvironment.MapPath("~/locker/");
            System.Web.HttpFileCollection hfc = System.Web.HttpContext.Current.Request.Files;

            // Each pass overwrites doclink, so with three files only the third file's link is
            // kept.
            for (int iCnt = 0; iCnt <= hfc.Count - 1; iCnt++)
            {
                System.Web.HttpPostedFile hpf = hfc[iCnt];
                doclink = BlobDocuments.GetDocumentorfileUri(hpf);

            }

            try
            {
                MonthlyDonorsList donor = await Task.Run(() => db.MonthlyDonorsLists.Where(c => c.ID == monthid).FirstOrDefault());
               
                // When no row has this id, nothing is saved and the result is still 200.
                if (donor != null)
                {
                    donor.MonthName = donorsmonth;
                    // When no file was posted, doclink stays "" and the row keeps its current
                    // link.
                    donor.BlobLink = doclink == "" ? donor.BlobLink : doclink;
                    await Task.Run(() => db.Entry(donor).State = System.Data.Entity.EntityState.Modified);
                    await db.SaveChangesAsync();
                }

            }
            catch (Exception e)
            {

                throw e;
            }



            return Ok();
        }
    }

}

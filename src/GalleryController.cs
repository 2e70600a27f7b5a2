/*
 * Manages gallery image records in C_Images, each holding a link, a title and a category stored
 * both as an id and as a name. The listing returns the same rows three times: in database order,
 * by descending Id and by ascending Id. Upload reads a title and category from form fields and
 * adds one row per posted file, saving each row as it goes. Recategorising looks the name up in
 * ImageUploadCategories and copies both id and name onto the image. Images can also be removed
 * outright or filtered by category id.
 */
using BELVONIA.Api.ViewModels;
using BELVONIA.Api.ProcessComponents.DocumentRead;
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.Web.Hosting;

namespace BELVONIA.Api.WebControllers
{
    public class GalleryController : ApiController
    {
        DortarioEntities db = new DortarioEntities();
        /// <summary>
        /// Request body for UpdateGalleryUploadCategory. The action reads only ImageID and
        /// CategoryID, and the name comes from the category table.
        /// </summary>
        public class UpdateGalleryCategory
        {
            public int ImageID { get; set; }
            public int CategoryID { get; set; }
            public string CategoryName { get; set; }

        }

        /// <summary>
        /// Response shape for GetAllImages: three lists that hold the same rows in different
        /// orders.
        /// </summary>
        public class ALLImagesList
        {
            public List<BELVONIA.Dal.DataModel.C_Images> Normallist { get; set; }
            public List<BELVONIA.Dal.DataModel.C_Images> Descendinglist { get; set; }
            public List<BELVONIA.Dal.DataModel.C_Images> Ascendinglist { get; set; }
        }

        [HttpGet]
        public async Task<IHttpActionResult> GetAllImages()
        {

            List<BELVONIA.Dal.DataModel.C_Images> normallist = new List<BELVONIA.Dal.DataModel.C_Images>();
            List<BELVONIA.Dal.DataModel.C_Images> AscendingOrderList = new List<BELVONIA.Dal.DataModel.C_Images>();
            List<BELVONIA.Dal.DataModel.C_Images> DescendingOrderList = new List<BELVONIA.Dal.DataModel.C_Images>();
            List<ALLImagesList> AlltogetherList = new List<ALLImagesList>();

            // Each of these is a separate database query. Normallist has no ORDER BY, so its order
            // is whatever the database returns.
            List<BELVONIA.Dal.DataModel.C_Images> normaldata = db.C_Images.ToList();
            List<BELVONIA.Dal.DataModel.C_Images> descendingdata = db.C_Images.OrderByDescending(c => c.Id).ToList();
            List<BELVONIA.Dal.DataModel.C_Images> ascendingdata = db.C_Images.OrderBy(c => c.Id).ToList();
            ALLImagesList response = new ALLImagesList
            {
                Normallist = normaldata,
                Ascendinglist = ascendingdata,
                Descendinglist = descendingdata,
            };

            return Ok(response);
        }

        [HttpPost]
        public IHttpActionResult UploadImagesAngular()
        {
            string msg = "";
            int iCnt = 0;
            System.Web.HttpPostedFile hpf;
            string doclink = "";
            UploadVM result = new UploadVM();
            HttpFileCollection hfc = HttpContext.Current.Request.Files;

            HttpRequest httpRequest = HttpContext.Current.Request;
            string imagetitle = httpRequest["ImageTitle"];
            string imageCategory = httpRequest["ImageCategory"];
            string imageCategoryID = httpRequest["ImageCategoryID"];
            // A missing "ImageCategoryID" converts to 0, and a non-numeric value throws before any
            // file is handled.
            int ID = Convert.ToInt32(imageCategoryID);

            for (iCnt = 0; iCnt <= hfc.Count - 1; iCnt++)
            {
                hpf = hfc[iCnt];
                doclink = BlobDocuments.GetDocumentorfileUri(hpf);
                string[] parts = hpf.FileName.Split('.');
                // Every file in one request shares the same title and category; Id is set to 0 so
                // the store assigns the key.
                C_Images image = new C_Images
                {
                    Id = 0,
                    title = imagetitle,
                    Bloblink = doclink,
                    UploadedOn = DateTime.Now,
                    ImageCategory = imageCategory,
                    ImageCategoryID = ID,
                };

                db.C_Images.Add(image);

                // Each file is committed on its own, and "throw;" rethrows with the original
                // stack, leaving earlier files saved. With no files, msg stays "" and the response
                // is still 200.
                try
                {
                    db.SaveChanges();
                    msg = "success";
                }
                catch (Exception e)
                {
                    string msg1 = e.Message;
                    throw;
                }

            }

            return Ok(msg);
        }
        /// <summary>
        /// This action has no verb attribute and its name has no verb prefix, so Web API routes it
        /// by POST.
        /// </summary>
        public IHttpActionResult UpdateGalleryUploadCategory(BELVONIA.Api.WebControllers.GalleryController.UpdateGalleryCategory activity)
        {
            // The category row is looked up by its ImageCategoryID; only its ImageCategoryName is
            // copied to the image.
            ImageUploadCategory categories = db.ImageUploadCategories.Where(c => c.ImageCategoryID == activity.CategoryID).FirstOrDefault();

            C_Images image = db.C_Images.Where(c => c.Id == activity.ImageID).FirstOrDefault();

            if (image != null)
            {
                image.ImageCategoryID = activity.CategoryID;
                image.ImageCategory = categories.ImageCategoryName;
                db.Entry(image).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return Ok("success");
            }
            else
            {
                return Ok("failure");
            }
        }


        /// <summary>
        /// This will delete image from Database.
        /// </summary>
        public IHttpActionResult GetDeleteImage([FromUri(Name = "id")] int id)
        {
            // Find looks up by primary key and can return an already tracked entity without a
            // query. The row is removed outright, not flagged.
            C_Images Image = db.C_Images.Find(id);
            if (Image == null)
            {
                return Ok("failure");
            }
            db.C_Images.Remove(Image);
            db.SaveChanges();

            return Ok("success");
        }

        /// <summary>
        /// This will give Category wise Images. 
        /// </summary>
        public IHttpActionResult GetCategoryImage([FromUri(Name = "id")] int id)
        {
            // A category with no images yields an empty list in the OK body.
            List<C_Images> det = db.C_Images.Where(c => c.ImageCategoryID == id).ToList();
            if (det != null)
            {

                return Ok(det);
            }

            else
            {
                return Ok("Failure");
            }

        }


    }
}

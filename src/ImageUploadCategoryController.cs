/*
 * Edits image categories and moves single images between categories through one data context,
 * reporting outcomes as "success" or "failure" strings inside 200 responses.
 */
using BELVONIA.Api.WebControllers;
using BELVONIA.Dal.DataModel;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class ImageUploadCategoryController : ApiController
    {
        private DortarioEntities db = new DortarioEntities();

        public IQueryable<ImageUploadCategory> GetImageUploadCategory()
        {
            return db.ImageUploadCategories;
        }

        /// <summary>
        /// Finds the category by ImageCategoryID and changes only its name; an unknown ID gives
        /// "failure".
        /// </summary>
        public IHttpActionResult UpdateImageUploadCategory(ImageUploadCategory aa)
        {
            var x = db.ImageUploadCategories.Where(c => c.ImageCategoryID == aa.ImageCategoryID).FirstOrDefault();
            if (x == null)
            {
                return Ok("failure");
            }

            x.ImageCategoryName = aa.ImageCategoryName;
            db.Entry(x).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();

            return Ok("success");

        }



        /// <summary>
        /// Reassigns the image whose Id equals ImageID, setting both its category ID and its stored
        /// category name from the request as sent; only a missing image returns "failure".
        /// </summary>
        [HttpPost]

        public IHttpActionResult UpdateGalleryUploadCategory(GalleryController.UpdateGalleryCategory activity)
        {
            var x = db.ImageUploadCategories.Where(c => c.ImageCategoryID == activity.CategoryID).FirstOrDefault();

            var aa = db.C_Images.Where(c => c.Id == activity.ImageID).FirstOrDefault();
                if (aa != null) {
                 
            

            aa.ImageCategoryID = activity.CategoryID;

                aa.ImageCategory = activity.CategoryName;

                db.Entry(aa).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();

            return Ok("success");
        }
            else
            {
                return Ok("failure");
            }

        }

        /// <summary>
        /// Copies the ID and name from the request into a new row; a failed save throws rather than
        /// returning a status string.
        /// </summary>
        public IHttpActionResult PostImageUploadCategory(ImageUploadCategory aa)
        {
            ImageUploadCategory tblimageuploadcategory = new ImageUploadCategory()
            {
                ImageCategoryID = aa.ImageCategoryID,
                ImageCategoryName = aa.ImageCategoryName,

            };
            db.ImageUploadCategories.Add(tblimageuploadcategory);
            db.SaveChanges();
            return Ok("success");
        }

        /// <summary>
        /// Removes by primary key and reports "success" once SaveChanges returns; an ID with no row
        /// makes Remove throw, so no status string is returned.
        /// </summary>
        public IHttpActionResult GetDeleteImageUploadCategoryData([FromUri(Name = "id")] int id)
        {
            ImageUploadCategory tblimageuploadcategory = db.ImageUploadCategories.Find(id);
            db.ImageUploadCategories.Remove(tblimageuploadcategory);
            db.SaveChanges();

            return Ok("success");
        }
    }
}

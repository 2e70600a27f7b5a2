/*
 * Manages DonationCatrgories rows by listing them, looking up a single name by id, renaming,
 * inserting and deleting. Each action uses the controller's own DortarioEntities context, and
 * SaveChanges commits every write at once.
 */
using BELVONIA.Dal.DataModel;
using System.Linq;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class CategoryController : ApiController
    {
        private DortarioEntities db = new DortarioEntities();

        public IQueryable<DonationCatrgory> GetCategoriesAngular()
        {
            return db.DonationCatrgories;
        }

        /// <summary>
        /// The int id carries no attribute, and Web API binds simple types from the URI by default.
        /// </summary>
        public IHttpActionResult GetCategoryNameAngular(int id)
        {
            // Select fetches only the name column, and FirstOrDefault returns null when no
            // category matches.
            var categoryName = db.DonationCatrgories.Where(c => c.Id == id).Select(c => c.DonationCategoryName).FirstOrDefault();
            return Ok(categoryName);
        }

        public IHttpActionResult UpdateCategoryAngular(DonationCatrgory ctegory)
        {
            DonationCatrgory categoryAll = db.DonationCatrgories.Where(c => c.Id == ctegory.Id).FirstOrDefault();
            categoryAll.DonationCategoryName = ctegory.DonationCategoryName;
            // Setting Modified on the already tracked row marks all of its properties for the
            // UPDATE.
            db.Entry(categoryAll).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult PostCategoryAngular(DonationCatrgory category)
        {
            DonationCatrgory all = new DonationCatrgory();
            all.Id = category.Id;
            all.DonationCategoryName = category.DonationCategoryName;
            db.DonationCatrgories.Add(all);
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult GetDeleteCategoryData([FromUri(Name = "id")] int id)
        {
            // Find checks the entities the context already tracks before it queries by primary
            // key.
            var category = db.DonationCatrgories.Find(id);

            db.DonationCatrgories.Remove(category);
            db.SaveChanges();
            return Ok("success");
        }
    }
}

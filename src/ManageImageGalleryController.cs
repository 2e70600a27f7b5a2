/*
 * Returns every row of the C_Images table as a query that runs when the response is serialized,
 * with no filtering.
 */
using BELVONIA.Dal.DataModel;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class ManageImageGalleryController : ApiController
    {
        private DortarioEntities db = new DortarioEntities();

        [HttpGet]
        public IQueryable<C_Images> GetAllImages()
        {
            return db.C_Images;
        }
    }
}

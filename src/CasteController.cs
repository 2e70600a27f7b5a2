/*
 * Lists, updates, inserts and deletes CasteMaster rows through the controller's own
 * DortarioEntities context. It also holds a delete action for C_Activity rows.
 */
using BELVONIA.Dal.DataModel;
using System.Linq;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class CasteController : ApiController
    {
        private DortarioEntities db = new DortarioEntities();

        public IQueryable<CasteMaster> GetCastes()
        {
            return db.CasteMasters;
        }

        public IHttpActionResult UpdateCaste(CasteMaster caste)
        {
            CasteMaster c = db.CasteMasters.Where(c1 => c1.ID == caste.ID).FirstOrDefault();
            c.CasteName = caste.CasteName;
            // Marking the tracked entity Modified makes the UPDATE write every mapped column, not
            // only CasteName.
            db.Entry(c).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult PostCaste(CasteMaster caste)
        {
            CasteMaster all = new CasteMaster();
            // The fresh entity receives only ID and CasteName from the posted object.
            all.ID = caste.ID;
            all.CasteName = caste.CasteName;
            db.CasteMasters.Add(all);
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult GetDeleteCasteData([FromUri(Name = "id")] int id)
        {
            var caste = db.CasteMasters.Find(id);
            db.CasteMasters.Remove(caste);
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult GetDeleteActivityData([FromUri(Name = "id")] int id)
        {
            // Works on the C_Activity table, not on castes, and is reached with HTTP GET because
            // of its Get prefix.
            var activity = db.C_Activity.Find(id);
            db.C_Activity.Remove(activity);
            db.SaveChanges();
            return Ok("success");
        }
    }
}

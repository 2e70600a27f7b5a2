/*
 * Lists, adds and deletes C_Subactivity rows, each linked to an activity through ActivityId.
 */
using BELVONIA.Dal.DataModel;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class SubActivityController : ApiController
    {
        DortarioEntities db = new DortarioEntities();

        public IQueryable<C_Subactivity> GetSubActivities()
        {
            return db.C_Subactivity;
        }

        public IHttpActionResult PostSubActivity(C_Subactivity subactivity)
        {
            // Copies only Id, ActivityId, SubActivityName, Description and CreatedBy from the
            // request; success returns an empty 200 response.
            var obj = new C_Subactivity()
            {
                Id = subactivity.Id,
                ActivityId = subactivity.ActivityId,
                SubActivityName = subactivity.SubActivityName,
                Description = subactivity.Description,
                CreatedBy = subactivity.CreatedBy,
            };
            db.C_Subactivity.Add(obj);
            db.SaveChanges();
            return Ok();
        }



        public IHttpActionResult GetDeleteSubActivityData([FromUri(Name = "id")] int id)
        {
            // Find looks up the primary key; a missing row gives "failure" and a removed one
            // "success", both with status 200.
            var obj = db.C_Subactivity.Find(id);
            if (obj == null)
            {
                return Ok("failure");
            }

            db.C_Subactivity.Remove(obj);
            db.SaveChanges();
            return Ok("success");
        }

    }
}

/*
 * Exposes the C_Activity table over Web API as a listing query, a delete reached by GET, an insert
 * and an update. All of them share one DortarioEntities context created with the controller, and
 * each write is committed at once by SaveChanges.
 */
using BELVONIA.Dal.DataModel;
using System.Linq;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class ActivityController : ApiController
    {
        private DortarioEntities db = new DortarioEntities();

        /// <summary>
        /// Returns the unexecuted query, which runs against the database only when the response is
        /// serialized.
        /// </summary>
        public IQueryable<C_Activity> GetActivities()
        {
            return db.C_Activity;
        }

        public IHttpActionResult GetDeleteActivityData([FromUri(Name = "id")] int id)
        {
            var activity = db.C_Activity.Find(id);
            if (activity == null)
            {
                // A missing id still yields HTTP 200, with the string "failure" as the body
                // instead of "success".
                return Ok("failure");
            }
            db.C_Activity.Remove(activity);
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult PostActivity(C_Activity activity)
        {
            C_Activity c = new C_Activity();
            c.Id = activity.Id;
            c.ActivityName = activity.ActivityName;
            c.Description = activity.Description;
            c.CreatedBy = activity.CreatedBy;

            db.C_Activity.Add(c);
            db.SaveChanges();
            return Ok("success");
        }

        /// <summary>
        /// With no verb attribute and no Get or Post prefix, Web API's default maps this action to
        /// POST.
        /// </summary>
        public IHttpActionResult UpdateActivity(C_Activity activity)
        {
            C_Activity activityData = db.C_Activity.Where(c => c.Id == activity.Id).FirstOrDefault();
            activityData.ActivityName = activity.ActivityName;
            activityData.Description = activity.Description;
            db.Entry(activityData).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }
    }
}

/*
 * Stores visitor feedback and manages two flags on each entry, IsActive and IsDeleted. New entries
 * are always created inactive and not deleted. Deletion is soft: it only sets a flag, and the row
 * stays in the table. The listing returns every row, each with display text that describes both
 * flags and the action that would toggle them. The four toggle actions are GET endpoints that find
 * the row by id, set one flag, save, and answer "success" or "failure".
 */
using BELVONIA.Api.ViewModels;
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class FeedbackController : ApiController
    {
        DortarioEntities db = new DortarioEntities();

        /// <summary>
        /// Only the listed fields are copied from the posted body. ID is forced to 0 so the store
        /// assigns the key, and the flags and date sent by the client are ignored. If SaveChanges
        /// throws, the exception propagates, so the "0" set first is never returned.
        /// </summary>
        [HttpPost]
        public IHttpActionResult PostsaveFeedback(Feedback feedback)
        {

            string msg = "0";
            Feedback data = new Feedback
           {

               ID = 0,
               Name = feedback.Name,
               Email = feedback.Email,
               PhoneNumber = feedback.PhoneNumber,
               Remarks = feedback.Remarks,
               Address = feedback.Address,   
               StartRating = feedback.StartRating,
               DateofFeedback = DateTime.Now,
               IsActive = false,
               IsDeleted = false,
               
           };
            db.Feedbacks.Add(data);

            db.SaveChanges();
            msg = "1";
            return Ok(msg);
        }


        /// <summary>
        /// Deleted and inactive rows are included here; the labels let the client show their state.
        /// </summary>
        [HttpGet]
        public async Task<IHttpActionResult> GetFeedbacks()
        {
            List<FeedbackVM> det1 = new List<FeedbackVM>();

            List<Feedback> data = db.Feedbacks.ToList();
            string active = "";
            string delete = "";
            string activestatus = "";
            string deletestatus = "";

            // Both label pairs are reassigned in every branch, so no text carries over from the
            // previous row.
            for (int i = 0; i < data.Count; i++)
            {

                // Any value other than true falls to the else branch. For example, an inactive row
                // gets "NO" as its status and "Make Active" as its action.
                if (data[i].IsActive == true)
                {
                    activestatus = "YES";
                    active = "Make Inactive";
                }
                else
                {
                    activestatus = "NO";
                    active = "Make Active";
                }

                // The same mapping applies here: a deleted row gets "YES" and "Undo Delete".
                if (data[i].IsDeleted == true)
                {
                    deletestatus = "YES";
                    delete = "Undo Delete";
                }
                else
                {
                    deletestatus = "NO";
                    delete = " Delete";
                }


                FeedbackVM det = new FeedbackVM
                {
                    ID = data[i].ID,
                    Name = data[i].Name,
                    Email = data[i].Email,
                    PhoneNumber = data[i].PhoneNumber,
                    Address = data[i].Address,
                    Remarks = data[i].Remarks,
                    StartRating = data[i].StartRating,
                    DateofFeedback = data[i].DateofFeedback,
                    IsActive = data[i].IsActive,
                    IsDeleted = data[i].IsDeleted,
                    isActiveStatus = activestatus,
                    isDeletedStatus = deletestatus,
                    Active = active,
                    Delete = delete,
                };

                if (det != null)
                {
                    det1.Add(det);
                }

            }

            return Ok(det1);
        }

        /// <summary>
        /// Soft delete: the row keeps its data and still appears in GetFeedbacks. Calling this
        /// twice returns "success" both times.
        /// </summary>
        [HttpGet]
        public IHttpActionResult DeleteFeedback([FromUri(Name = "id")] int id)
        {
            Feedback det = db.Feedbacks.Where(c => c.ID == id).FirstOrDefault();
            if (det != null)
            {
                det.IsDeleted = true;
                db.Entry(det).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return Ok("success");
            }
            else
            {
                return Ok("failure");
            }
        }
        /// <summary>
        /// Reverses DeleteFeedback by clearing the flag, and answers "failure" for an unknown id.
        /// </summary>
        [HttpGet]
        public IHttpActionResult UnDeleteFeedback([FromUri(Name = "id")] int id)
        {
            Feedback det = db.Feedbacks.Where(c => c.ID == id).FirstOrDefault();
            if (det != null)
            {
                det.IsDeleted = false;
                db.Entry(det).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return Ok("success");
            }
            else
            {
                return Ok("failure");
            }
        }

        /// <summary>
        /// Sets IsActive. GetFeedbacks then reports the row as "YES" with the label "Make
        /// Inactive".
        /// </summary>
        [HttpGet]
        public IHttpActionResult ActivateFeedback([FromUri(Name = "id")] int id)
        {
            Feedback det = db.Feedbacks.Where(c => c.ID == id).FirstOrDefault();

            if (det != null)
            {
                det.IsActive = true;
                db.Entry(det).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return Ok("success");
            }
            else
            {
                return Ok("failure");
            }
        }

        /// <summary>
        /// Clears IsActive, the counterpart of ActivateFeedback.
        /// </summary>
        [HttpGet]
        public IHttpActionResult DeActivateFeedback([FromUri(Name = "id")] int id)
        {
            Feedback det = db.Feedbacks.Where(c => c.ID == id).FirstOrDefault();

            if (det != null)
            {
                det.IsActive = false;
                db.Entry(det).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return Ok("success");
            }
            else
            {
                return Ok("failure");
            }
        }
    }
}

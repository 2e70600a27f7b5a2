/*
 * Exposes C_State rows for listing, adding, renaming and deleting, with the update and delete
 * actions reporting "success" or "failure" as 200 responses.
 */
using BELVONIA.Dal.DataModel;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class StateController : ApiController
    {
        DortarioEntities db = new DortarioEntities();

        // GET: api/State
        public IQueryable<C_State> GetStateAngular()
        {
            // Returns the whole set unfiltered; GetStates below returns the same set.
            return db.C_State;
        }

        public IHttpActionResult UpdateStateAngular(C_State state)
        {

            // Only StateName is taken from the request; with no row for the StateID nothing is
            // saved and "failure" is returned.
            var query = db.C_State.Where(c => c.StateID == state.StateID).FirstOrDefault();
            if (query == null)
            {
                return Ok("failure");
            }
            query.StateName = state.StateName;
            db.Entry(query).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }

        //POST: api/State
        public IHttpActionResult PostStateAngular(C_State state)
        {
            // Copies just StateID, StateName and CrBy, so other fields sent by the client are not
            // stored.
            var obj = new C_State()
            {
                StateID = state.StateID,
                StateName = state.StateName,
                CrBy = state.CrBy,
            };
            db.C_State.Add(obj);
            db.SaveChanges();

            return Ok("success");
        }

        public IQueryable<C_State> GetStates()
        {
            return db.C_State;
        }

        public IHttpActionResult GetDeleteStateData([FromUri(Name = "id")] int id)
        {
            // Find looks the row up by its primary key and yields null when absent, which returns
            // "failure" before any removal.
            var obj = db.C_State.Find(id);
            if (obj == null)
            {
                return Ok("failure");
            }
            db.C_State.Remove(obj);
            db.SaveChanges();
            return Ok("success");
        }
 
    }
}

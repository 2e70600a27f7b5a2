/*
 * Provides list, add, update and delete actions for designations through one database context
 * shared within the controller. The list action returns a query that runs during serialization.
 * Each write ends with SaveChanges and replies "success".
 */
using BELVONIA.Dal.DataModel;
using System.Linq;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class DesignationController : ApiController
    {
        DortarioEntities db = new DortarioEntities();

        public IQueryable<DesignationMaster> GetDesignationAngular()
        {
            // Returns the full set unfiltered; the query runs when the response is serialized.
            return db.DesignationMasters;
        }

        public IHttpActionResult UpdateDesignationAngular(DesignationMaster designation)
        {
            DesignationMaster designationDataToBeUpdate = db.DesignationMasters.Where(c => c.ID == designation.ID).FirstOrDefault();
            designationDataToBeUpdate.ID = designation.ID;
            designationDataToBeUpdate.DesignationName = designation.DesignationName;
            // Setting the state to Modified makes SaveChanges write every column; ID keeps the
            // value it was found by.
            db.Entry(designationDataToBeUpdate).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();

            return Ok("success");
        }

        public IHttpActionResult PostDesignationAngular(DesignationMaster designation)
        {
            // Only ID and DesignationName are taken from the request, and the ID comes from the
            // caller.
            DesignationMaster designationObj = new DesignationMaster
            {
                ID = designation.ID,
                DesignationName = designation.DesignationName,

            };
            db.DesignationMasters.Add(designationObj);
            db.SaveChanges();

            return Ok("success");
        }


        public IHttpActionResult GetDeleteDesignationData([FromUri(Name = "id")] int id)
        {
            // Find looks up by primary key and returns a tracked entity when the context already
            // holds one.
            var delete = db.DesignationMasters.Find(id);
            db.DesignationMasters.Remove(delete);


            db.SaveChanges();
            return Ok("success");
        }
    }
}

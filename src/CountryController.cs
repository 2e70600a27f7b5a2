/*
 * Provides list, add, update and delete actions for countries through one database context. The
 * list actions return queries that run when the response is serialized. Each write ends with
 * SaveChanges and replies "success".
 */
using BELVONIA.Dal.DataModel;
using System.Linq;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class CountryController : ApiController
    {

        DortarioEntities db = new DortarioEntities();

        /// <summary>
        /// Both list actions return the whole C_Country set unfiltered, so the query runs only when
        /// Web API enumerates it for the response.
        /// </summary>
        public IQueryable<C_Country> GetCountryAngular()
        {
            return db.C_Country;
        }

        public IQueryable<C_Country> GetCountries()
        {
            return db.C_Country;
        }

        public IHttpActionResult UpdateCountryAngular(C_Country country)
        {
            C_Country countryDataToBeUpdated = db.C_Country.Where(c => c.CntID == country.CntID).FirstOrDefault();
            countryDataToBeUpdated.CntID = country.CntID;
            countryDataToBeUpdated.CntName = country.CntName;
            // Marking the row Modified writes all of its columns; CntID is reassigned the same
            // value it was looked up by.
            db.Entry(countryDataToBeUpdated).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();

            return Ok("success");
        }


        public IHttpActionResult PostCountryAngular(C_Country country)
        {
            // CntID, CntName and CrBy are the only fields copied from the request; any others keep
            // their defaults.
            C_Country countryObj = new C_Country
            {
                CntID = country.CntID,
                CntName = country.CntName,
                CrBy = country.CrBy,
            };
            db.C_Country.Add(countryObj);
            db.SaveChanges();

            return Ok("success");
        }


        public IHttpActionResult GetDeleteCountryData([FromUri(Name = "id")] int id)
        {
            // Find looks up by primary key, checking entities the context already tracks before
            // querying.
            var delete = db.C_Country.Find(id);
            db.C_Country.Remove(delete);


            db.SaveChanges();
            return Ok("success");
        }
    }
}

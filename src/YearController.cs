/*
 * Web API controller for YearMaster rows with list, name lookup, update, create and delete actions
 * on one Entity Framework context. Update and create stamp LastUpdated with the current time
 * converted from UTC to the "India Standard Time" zone. That time is then formatted and parsed
 * back with the en-IN culture. Missing rows produce "failure" in a 200 response rather than an
 * error status.
 */
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class YearController : ApiController
    {

        private DortarioEntities db = new DortarioEntities();

        /// <summary>
        /// Returns the query unexecuted; it runs when Web API serializes the response.
        /// </summary>
        public IQueryable<YearMaster> GetYearAngular()
        {

            return db.YearMasters;
        }

        public IHttpActionResult GetYearNameAngular(int id)
        {
            // An unknown id yields null, which is returned as the response body.
            var yearName = db.YearMasters.Where(c => c.Id == id).Select(c => c.Year).FirstOrDefault();

            return Ok(yearName);
        }
      
        public IHttpActionResult UpdateYearAngular(YearMaster ctegory)
        {

            YearMaster yeard = db.YearMasters.Where(c => c.Id == ctegory.Id).FirstOrDefault();
            if (yeard == null)
            {
                return Ok("failure");
            }
            // FindSystemTimeZoneById throws if the host has no zone with this id. The en-IN round
            // trip formats with whole seconds only, so 10:15:30.456 IST is stored as 10:15:30.
            DateTime utcDate = DateTime.UtcNow;
            TimeZoneInfo istZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime istDate = TimeZoneInfo.ConvertTimeFromUtc(utcDate, istZone);
          

            string fromDateString = istDate.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
            DateTime convfromdate = DateTime.Parse(fromDateString, System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
       
            yeard.Year = ctegory.Year;
            yeard.LastUpdated = convfromdate;
            db.Entry(yeard).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }


        public IHttpActionResult PostYearAngular(YearMaster category)
        {

            DateTime utcDate = DateTime.UtcNow;
            TimeZoneInfo istZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime istDate = TimeZoneInfo.ConvertTimeFromUtc(utcDate, istZone);
       

            string fromDateString = istDate.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
            DateTime convfromdate = DateTime.Parse(fromDateString, System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
          
            // The Id is taken from the posted object as given.
            YearMaster p = new YearMaster()
            {
                Id = category.Id,
                Year=category.Year,
                LastUpdated = convfromdate
            };
            db.YearMasters.Add(p);
            db.SaveChanges();

            return Ok("success");

        }
        /// <summary>
        /// Despite the Get prefix, this action deletes the row with the given key.
        /// </summary>
        public IHttpActionResult GetYearCategoryData([FromUri(Name = "id")] int id)
        {

            YearMaster year = db.YearMasters.Find(id);
            if (year == null)
            {
                return Ok("failure");
            }
            db.YearMasters.Remove(year);
            db.SaveChanges();
            return Ok("success");
        }
    }
}

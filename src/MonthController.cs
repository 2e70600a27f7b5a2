/*
 * Manages the Months lookup table through list, name lookup, update, insert and delete actions on
 * one context. Rows are found by their key ID, while MonthID is a separate column that update and
 * insert copy from the request. Update and delete answer "failure" when no row has the given ID.
 */
using BELVONIA.Api.ViewModels;
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.UI;

namespace BELVONIA.Api.WebControllers
{
    public class MonthController : ApiController
    {
        private DortarioEntities db = new DortarioEntities();

        #region MONTHS

        public IQueryable<Month> GetMonthAngular()
        {
            return db.Months;
        }
        //get-month-name-by-id
        public IHttpActionResult GetMonthNameAngular(int id)
        {
            // Projects only the name column, so just that value is read; with no matching ID the
            // response body is null.
            var monthName = db.Months.Where(c => c.ID == id).Select(c => c.MonthName).FirstOrDefault();
            return Ok(monthName);
        }

        //--------------update-member-data--------------| 
        public IHttpActionResult UpdateMonthAngular(Month ctegory)
        {
            // A missing row ends with "failure" before any change; otherwise MonthName and MonthID
            // are copied and ID stays the lookup key.
            var month = db.Months.Where(c => c.ID == ctegory.ID).FirstOrDefault();
            if (month == null)
            {
                return Ok("failure");
            }
            DateTime utcTime = DateTime.UtcNow;
            TimeZoneInfo targetZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(utcTime, targetZone);

            string indianTimeString = indianTime.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
            DateTime indTime = System.DateTime.Parse(indianTimeString, System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
            month.MonthName = ctegory.MonthName;
            month.MonthID = ctegory.MonthID;
            db.Entry(month).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }

        //--------------save-member-data--------------|
        public IHttpActionResult PostMonthAngular(Month category)
        {
            DateTime utcTime = DateTime.UtcNow;
            TimeZoneInfo targetZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(utcTime, targetZone);

            string indianTimeString = indianTime.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
            DateTime indTime = System.DateTime.Parse(indianTimeString, System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));


            // ID, MonthName and MonthID all come from the client; nothing else is set on the new
            // Month.
            Month month = new Month();
            month.ID = category.ID;
            month.MonthName = category.MonthName;
            month.MonthID = category.MonthID;
            db.Months.Add(month);
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult GetMonthDataDelete([FromUri(Name = "id")] int id)
        {
            // Find uses the primary key from the "id" query parameter; a missing row returns
            // "failure" instead of reaching Remove.
            Month month = db.Months.Find(id);
            if (month == null)
            {
                return Ok("failure");
            }
            db.Months.Remove(month);
            db.SaveChanges();
            return Ok("success");
        }
        #endregion
    }
}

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
            var caste = db.Months.Where(c => c.ID == id).Select(c => c.MonthName).FirstOrDefault();
            return Ok(caste);
        }

        //--------------update-member-data--------------| 
        public IHttpActionResult UpdateMonthAngular(Month ctegory)
        {
            var caste = db.Months.Where(c => c.ID == ctegory.ID).FirstOrDefault();
            if (caste == null)
            {
                return Ok("failure");
            }
            DateTime italyTime = DateTime.UtcNow;
            TimeZoneInfo targetZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(italyTime, targetZone);

            string indianTimeString = indianTime.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
            DateTime indTime = System.DateTime.Parse(indianTimeString, System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
            caste.MonthName = ctegory.MonthName;
            caste.MonthID = ctegory.MonthID;
            db.Entry(caste).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }

        //--------------save-member-data--------------|
        public IHttpActionResult PostMonthAngular(Month category)
        {
            DateTime italyTime = DateTime.UtcNow;
            TimeZoneInfo targetZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(italyTime, targetZone);

            string indianTimeString = indianTime.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
            DateTime indTime = System.DateTime.Parse(indianTimeString, System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));


            Month caste = new Month();
            caste.ID = category.ID;
            caste.MonthName = category.MonthName;
            caste.MonthID = category.MonthID;
            db.Months.Add(caste);
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult GetMonthDataDelete([FromUri(Name = "id")] int id)
        {
            Month adhaar = db.Months.Find(id);
            if (adhaar == null)
            {
                return Ok("failure");
            }
            db.Months.Remove(adhaar);
            db.SaveChanges();
            return Ok("success");
        }
        #endregion
    }
}

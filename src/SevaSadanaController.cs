/*
 * Manages seva sadana subscribers, stored as Devotees_List rows with IsSevaSadhanaSubscribers set.
 * Add and edit read their fields by name from the raw request through HttpContext.Current rather
 * than from a bound model. Both split on whether a calendar value was sent: if so, its
 * year-month-day parts fill DayDate, Month, Year and FullDate; if it is empty, those columns are
 * not set. Add, edit and delete report the outcome as the string "1" on success or "0" when any
 * exception occurs, with HTTP 200 either way.
 */
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web;
 
namespace BELVONIA.Api.WebControllers
{
    public class SevaSadanaController : ApiController
    {
        DortarioEntities db = new DortarioEntities();

        [HttpGet]
        public IHttpActionResult GetAllSevasadanaList()
        {
            // Lists only subscriber rows; rows saved with just the other flags are excluded.
            var data = db.Devotees_List.Where(c => c.IsSevaSadhanaSubscribers ==true).ToList();
            return Ok(data);
        }
        [HttpPost]
        public async Task<IHttpActionResult> AddSevaSadana()
        {
            try
            {
                // The request indexer looks a key up across query string, form, cookies and server
                // variables, and yields null for an absent key.
                var httpRequest = HttpContext.Current.Request;
                var devoteename = httpRequest["SevasadanaName"];
                var devoteeaddress = httpRequest["SevasadanaAddress"];
                var devoteeemail = httpRequest["SevasadanaEmail"];
                var devoteenumber = httpRequest["SevasadanaNumber"];
                var devoteeaadhaar = httpRequest["SevasadanaAaadhaar"];
                var devoteepan = httpRequest["SevasadanaPan"];
                var devoteenakshatra = httpRequest["SevasadanaNakshatra"];
                var devoteerashi = httpRequest["SevasadanaRashi"];
                var devoteegothra = httpRequest["SevasadanaGothra"];

                var devoteepaksha = httpRequest["SevasadanaPaksha"];
                var devoteetithi = httpRequest["SevasadanaTithi"];
                var devoteemasa = httpRequest["SevasadanaMasa"];
                var devoteecalendar = httpRequest["SevasadanaCalendar"];
               var devoteecalendarday = httpRequest["Calendarday"];


               
                // Only an empty string takes the else branch; a missing field gives null, which
                // passes this test and then makes Split throw, so the caller gets "0".
                if (devoteecalendar != "")
                {
                    // The calendar value is expected as year-month-day; with fewer than three
                    // dash-separated parts the index access throws and the catch returns "0", and
                    // any parts after the third are ignored.
                    string[] dateParts = devoteecalendar.Split('-');
                    string year = dateParts[0];
                    string month = dateParts[1];
                    string day = dateParts[2];
                    // Builds the lunar description: masa A, paksha B and tithi C give "A Masa B
                    // Paksha C Tithi " with a trailing space.
                    var devoteesevadate = devoteemasa + " Masa " + devoteepaksha + " Paksha " + devoteetithi + " Tithi ";

                    // Converts the server's UTC clock to India Standard Time by its Windows zone
                    // ID; if the host does not know that ID the lookup throws and the request
                    // returns "0".
                    DateTime serverTime = DateTime.UtcNow;
                    TimeZoneInfo indiaTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    DateTime indiaTime = TimeZoneInfo.ConvertTimeFromUtc(serverTime, indiaTimeZone);

                    string formattedDatee = indiaTime.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
                    DateTime addingdatee = DateTime.Parse(formattedDatee, System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
                    // The new row is flagged only as a seva sadana subscriber, AddedOn takes the
                    // server's local clock, and FullDate reorders the calendar parts so
                    // year-month-day input becomes day-month-year.
                    var data = new Devotees_List()
                    {
                        Name = devoteename,
                        Address = devoteeaddress,
                        PhoneNumber = devoteenumber,
                        Email = devoteeemail,
                        AadhaarNumber = devoteeaadhaar,
                        PanNumber = devoteepan,
                        AddedOn = DateTime.Now,
                        IsDevotees = false,
                        IsPuduvattudars = false,
                        IsSevaSadhanaSubscribers = true,
                        Nakshatra = devoteenakshatra,
                        Gothra = devoteegothra,
                        SevaDate = devoteesevadate,
                        Rashi = devoteerashi,
                        Paksha = devoteepaksha,
                        Tithi = devoteetithi,
                        Masa = devoteemasa,
                        Day = devoteecalendarday,
                        DayDate = day,
                        Month = month,
                        Year = year,
                        FullDate = day+"-"+month+"-"+year
                    };
                    db.Devotees_List.Add(data);
                    db.SaveChanges();
                    return Ok("1");
                }
                else
                {
                    DateTime serverTime = DateTime.UtcNow;
                    TimeZoneInfo indiaTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    DateTime indiaTime = TimeZoneInfo.ConvertTimeFromUtc(serverTime, indiaTimeZone);

                    string formattedDatee = indiaTime.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
                    DateTime addingdatee = DateTime.Parse(formattedDatee, System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
                    // Same row as the dated branch but without SevaDate, DayDate, Month, Year or
                    // FullDate, which keep their defaults.
                    var data = new Devotees_List()
                    {
                        Name = devoteename,
                        Address = devoteeaddress,
                        PhoneNumber = devoteenumber,
                        Email = devoteeemail,
                        AadhaarNumber = devoteeaadhaar,
                        PanNumber = devoteepan,
                        AddedOn = DateTime.Now,
                        IsDevotees = false,
                        IsPuduvattudars = false,
                        IsSevaSadhanaSubscribers = true,
                        Nakshatra = devoteenakshatra,
                        Gothra = devoteegothra,
                        Rashi = devoteerashi,
                        Paksha = devoteepaksha,
                        Tithi = devoteetithi,
                        Masa = devoteemasa,
                        Day=devoteecalendarday
                    };
                    db.Devotees_List.Add(data);
                    db.SaveChanges();
                    return Ok("1");
                }



            }
            catch (Exception ex)
            {
                // Every failure, from a missing field to a database error, is reported only as "0"
                // with status 200, and the exception details are not returned.
                return Ok("0");
            }

       }


        [HttpPost]
        public async Task<IHttpActionResult> EditSevaSadana()
        {
            try
            {
                var httpRequest = HttpContext.Current.Request;
                // Identifies the row to change; Convert.ToInt32 later turns a missing value into 0
                // and throws on non-numeric text, which ends in "0".
                var editdevoteeid = httpRequest["EditSevaSadanaID"];
                var editdevoteename = httpRequest["EditSevaSadanaName"];
                var editdevoteeemail = httpRequest["EditSevaSadanaEmail"];
                var editdevoteenumber = httpRequest["EditSevaSadanaNumber"];
                var editdevoteeaddress = httpRequest["EditSevaSadanaAddress"];
                var editdevoteeaadhaar = httpRequest["EditSevaSadanaAaadhaar"];
                var editdevoteepan = httpRequest["EditSevaSadanaPan"];
                var editdevoteerashi = httpRequest["EditSevaSadanaRashi"];
                var editdevoteenakshatra = httpRequest["EditSevaSadanaNakshatra"];
                var editdevoteegothra = httpRequest["EditSevaSadanaGothra"];
                var editdevoteerpaksha = httpRequest["EditSevaSadanaPaksha"];
                var editdevoteetithi = httpRequest["EditSevaSadanaTithi"];
                var editdevoteemasa = httpRequest["EditSevaSadanaMasa"];
                var editdevoteecalendar = httpRequest["EditSevaSadanaCalendar"];
                var editdevoteecalendarday = httpRequest["EditSevaSadanaCalendarday"];
                
                // As in AddSevaSadana, a non-empty calendar value also rewrites the date parts and
                // FullDate, while an empty one leaves the stored date parts as they were.
                if (editdevoteecalendar != "")
                {
                    string[] dateParts = editdevoteecalendar.Split('-');
                    string year = dateParts[0];
                    string month = dateParts[1];
                    string day = dateParts[2];
                    var devoteesevadate = editdevoteemasa + " Masa " + editdevoteerpaksha + " Paksha " + editdevoteetithi + " Tithi ";
                    var idd = Convert.ToInt32(editdevoteeid);

                    DateTime serverTime = DateTime.UtcNow;
                    TimeZoneInfo indiaTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    DateTime indiaTime = TimeZoneInfo.ConvertTimeFromUtc(serverTime, indiaTimeZone);

                    // UpdatedOn is India Standard Time held as a DateTime with no zone attached;
                    // the en-IN format-and-parse round trip drops fractional seconds, so
                    // 10:15:30.75 is stored as 10:15:30.
                    string formattedDatee = indiaTime.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
                    DateTime addingdatee = DateTime.Parse(formattedDatee, System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
                    // If no row has this DevoteesID the result is null, the next assignment
                    // throws, and the request returns "0".
                    var devoteedata = db.Devotees_List.Where(c => c.DevoteesID == idd).FirstOrDefault();
                    devoteedata.Name = editdevoteename;
                    devoteedata.Email = editdevoteeemail;
                    devoteedata.PhoneNumber = editdevoteenumber;
                    devoteedata.Address = editdevoteeaddress;
                    devoteedata.AadhaarNumber = editdevoteeaadhaar;
                    devoteedata.PanNumber = editdevoteepan;
                    devoteedata.Rashi = editdevoteerashi;
                    devoteedata.Nakshatra = editdevoteenakshatra;
                    devoteedata.Gothra = editdevoteegothra;
                    devoteedata.Paksha = editdevoteerpaksha;
                    devoteedata.Tithi = editdevoteetithi;
                    devoteedata.Masa = editdevoteemasa;
                    devoteedata.Day= editdevoteecalendarday;
                    devoteedata.DayDate= day;
                    devoteedata.Month = month;
                    devoteedata.Year= year;
                    devoteedata.FullDate = day + "-" + month + "-" + year;

                   

                    devoteedata.UpdatedOn = addingdatee;
                    // Marking the tracked entity Modified makes the save write every column, not
                    // only those whose values changed.
                    await Task.Run(() => db.Entry(devoteedata).State = EntityState.Modified);
                    await db.SaveChangesAsync();

                    // This branch saves and returns here; only the else branch reaches the save
                    // after the if.
                    return Ok("1");
                }
                else
                {

                    var idd = Convert.ToInt32(editdevoteeid);

                    DateTime serverTime = DateTime.UtcNow;
                    TimeZoneInfo indiaTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    DateTime indiaTime = TimeZoneInfo.ConvertTimeFromUtc(serverTime, indiaTimeZone);

                    string formattedDatee = indiaTime.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
                    DateTime addingdatee = DateTime.Parse(formattedDatee, System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
                    var devoteedata = db.Devotees_List.Where(c => c.DevoteesID == idd).FirstOrDefault();
                    devoteedata.Name = editdevoteename;
                    devoteedata.Email = editdevoteeemail;
                    devoteedata.PhoneNumber = editdevoteenumber;
                    devoteedata.Address = editdevoteeaddress;
                    devoteedata.AadhaarNumber = editdevoteeaadhaar;
                    devoteedata.PanNumber = editdevoteepan;
                    devoteedata.Rashi = editdevoteerashi;
                    devoteedata.Nakshatra = editdevoteenakshatra;
                    devoteedata.Gothra = editdevoteegothra;
                    devoteedata.Paksha = editdevoteerpaksha;
                    devoteedata.Tithi = editdevoteetithi;
                    devoteedata.Masa = editdevoteemasa;
                    devoteedata.Day = editdevoteecalendarday;
                    devoteedata.UpdatedOn = addingdatee;
                    await Task.Run(() => db.Entry(devoteedata).State = EntityState.Modified);
                }
                // Saves the edits made in the branch without a calendar value.
                await db.SaveChangesAsync();

                return Ok("1");
            }
            catch (Exception ex)
            {
                return Ok("0");
            }

        }

        /// <summary>
        /// A GET request performs the deletion, so the ID in the query string alone selects the row
        /// to remove.
        /// </summary>
        [HttpGet]
        public async Task<IHttpActionResult> GetDeleteSevaSadana([FromUri] int id)
        {
            try
            {
                // Removes any Devotees_List row with this ID, subscriber or not; with no match
                // Remove receives null and throws, giving "0".
                var data = db.Devotees_List.Where(c => c.DevoteesID == id).FirstOrDefault();
                db.Devotees_List.Remove(data);
                db.SaveChanges();
                return Ok("1");
            }
            catch (Exception ex)
            {
                return Ok("0");
            }

        }

    }
}

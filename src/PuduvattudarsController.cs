/*
 * Serves the Devotees_List rows whose IsPuduvattudars flag is true: it lists them, filters them by
 * month and/or year, and adds, edits and deletes them. The POST actions read their inputs from
 * named form fields of HttpContext.Current.Request rather than from bound parameters. Add and edit
 * split a yyyy-MM-dd calendar value into Year, Month and DayDate strings, and the month and year
 * filters later match those strings by plain equality. So the MonthID and YearID that callers send
 * must be written the same way, for example "03" rather than "3". Writes report their outcome as
 * the strings "1" or "0" inside a 200 response.
 */
using BELVONIA.Api.ViewModels;
using BELVONIA.Dal.DataModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class PuduvattudarsController : ApiController
    {
        /// <summary>
        /// Web API builds one controller per request, so this context, its tracked entities and its
        /// pending changes belong to a single request; every write below commits through it.
        /// </summary>
        DortarioEntities db = new DortarioEntities();

        #region GET API

        /// <summary>
        /// Returns every flagged row unfiltered and unsorted, with the entity objects serialized as
        /// they come from the context.
        /// </summary>
        [HttpGet]
        public IHttpActionResult GetAllPuduvattudarsList()
        {
            var puduvattudarsdata = db.Devotees_List.Where(c => c.IsPuduvattudars == true).ToList();
            return Ok(puduvattudarsdata);
        }
        #endregion

        #region POST API
        /// <summary>
        /// Lists one month's records sorted by day of month. It copies each entity into a
        /// PuduvattudarsList view model only so that the numeric IntDay can be carried along and
        /// used as the sort key.
        /// </summary>
        [HttpPost]
        public async Task<IHttpActionResult> MonthPuduvatudars()
        {
            try
            {
                var newlist = new List<PuduvattudarsList>();
                var sortedListdata = new List<PuduvattudarsList>();
                var httpRequest = HttpContext.Current.Request;
                string monthID = httpRequest["MonthID"];
                // Month is compared as a string, so a MonthID of "3" does not match a stored "03".
                var puduvattudarsdata = db.Devotees_List.Where(c => c.Month == monthID && c.IsPuduvattudars == true).ToList();
                if (puduvattudarsdata != null)
                {
                    int intday = 0;
                    for (int i = 0; i < puduvattudarsdata.Count; i++)
                    {
                      string daydata = puduvattudarsdata[i].DayDate;
                      // Convert.ToInt32 turns a null DayDate, as stored by an add without a
                      // calendar value, into 0, so such rows sort first; a non-numeric DayDate
                      // throws and ends in the catch.
                      intday = Convert.ToInt32(daydata);
                      var sorteddata = new PuduvattudarsList
                        {
                            DevoteesID = puduvattudarsdata[i].DevoteesID,
                            LifeMembershipNo = puduvattudarsdata[i].LifeMembershipNo,
                            Name = puduvattudarsdata[i].Name,
                            Address = puduvattudarsdata[i].Address,
                            PhoneNumber = puduvattudarsdata[i].PhoneNumber,
                            Email = puduvattudarsdata[i].Email,
                            AadhaarNumber = puduvattudarsdata[i].AadhaarNumber,
                            PanNumber = puduvattudarsdata[i].PanNumber,
                            AddedOn = puduvattudarsdata[i].AddedOn,
                            IsDevotees = puduvattudarsdata[i].IsDevotees,
                            IsPuduvattudars = puduvattudarsdata[i].IsPuduvattudars,
                            IsSevaSadhanaSubscribers = puduvattudarsdata[i].IsSevaSadhanaSubscribers,
                            Nakshatra = puduvattudarsdata[i].Nakshatra,
                            Gothra = puduvattudarsdata[i].Gothra,
                            SevaType = puduvattudarsdata[i].SevaType,
                            SevaDate = puduvattudarsdata[i].SevaDate,
                            Rashi = puduvattudarsdata[i].Rashi,
                            Month = puduvattudarsdata[i].Month,
                            Year = puduvattudarsdata[i].Year,
                            Tithi = puduvattudarsdata[i].Tithi,
                            Paksha = puduvattudarsdata[i].Paksha,
                            DayDate = puduvattudarsdata[i].DayDate,
                            Day = puduvattudarsdata[i].Day,
                            IntDay = intday,
                            Masa = puduvattudarsdata[i].Masa,
                            UpdatedOn = puduvattudarsdata[i].UpdatedOn,
                            FullDate = puduvattudarsdata[i].FullDate,
                        };
                        newlist.Add(sorteddata);
                    }
                    if (newlist != null)
                        sortedListdata = newlist.OrderBy(x => x.IntDay).ToList();
                    return Ok(sortedListdata);
                }
                return null;
            }
            catch (Exception ex)
            {
                // Any failure, such as a non-numeric DayDate, answers 200 with the string "1" in
                // place of a list. Callers must therefore check whether the body is an array.
                return Ok("1");
            }
        }

        /// <summary>
        /// Same filter as the month query, narrowed by YearID as well; rows come back as stored,
        /// without the IntDay sort.
        /// </summary>
        [HttpPost]
        public async Task<IHttpActionResult> MonthYearPuduvatudars()
        {
            try
            {
                var httpRequest = HttpContext.Current.Request;
                string monthID = httpRequest["MonthID"];
                string yearID = httpRequest["YearID"];
                // Both keys are matched by exact string equality. A missing form field gives null,
                // which matches no stored value.
                var puduvattudarsdata = db.Devotees_List.Where(c => c.Month == monthID && c.Year== yearID && c.IsPuduvattudars == true).ToList();
                if (puduvattudarsdata != null )
                {  
                    return Ok(puduvattudarsdata);
                }
                return null;
            }
            catch (Exception ex)
            {
                return Ok("1");
            }
        }

        /// <summary>
        /// Year-only filter; rows come back in database order, not sorted by month or day.
        /// </summary>
        [HttpPost]
        public async Task<IHttpActionResult> YearPuduvatudars()
        {
            try
            {
                var httpRequest = HttpContext.Current.Request;
                string yearID = httpRequest["YearID"];
                var puduvattudarsdata = db.Devotees_List.Where(c => c.Year == yearID && c.IsPuduvattudars == true).ToList();
                if (puduvattudarsdata != null)
                {
                    return Ok(puduvattudarsdata);
                }
                return null;
            }
            catch (Exception ex)
            {
                return Ok("1");
            }
        }

        /// <summary>
        /// Has no HTTP attribute, so Web API picks the verb from the Get prefix. The IQueryable is
        /// executed when the response is serialized, not here.
        /// </summary>
        public IQueryable<Month> GetMonth()
        {
            return db.Months;                                
        }
        /// <summary>
        /// Creates a flagged record from form fields. With a calendar value it also fills the date
        /// fields, SevaDate and FullDate; without one it stores only the lunar fields. Answers "1"
        /// on success and "0" on any exception.
        /// </summary>
        [HttpPost]
        public async Task<IHttpActionResult> AddPuduvattudars()
        {
            try
            {
                var httpRequest = HttpContext.Current.Request;
                string devoteename = httpRequest["PuduvattudarsName"];
                string devoteeaddress = httpRequest["PuduvattudarsAddress"];
                string devoteeemail = httpRequest["PuduvattudarsEmail"];
                string devoteenumber = httpRequest["PuduvattudarsNumber"];
                string devoteeaadhaar = httpRequest["PuduvattudarsAaadhaar"];
                string devoteepan = httpRequest["PuduvattudarsPan"];
                string devoteenakshatra = httpRequest["PuduvattudarsNakshatra"];
                string devoteegothra = httpRequest["PuduvattudarsGothra"];
                string devoteeseva = httpRequest["PuduvattudarsSeva"];
                string devoteerashi = httpRequest["PuduvattudarsRashi"];
                string devoteepaksha = httpRequest["PuduvattudarsPaksha"];
                string devoteetithi = httpRequest["PuduvattudarsTithi"];
                string devoteemasa = httpRequest["PuduvattudarsMasa"];
                string devoteecalendar = httpRequest["PuduvattudarsCalendar"];
                string devoteecalendarday = httpRequest["Calendarday"];
                // Only the empty string selects the dateless branch. A missing field yields null,
                // which passes this test, makes Split throw, and so ends in the catch with "0".
                if (devoteecalendar != "")
                {
                    // Expects year-month-day order. A value with fewer than three dash-separated
                    // parts throws IndexOutOfRangeException and is answered with "0".
                    string[] dateParts = devoteecalendar.Split('-');
                    string year = dateParts[0];
                    string month = dateParts[1];
                    string day = dateParts[2];
                    // Builds a readable label from the lunar fields. Masa "A", Paksha "B" and
                    // Tithi "C" give "A Masa B Paksha C Tithi ", trailing space included.
                    string devoteesevadate = devoteemasa + " Masa " + devoteepaksha + " Paksha " + devoteetithi + " Tithi ";
                    DateTime utcNow = DateTime.UtcNow;
                    // Converts the current UTC time to India Standard Time (UTC+05:30), so
                    // 10:00:30 UTC becomes 15:30:30. The en-IN format-and-parse round trip drops
                    // fractions of a second. If the host has no time zone with this id,
                    // FindSystemTimeZoneById throws and the request answers "0".
                    TimeZoneInfo indiaTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    DateTime indiaTime = TimeZoneInfo.ConvertTimeFromUtc(utcNow, indiaTimeZone);
                    string formattedDatee = indiaTime.ToString(CultureInfo.CreateSpecificCulture("en-IN"));
                    DateTime addingdatee = DateTime.Parse(formattedDatee, CultureInfo.CreateSpecificCulture("en-IN"));
                     var data = new Devotees_List
                    {
                        Name = devoteename,
                        Address = devoteeaddress,
                        PhoneNumber = devoteenumber,
                        Email = devoteeemail,
                        AadhaarNumber = devoteeaadhaar,
                        PanNumber = devoteepan,
                        AddedOn = addingdatee,
                        IsDevotees = false,
                        IsPuduvattudars = true,
                        IsSevaSadhanaSubscribers = false,
                        Nakshatra = devoteenakshatra,
                        Gothra = devoteegothra,
                        SevaType = devoteeseva,
                        SevaDate = devoteesevadate,
                        Rashi = devoteerashi,
                        Paksha = devoteepaksha,
                        Tithi = devoteetithi,
                        Masa = devoteemasa,
                        Day = devoteecalendarday,
                        DayDate = day,
                        Month = month,
                        Year = year,
                        FullDate = day+"-"+month+"-"+year,
                    };
                    db.Devotees_List.Add(data);
                    // This branch saves and returns here; only the dateless branch reaches the
                    // shared SaveChanges below.
                    db.SaveChanges();
                    return Ok("1");
                }
                else
                {
                    DateTime utcNow = DateTime.UtcNow;
                    TimeZoneInfo indiaTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    DateTime indiaTime = TimeZoneInfo.ConvertTimeFromUtc(utcNow, indiaTimeZone);
                    string formattedDatee = indiaTime.ToString(CultureInfo.CreateSpecificCulture("en-IN"));
                    DateTime addingdatee = DateTime.Parse(formattedDatee, CultureInfo.CreateSpecificCulture("en-IN"));
                    // DayDate, Month, Year, FullDate and SevaDate stay null. The record therefore
                    // never matches the month or year filters and sorts with IntDay 0 if it is
                    // ever listed.
                    var data = new Devotees_List
                    {
                        Name = devoteename,
                        Address = devoteeaddress,
                        PhoneNumber = devoteenumber,
                        Email = devoteeemail,
                        AadhaarNumber = devoteeaadhaar,
                        PanNumber = devoteepan,
                        AddedOn = addingdatee,
                        IsDevotees = false,
                        IsPuduvattudars = true,
                        IsSevaSadhanaSubscribers = false,
                        Nakshatra = devoteenakshatra,
                        Gothra = devoteegothra,
                        SevaType = devoteeseva,                        
                        Rashi = devoteerashi,
                        Paksha = devoteepaksha,
                        Tithi = devoteetithi,
                        Masa = devoteemasa,
                        Day = devoteecalendarday,
                    };
                    db.Devotees_List.Add(data);
                }
                // Commits the dateless insert added just above.
                db.SaveChanges();
                return Ok("1");
            }
            catch (Exception ex)
            {
                return Ok("0");
            }            
        }               
     
        /// <summary>
        /// Overwrites an existing record found by EditPuduvattudarID, then stamps UpdatedOn with
        /// India time. A non-numeric id or an unknown id throws and answers "0".
        /// </summary>
        [HttpPost]
        public async Task<IHttpActionResult> EditPuduvattudar()
        {
            try
            {
                var httpRequest = HttpContext.Current.Request;
                string editdevoteeid = httpRequest["EditPuduvattudarID"];
                string editdevoteename = httpRequest["EditPuduvattudarName"];
                string editdevoteeemail = httpRequest["EditPuduvattudarEmail"];
                string editdevoteenumber = httpRequest["EditPuduvattudarNumber"];
                string editdevoteeaddress = httpRequest["EditPuduvattudarAddress"];
                string editdevoteeaadhaar = httpRequest["EditPuduvattudarAaadhaar"];
                string editdevoteepan = httpRequest["EditPuduvattudarPan"];
                string editdevoteenakshatra = httpRequest["EditPuduvattudarNakshatra"];
                string editdevoteegothra = httpRequest["EditPuduvattudarGothra"];
                string editdevoteeseva = httpRequest["EditPuduvattudarSeva"];
                string editdevoteesevadate = httpRequest["EditPuduvattudarSaevadate"];
                string editdevoteerashi = httpRequest["EditPuduvattudarRashi"];
                string editdevoteerpaksha = httpRequest["EditPuduvattudarPaksha"];
                string editdevoteetithi = httpRequest["EditPuduvattudarTithi"];
                string editdevoteemasa = httpRequest["EditPuduvattudarMasa"];
                string editdevoteecalendar = httpRequest["EditPuduvattudarCalendar"];
                string editdevoteecalendarday = httpRequest["EditPuduvattudarCalendarday"];
                // As in the add, only an empty string takes the second branch, and a missing field
                // makes Split throw.
                if(editdevoteecalendar != "")
                {
                    string[] dateParts = editdevoteecalendar.Split('-');
                    string year = dateParts[0];
                    string month = dateParts[1];
                    string day = dateParts[2];
                    string devoteesevadate = editdevoteemasa + " Masa " + editdevoteerpaksha + " Paksha " + editdevoteetithi + " Tithi ";
                    int idd = Convert.ToInt32(editdevoteeid);
                    DateTime utcNow = DateTime.UtcNow;
                    TimeZoneInfo indiaTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    DateTime indiaTime = TimeZoneInfo.ConvertTimeFromUtc(utcNow, indiaTimeZone);
                    string formattedDatee = indiaTime.ToString(CultureInfo.CreateSpecificCulture("en-IN"));
                    DateTime addingdatee = DateTime.Parse(formattedDatee, CultureInfo.CreateSpecificCulture("en-IN"));
                    // FirstOrDefault gives null for an unknown id, and the first assignment below
                    // then throws NullReferenceException, so the response is "0".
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
                    devoteedata.SevaType = editdevoteeseva;
                    devoteedata.SevaDate = devoteesevadate;
                    devoteedata.Paksha = editdevoteerpaksha;
                    devoteedata.Tithi = editdevoteetithi;
                    devoteedata.Masa = editdevoteemasa;
                    devoteedata.Day = editdevoteecalendarday;
                    devoteedata.DayDate = day;
                    devoteedata.Month = month;
                    devoteedata.Year = year;
                    // Rebuilt from the new calendar value, so FullDate stays consistent with
                    // DayDate, Month and Year.
                    devoteedata.FullDate = day + "-" + month + "-" + year;
                    devoteedata.UpdatedOn = addingdatee;
                    await Task.Run(() => db.Entry(devoteedata).State = System.Data.Entity.EntityState.Modified);
                    await db.SaveChangesAsync();
                    return Ok("1");
                }
                else
                {
                    // The dateless edit changes the personal and lunar fields and rebuilds
                    // SevaDate. Day, DayDate, Month, Year, FullDate and UpdatedOn keep their
                    // stored values, so month and year listings still place the record on its old
                    // date.
                    string devoteesevadate = editdevoteemasa + " Masa " + editdevoteerpaksha + " Paksha " + editdevoteetithi + " Tithi ";
                    int idd = Convert.ToInt32(editdevoteeid);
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
                    devoteedata.SevaType = editdevoteeseva;
                    devoteedata.SevaDate = devoteesevadate;
                    devoteedata.Paksha = editdevoteerpaksha;
                    devoteedata.Tithi = editdevoteetithi;
                    devoteedata.Masa = editdevoteemasa;
                    await Task.Run(() => db.Entry(devoteedata).State = System.Data.Entity.EntityState.Modified);
                }
                // Commits the dateless edit; the calendar branch has already saved and returned.
                await db.SaveChangesAsync();
                return Ok("1");
            }
            catch (Exception ex)
            {
                return Ok("0");
            }            
        }

        /// <summary>
        /// Deletes by DevoteesID taken from the query string. It does not check IsPuduvattudars, so
        /// any row in Devotees_List with that id is removed.
        /// </summary>
        [HttpGet]
        public async Task<IHttpActionResult> GetDeletePuduvattudar([FromUri] int id)
        {
            try
            {
                // No matching row leaves data null; the removal then throws and the catch answers
                // "0".
                var data= db.Devotees_List.Where(c => c.DevoteesID == id).FirstOrDefault();
                db.Devotees_List.Remove(data);
                db.SaveChanges();
                return Ok("1");
            }
            catch (Exception ex)
            {
                return Ok("0");
            }
        }
        #endregion
    }
}

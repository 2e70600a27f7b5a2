/*
 * Maintains devotee records through three form-posted actions and one unfiltered query. Add and
 * update read every value as a named form field, turn the ID fields and amount into integers,
 * reformat the seva day as dd-MM-yyyy text, and save; delete takes a single ID field. Each action
 * reports "1" for success, "2" when the record to change is not found, and "0" when anything
 * throws, all inside 200 responses.
 */
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Data.Entity;
using System.Threading.Tasks;
using System.Data.Entity.Validation;
using System.Security.Cryptography;
using OfficeOpenXml;
using System.Data;
using Microsoft.WindowsAzure.Storage;
using System.Globalization;

namespace BELVONIA.Api.WebControllers
{
    public class KumbhaabhishekaDevoteesController : ApiController
    {
        private DortarioEntities db = new DortarioEntities();
        /// <summary>
        /// Returns the whole table unfiltered; the query runs when the response is serialized.
        /// </summary>
        public IQueryable<KumbhaabhishekaDevotee> GetDevoteedata()
        {
            return db.KumbhaabhishekaDevotees;
        }


        /// <summary>
        /// Adds a devotee from form fields. Names such as Nakshatra and Rashi are stored as text
        /// beside their numeric IDs exactly as sent, with nothing checking that they match.
        /// </summary>
        [HttpPost]

        public async Task<IHttpActionResult> AddDevotees()
        {
            try
            {
                // The request indexer searches the query string, then the form, then cookies and
                // server variables, so a query-string value with the same name takes precedence
                // over the form field.
                var httpRequest = HttpContext.Current.Request;
                 
                string devoteename = httpRequest["DevoteeName"];
                string karthrufamily = httpRequest["KarthruFamily"];
                string email = httpRequest["Email"];
                string amount = httpRequest["Amount"];
                string phonenumber = httpRequest["PhoneNumber"];
                string address = httpRequest["Address"];
                string gothra = httpRequest["Gothra"];
                string aadhaarnumber = httpRequest["AadhaarNumber"];
                string pannumber = httpRequest["PanNumber"];
                string receiptnumber = httpRequest["ReceiptNumber"];
                string sevaday = httpRequest["SevaDay"];
                string nakshatra = httpRequest["Nakshatra"];
                string rashi = httpRequest["Rashi"];
                string seva = httpRequest["Seva"];
                string masa = httpRequest["Masa"];
                string paksha = httpRequest["Paksha"];
                string tithi = httpRequest["Tithi"];
                string prasadasent = httpRequest["PrasadaSent"];
                string nakshatravar = httpRequest["NakshatraID"];
                string rashivar = httpRequest["RashiID"];
                string sevavar = httpRequest["SevaID"];
                string masavar = httpRequest["MasaID"];
                string pakshavar = httpRequest["PakshaID"];
                string tithivar = httpRequest["TithiID"];
                string prasadasentvar = httpRequest["PrasadaSentID"];
              
                // Convert.ToInt32 turns a missing field (null) into 0 but throws on non-numeric
                // text, so an absent ID is stored as 0 while "abc" ends the request with "0".
                int nakshatraID = Convert.ToInt32(nakshatravar);
                int rashiID = Convert.ToInt32(rashivar);
                int sevaID = Convert.ToInt32(sevavar);
                int masaID = Convert.ToInt32(masavar);
                int pakshaID = Convert.ToInt32(pakshavar);
                int tithiID = Convert.ToInt32(tithivar);
                int prasadasentID = Convert.ToInt32(prasadasentvar);
                // The amount must be a whole number: "250" parses, but "250.50" throws
                // FormatException and the request returns "0".
                int amountint = Convert.ToInt32(amount);
                // The en-IN culture reads the day before the month in a day/month/year string; the
                // result is stored as dd-MM-yyyy text, not as a date. A missing SevaDay makes
                // Parse throw and the request returns "0".
                DateTime fromdate = DateTime.Parse(sevaday, CultureInfo.CreateSpecificCulture("en-IN"));
                var formattedDate = fromdate.ToString("dd-MM-yyyy");


                try
                {

                    // CreatedOn and EditedOn start at the same server local time;
                    // KumbhaabhishekaID is not set here.
                    KumbhaabhishekaDevotee data = new KumbhaabhishekaDevotee
                    {

                        DevoteeName = devoteename,
                        FamilyKarthru = karthrufamily,
                        Email = email,
                        MobileNumber = phonenumber,
                        AadhaarNumber = aadhaarnumber,
                        PanNumber = pannumber,
                        Address = address,
                        Gothra = gothra,
                        NakshatraID = nakshatraID,
                        NakshatraName = nakshatra,
                        RashiID = rashiID,
                        RashiName = rashi,
                        SevaID = sevaID,
                        SevaName = seva,
                        MasaID = masaID,
                        MasaName = masa,
                        PakshaID = pakshaID,
                        PakshaName = paksha,
                        TithiID = tithiID,
                        TithiName = tithi,
                        Sevaday = formattedDate,
                        ReceiptNumber = receiptnumber,
                        PrasadaSentID = prasadasentID,
                        PrasadaSentName = prasadasent,
                        CreatedOn= DateTime.Now,
                        EditedOn= DateTime.Now,
                        Amount=amountint,
                    };
                    db.KumbhaabhishekaDevotees.Add(data);

                    db.SaveChanges();
                    return Ok("1");
                }
                catch (Exception ex)
                {
                    // The rethrow hands any save failure, validation errors included, to the outer
                    // catch, which turns it into "0".
                    throw ex;
                }
            }
            catch(Exception e)
            {
                return Ok("0");
            }


        }


        /// <summary>
        /// Overwrites the devotee whose KumbhaabhishekaID equals the DevoteeUpdateID field with
        /// every value in the form; a field left out becomes null or 0, CreatedOn is kept and
        /// EditedOn is refreshed.
        /// </summary>
        [HttpPost]

        public async Task<IHttpActionResult> UpdateDevotees()
        {
            try
            {
                var httpRequest = HttpContext.Current.Request;



                string devoteeUpdateID = httpRequest["DevoteeUpdateID"];
                string amount = httpRequest["Amount"];
                string devoteename = httpRequest["DevoteeName"];
                string karthrufamily = httpRequest["KarthruFamily"];
                string email = httpRequest["Email"];
                string phonenumber = httpRequest["PhoneNumber"];
                string address = httpRequest["Address"];
                string gothra = httpRequest["Gothra"];
                string aadhaarnumber = httpRequest["AadhaarNumber"];
                string pannumber = httpRequest["PanNumber"];
                string receiptnumber = httpRequest["ReceiptNumber"];
                string sevaday = httpRequest["SevaDay"];
                string nakshatra = httpRequest["Nakshatra"];
                string rashi = httpRequest["Rashi"];
                string seva = httpRequest["Seva"];
                string masa = httpRequest["Masa"];
                string paksha = httpRequest["Paksha"];
                string tithi = httpRequest["Tithi"];
                string prasadasent = httpRequest["PrasadaSent"];
                string nakshatravar = httpRequest["NakshatraID"];
                string rashivar = httpRequest["RashiID"];
                string sevavar = httpRequest["SevaID"];
                string masavar = httpRequest["MasaID"];
                string pakshavar = httpRequest["PakshaID"];
                string tithivar = httpRequest["TithiID"];
                string prasadasentvar = httpRequest["PrasadaSentID"];

                int updateID = Convert.ToInt32(devoteeUpdateID);
                int nakshatraID = Convert.ToInt32(nakshatravar);
                int rashiID = Convert.ToInt32(rashivar);
                int sevaID = Convert.ToInt32(sevavar);
                int masaID = Convert.ToInt32(masavar);
                int pakshaID = Convert.ToInt32(pakshavar);
                int tithiID = Convert.ToInt32(tithivar);
                int amountint = Convert.ToInt32(amount);
                int prasadasentID = Convert.ToInt32(prasadasentvar);
                // All fields are parsed before the existence check, so a bad number or date
                // returns "0" even when the ID matches no row, which would otherwise give "2".
                var checkdata = db.KumbhaabhishekaDevotees.Where(c => c.KumbhaabhishekaID == updateID).FirstOrDefault();
                DateTime fromdate = DateTime.Parse(sevaday, CultureInfo.CreateSpecificCulture("en-IN"));
                var formattedDate = fromdate.ToString("dd-MM-yyyy");
                if (checkdata != null)
                {
                    checkdata.DevoteeName = devoteename;
                    checkdata.FamilyKarthru = karthrufamily;
                    checkdata.Email = email;
                    checkdata.MobileNumber = phonenumber;
                    checkdata.AadhaarNumber = aadhaarnumber;
                    checkdata.PanNumber = pannumber;
                    checkdata.Address = address;
                    checkdata.Gothra = gothra;
                    checkdata.NakshatraID = nakshatraID;
                    checkdata.NakshatraName = nakshatra;
                    checkdata.RashiID = rashiID;
                    checkdata.RashiName = rashi;
                    checkdata.SevaID = sevaID;
                    checkdata.SevaName = seva;
                    checkdata.MasaID = masaID;
                    checkdata.MasaName = masa;
                    checkdata.PakshaID = pakshaID;
                    checkdata.PakshaName = paksha;
                    checkdata.TithiID = tithiID;
                    checkdata.TithiName = tithi;
                    checkdata.Sevaday = formattedDate;
                    checkdata.ReceiptNumber = receiptnumber;
                    checkdata.PrasadaSentID = prasadasentID;
                    checkdata.PrasadaSentName = prasadasent;
                    checkdata.EditedOn = DateTime.Now;
                    checkdata.Amount = amountint;

                    // Marking the entry Modified makes SaveChanges write every column of the row.
                    db.Entry(checkdata).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return Ok("1");
                }
                else
                {
                    // "2" means no row had that ID and nothing was changed.
                    return Ok("2");
                }
            }
            catch (Exception e)
            {
                return Ok("0");
            }


        }

        /// <summary>
        /// Deletes the devotee named by the DevoteeDeleteID form field. A missing field converts to
        /// 0 and looks up ID 0, giving "2" unless such a row exists; non-numeric text throws and
        /// gives "0".
        /// </summary>
        [HttpPost]

        public async Task<IHttpActionResult> DeleteDevotees()
        {
            try
            {

                var httpRequest = HttpContext.Current.Request;


                string devoteedeleteID = httpRequest["DevoteeDeleteID"];
                int deleteID = Convert.ToInt32(devoteedeleteID);
                var checkdata = db.KumbhaabhishekaDevotees.Where(c => c.KumbhaabhishekaID == deleteID).FirstOrDefault();
                if (checkdata != null)
                {
                    db.KumbhaabhishekaDevotees.Remove(checkdata);
                    db.SaveChanges();
                    return Ok("1");
                }
                else
                {
                    return Ok("2");
                }
            }
            catch (Exception e)
            {
                return Ok("0");
            }




        }
       
    }
}

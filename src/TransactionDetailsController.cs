/*
 * Reads OnlineDonation payment records: one by transaction ID for detail or receipt views, all
 * paid ones by descending Id, or the paid ones within a range of days. GetPeriodwisedata starts
 * from the same paid set as GetPaymetslistPayU, loads it all and filters it by date in memory.
 */
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class TransactionDetailsController : ApiController
    {
        DortarioEntities db = new DortarioEntities();
        public IHttpActionResult GetTrancDetailsAngular(string id)
        {
            // Returns the first record with this TransactionId, or Ok with a null body if none
            // matches; GetReceiptDownload runs the same query.
            var user = db.OnlineDonations.Where(c => c.TransactionId == id).FirstOrDefault();

            return Ok( user);
        }


        public IHttpActionResult GetReceiptDownload(string id)
        {
            var user = db.OnlineDonations.Where(c => c.TransactionId == id).FirstOrDefault();
            return Ok( user);
        }





        public IHttpActionResult GetPaymetslistPayU()
        {
            // Keeps rows marked paid whose status is not the empty string, ordered by descending
            // Id.
            var _data = db.OnlineDonations.Where(c => c.TransactionStatus != "" && c.IsPaid == true).OrderByDescending(c=>c.Id).ToList();

            return Ok(_data);

        }



        /// <summary>
        /// The id carries two dates separated by a comma, each parsed with the en-IN culture so the
        /// day comes before the month; a parse failure leaves the list empty.
        /// </summary>
        public IHttpActionResult GetPeriodwisedata([FromUri(Name = "id")] string id)
        {
            List<OnlineDonation> userdata = new List<OnlineDonation>();
            try 
            
                {

                // Without a comma, parts[1] throws and the catch returns the empty list.
                string[] parts = id.Split(',');
                DateTime date = DateTime.Parse(parts[0], System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
                DateTime date1 = DateTime.Parse(parts[1], System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
                // Loads every paid record into memory; the date filter runs in the loop below.
                var donation = db.OnlineDonations.Where(c => c.TransactionStatus != "" && c.IsPaid == true).OrderByDescending(c => c.Id).ToList();

                // The loop keeps the descending Id order; if a record has no Dateofpayment, .Value
                // throws and the response holds only the records collected before it.
                for (int i = 0; i < donation.Count; i++)
                {
                    // Formatting to dd-MM-yyyy and parsing back drops the time of day, so the
                    // range is inclusive by whole days: a payment late in the evening of the end
                    // date still passes, since it compares as that date at midnight.
                    var date_db = donation[i].Dateofpayment.Value.ToString("dd-MM-yyyy");
                    DateTime sd1 = DateTime.Parse(date_db, System.Globalization.CultureInfo.CreateSpecificCulture("en-IN"));
                    if (sd1 >= date && sd1 <= date1)
                    {
                        // Each match is copied field by field into a new OnlineDonation, so only
                        // these listed fields reach the response.
                        OnlineDonation obj = new OnlineDonation()
                        {
                            Id = donation[i].Id,
                            UserId = donation[i].UserId,
                            UserName = donation[i].UserName,
                            Category = donation[i].Category,
                            Ammount = donation[i].Ammount,
                            TransactionId = donation[i].TransactionId,
                            TransactionStatus = donation[i].TransactionStatus,
                            IsPaid = donation[i].IsPaid,
                            Dateofpayment = donation[i].Dateofpayment,
                            Email = donation[i].Email,
                            Aadhaar = donation[i].Aadhaar,
                            PAN = donation[i].PAN,
                            CIN = donation[i].CIN,
                            Address = donation[i].Address,
                            Pincode = donation[i].Pincode,
                            ServiceName = donation[i].ServiceName,
                            ServicerName = donation[i].ServicerName,
                            ServiceDuration = donation[i].ServiceDuration,
                            ServiceDate = donation[i].ServiceDate,
                            PhoneNumber = donation[i].PhoneNumber,
                            TotaPeoples = donation[i].TotaPeoples,
                            PersonName = donation[i].PersonName,
                            PersonGothra = donation[i].PersonGothra,
                            PersonNakshathra = donation[i].PersonNakshathra,
                            PersonRashi = donation[i].PersonRashi,
                            BookingID = donation[i].BookingID,
                        };
                        if(obj != null)
                        {
                            userdata.Add(obj);
                        }
                     
                    }
                }
            }
            catch(Exception ex)
            {

            }
            return Ok(userdata);

        }
    }
}

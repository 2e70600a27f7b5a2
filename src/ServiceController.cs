/*
 * Handles service bookings and their payments over Web API through one DortarioEntities context
 * per controller instance. PostServicedonationData writes one BookService row per listed person,
 * all sharing a booking ID that it returns. GetServiceDetailsforPayment looks a booking up by that
 * ID, and CoustomerPaymentsService records the payment as a Donation whose DonationId comes from
 * GenerateOrderId. GetServicesList exposes the BookServiceLists set unfiltered.
 */
using BELVONIA.Api.Classes;
using BELVONIA.Api.ViewModels;
using BELVONIA.Dal.DataModel;
using System;
using System.Linq;
using System.Web;
using System.Web.Http;
 
namespace BELVONIA.Api.WebControllers
{
    public class ServiceController : ApiController
    {
        /// <summary>
        /// Every action reads and writes through this context; Web API builds a new controller, and
        /// so a new context, for each request.
        /// </summary>
        DortarioEntities db = new DortarioEntities();

        [HttpGet]
        public IHttpActionResult GetServiceDetailsforPayment([FromUri(Name = "id")] string id )
        {
            // A booking is stored as one row per person under the same ServiceBookingID, so this
            // returns only one of those rows; with no match it returns null and the response is Ok
            // with a null body.
            var cus_data = db.BookServices.Where(c=>c.ServiceBookingID==id).FirstOrDefault();
            return Ok(cus_data);
        }


        [HttpPost]
        public IHttpActionResult CoustomerPaymentsService(CustomerPaymentVM datafromView)
        {
            try
            {
                // DonationId is computed by GenerateOrderId while the object is built, before Add,
                // so it follows the largest value already saved.
                Donation obj = new Donation()
                {
                    Amount = Convert.ToDecimal(datafromView.Amount),
                    DonationCategory = datafromView.DonationCategory,
                    ServiceDonationId = datafromView.DonationId,
                    DonationId = GenerateOrderId(),
                    Email = datafromView.Email,
                    Mobile = datafromView.Mobile,
                    Name = datafromView.Name,
                    Aadhaar = datafromView.Aadhaar,
                    PAN = datafromView.Pan,
                    CIN = datafromView.CIN,
                    Pincode = datafromView.Pincode,
                    Address = datafromView.Address
                };
                db.Donations.Add(obj);
                db.SaveChanges();
                // Echoes back the client-supplied ServiceDonationId, not the generated DonationId.
                return Ok(obj.ServiceDonationId);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public IQueryable<BookServiceList> GetServicesList()
        {
            return db.BookServiceLists;
        }

        public int GenerateOrderId()
        {
            // The nullable cast lets Max return null on an empty table, which ?? turns into 0, so
            // an empty table yields 1 and a largest DonationId of 41 yields 42.
            int maxID = (db.Donations.Max(c => (int?)c.DonationId) ?? 0) + 1;
            return maxID;
        }

        public IHttpActionResult PostServicedonationData(ServiceDonationn servicedonation)
        {
            var BookID = "";
            // The newest booking's ID is read only to test whether any booking exists at all, and
            // that test picks the prefix passed to TransactionIdGenerator.GenerateId.
            var BookIDN = db.BookServices.OrderByDescending(c => c.Id).Select(c => c.ServiceBookingID).FirstOrDefault();
            if (BookIDN != null)
            {
                var dd = "BOOK";
                BookID = TransactionIdGenerator.GenerateId(dd);
            }
            else
            {
                var dd = "BOOKID";
                BookID = TransactionIdGenerator.GenerateId(dd);
            }
            try
            {
                // Each person gets a row with the same BookID and the shared booking details;
                // SaveChanges runs inside the loop, so rows already saved stay saved if a later
                // one fails, and an empty list saves nothing yet still returns BookID.
                for (int i = 0; i < servicedonation.PersonsDataList.Count; i++)
                {
                    BookService obj = new BookService()
                    {
                        ServicerName = servicedonation.ServicerName,
                        ServiceName = servicedonation.ServiceName,
                        ServiceDate = servicedonation.ServiceDate,
                        ServiceBookingID = BookID,
                        Address = servicedonation.Address,
                        Amount = 0.ToString(),
                        ServiceDuration = servicedonation.ServiceDuration,
                        TotalPeople = servicedonation.TotalPeople,
                        PersonName = servicedonation.PersonsDataList[i].PersonName,
                        PersonGothra = servicedonation.PersonsDataList[i].PersonGothra,
                        PersonNakshathra = servicedonation.PersonsDataList[i].PersonNakshathra,
                        PersonRashi = servicedonation.PersonsDataList[i].PersonRashi,
                        PhoneNumber = servicedonation.PhoneNumber,
                        PanNumber = "",
                        Email = servicedonation.Email,
                        RoomsNeeded = servicedonation.RoomsNeeded,

                    };
                    db.BookServices.Add(obj);
                    db.SaveChanges();
                }
                return Ok(BookID);
            }

            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Writes each failing entity and property to the console, then rethrows the
                // original validation exception unchanged.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    Console.WriteLine("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        Console.WriteLine("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                throw;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}

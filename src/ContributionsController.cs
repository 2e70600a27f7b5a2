/*
 * Stores a donation built from posted form data and replies with the new donation's ID. The ID is
 * one more than the highest DonationId already saved, and it is worked out before the row is
 * added.
 */
using BELVONIA.Api.ViewModels;
using BELVONIA.Dal.DataModel;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Web;
using System.Web.Http;
using System.Web.Security;

namespace BELVONIA.Api.WebControllers
{
    public class ContributionsController : ApiController
    {
        DortarioEntities db = new DortarioEntities();


        public IHttpActionResult CoustomerPayments(CustomerPaymentVM datafromView)
        {
            try
            {

                Donation paymentObj = new Donation
                {
                    Amount = Convert.ToDecimal(datafromView.Amount),
                    DonationCategory = datafromView.DonationCategory,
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
                db.Donations.Add(paymentObj);
                db.SaveChanges();
                return Ok(paymentObj.DonationId);

            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        public int GenerateOrderId()
        {
            // Casting to int? makes Max return null on an empty table instead of throwing, and ??
            // 0 then makes the first ID 1; if the highest ID is 41, the result is 42.
            int tableId = (db.Donations.Max(c => (int?)c.DonationId) ?? 0) + 1;

            return tableId;
        }
    }
}

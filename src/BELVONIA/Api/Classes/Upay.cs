/*
 * Prepares a payment-gateway form post and records the pending payment. PayAmount fills a
 * RemotePost with a generated transaction id, the merchant key and the payer's fields. It hashes a
 * pipe-joined string of those values with the merchant salt. It then saves a TransactionTable row
 * and an OnlineDonation row that share that id, and copies the form's name, URL, method and fields
 * into a RemotePostvm for the caller.
 */
using BELVONIA.Api.ViewModels;
using BELVONIA.Dal.DataModel;
using System;
using System.Globalization;
using System.Web;

namespace BELVONIA.Api.Classes
{
    public class Upay
    {
        public RemotePostvm PayAmount(PayUPaymentVM datafromView)
        {
            // One context serves both inserts, and each insert is committed by its own SaveChanges
            // call.
            DortarioEntities db = new DortarioEntities();
            // test is fixed at true, so the block below runs on every call; with false, no fields,
            // hash or rows would be produced.
            bool test = true;
            RemotePost myremotepost = new RemotePost();
            // This id is the txnid field, part of the hash input and the TransactionId of both
            // saved rows, which links them.
            string paymentLink = myremotepost.Generatetxnid();

            #region "txn full value"




            if (test)
            {
                // An absent setting comes back null and joins the hash string as empty text.
                var testMerchantKey = System.Configuration.ConfigurationManager.AppSettings["MerchantKey"];
                var testMerchantSalt = System.Configuration.ConfigurationManager.AppSettings["MerchantSalt"];

                myremotepost.Url = "https://secure.payu.in/_payment";
                myremotepost.Add("key", testMerchantKey);
                myremotepost.Add("txnid", paymentLink);
                myremotepost.Add("amount", datafromView.Amount);
                myremotepost.Add("productinfo", datafromView.DesBusiness);
                myremotepost.Add("firstname", datafromView.UserName);
                myremotepost.Add("phone", datafromView.Mobileno);
                myremotepost.Add("email", datafromView.Email);
                myremotepost.Add("udf1", datafromView.Aadhaar);
                myremotepost.Add("udf2", datafromView.Pan);
                myremotepost.Add("udf3", datafromView.CIN);
                myremotepost.Add("udf4", datafromView.Pincode);
                myremotepost.Add("udf5", datafromView.Address);


                //For Live
                myremotepost.Add("surl", "https://payment.example/Return/Return");
                myremotepost.Add("furl", "https://payment.example/Return/Return");

                myremotepost.Add("service_provider", "payu_paisa");

                #region "cryptographic"
                // Order: key|txnid|amount|productinfo|firstname|email|udf1..udf5, then five empty
                // slots from the six pipes, then the salt; phone, surl, furl and service_provider
                // are left out. Each value must match the one added above.
                string total = testMerchantKey + "|" + paymentLink + "|" + datafromView.Amount + "|" + datafromView.DesBusiness + "|" + datafromView.UserName + "|" + datafromView.Email + "|" + datafromView.Aadhaar + "|" + datafromView.Pan + "|" + datafromView.CIN + "|" + datafromView.Pincode + "|" + datafromView.Address + "||||||" + testMerchantSalt;
                string hash = myremotepost.Generatehash512(total);


                myremotepost.Add("hash", hash);

                DateTime utcTime = DateTime.UtcNow;
                // This is the Windows zone id; FindSystemTimeZoneById throws
                // TimeZoneNotFoundException where it is not registered.
                TimeZoneInfo timeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                DateTime istTime = TimeZoneInfo.ConvertTimeFromUtc(utcTime, timeZone);
                // Formatting with the en-IN default pattern and parsing back drops fractional
                // seconds, e.g. 14:05:09.734 becomes 14:05:09.
                System.DateTime dt = System.DateTime.Parse(istTime.ToString(CultureInfo.CreateSpecificCulture("en-IN")), CultureInfo.CreateSpecificCulture("en-IN"));

                // Status starts empty; Date holds the IST time above, not UTC.
                TransactionTable t = new TransactionTable
                {
                    Amount = datafromView.Amount,
                    UserName = datafromView.UserName,
                    Hash = hash,
                    TransactionId = paymentLink,
                    TransactionStatus = "",
                    Date = dt

                };
                db.TransactionTables.Add(t);
                // This row is saved before the donation row is built, so a failure there does not
                // undo it.
                db.SaveChanges();

                #endregion

                #endregion

                #region "Store Value In Table For Wallet Storage"
                try
                {
                    try
                    {
                        // Convert.ToInt32 and Convert.ToDecimal throw on values they cannot
                        // convert, and neither handler below catches those exceptions.
                        OnlineDonation user1 = new OnlineDonation
                        {
                            UserId = Convert.ToInt32(datafromView.UserId),
                            UserName = datafromView.UserName,
                            Category = datafromView.DesBusiness,
                            Ammount = Convert.ToDecimal(datafromView.Amount),
                            TransactionId = paymentLink,
                            PhoneNumber = datafromView.Mobileno,
                            TransactionStatus = "",
                            Email = datafromView.Email,
                            Aadhaar=datafromView.Aadhaar,
                            PAN=datafromView.Pan,
                            CIN= datafromView.CIN,
                            Address=datafromView.Address,
                            Pincode=datafromView.Pincode,
                            BookingID=datafromView.BookingID
                        };
                        db.OnlineDonations.Add(user1);
                        db.SaveChanges();
                    }
                    catch (System.Data.Entity.Validation.DbEntityValidationException stre)
                    {
                        // Writes each failing entity's type and state, then each property error,
                        // before rethrowing.
                        foreach (var eve in stre.EntityValidationErrors)
                        {
                            Console.WriteLine("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                eve.Entry.Entity.GetType().Name, eve.Entry.State);
                            foreach (var ve in eve.ValidationErrors)
                            {
                                Console.WriteLine("- Property: \"{0}\", Error: \"{1}\"",
                                    ve.PropertyName, ve.ErrorMessage);
                            }
                        }
                        // throw; keeps the original stack, and the outer handler below catches
                        // this same exception.
                        throw;
                    }
                }
                catch (System.Data.Entity.Validation.DbEntityValidationException stre)
                {
                    // Receives the exception rethrown by the inner handler, so its errors are
                    // written a second time.
                    foreach (var eve in stre.EntityValidationErrors)
                    {
                        Console.WriteLine("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                            eve.Entry.Entity.GetType().Name, eve.Entry.State);
                        foreach (var ve in eve.ValidationErrors)
                        {
                            Console.WriteLine("- Property: \"{0}\", Error: \"{1}\"",
                                ve.PropertyName, ve.ErrorMessage);
                        }
                    }
                    throw;
                }

              
                #endregion

            }

            // Only these four RemotePost members are passed back to the caller.
            RemotePostvm remotePostvm = new RemotePostvm();
            remotePostvm.FormName = myremotepost.FormName;
            remotePostvm.Url = myremotepost.Url;
            remotePostvm.Method = myremotepost.Method;
            remotePostvm.valpair = myremotepost.dvo;
           
            return remotePostvm;
        }
    }
}

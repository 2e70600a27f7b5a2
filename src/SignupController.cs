/*
 * Registers a user account only if no A_U_Management row already has the same email, answering "1"
 * when the account is created or "0" when the email is taken.
 */
using Application.Security.PasswordHashing;
using BELVONIA.Dal.DataModel;
using System.Linq;
using System.Web;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class SignupController : ApiController
    {
        DortarioEntities db = new DortarioEntities();




        public IHttpActionResult PostUserRegistration(A_U_Management users)
        {
            var check = "0";
            var email = users.Email;
            var user_email = db.A_U_Management.Where(c => c.Email == email).FirstOrDefault();
            if (user_email == null)
            {

                // Only the listed fields are copied from the request; FullName falls back to
                // UserName when null, both password fields are stored as SecurePasswordHasher
                // output, and RoleId is always set to 1 whatever the request carries.
                var obj = new A_U_Management()
                {
                    UserID = users.UserID,
                    FullName=users.FullName ?? users.UserName,
                    UserName = users.UserName,
                    Email = users.Email,
                    PhoneNumber = users.PhoneNumber,
                    Password = SecurePasswordHasher.Hash(users.Password),
                    ConfirmPassword = SecurePasswordHasher.Hash(users.ConfirmPassword),
                    City = users.City,
                    State = users.State,
                    Country = users.Country,
                    AddressLineone = users.AddressLineone,
                    AddressLinetwo = users.AddressLinetwo,
                    Landmark = users.Landmark,
                    Pincode = users.Pincode,
                    RoleId = 1
                };

                db.A_U_Management.Add(obj);
                db.SaveChanges();
                check = "1";
            }

            else
            {
                check = "0";
            }
            return Ok(check);
        }
 
    }
}

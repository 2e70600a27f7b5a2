/*
 * Checks an email and password against A_U_Management and returns a reduced user record or "fail".
 * When the stored password still matches the submitted text as plain text, it is upgraded to a
 * hash during that login.
 */
using Application.Security.PasswordHashing;
using BELVONIA.Api.ViewModels;
using BELVONIA.Dal.DataModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class LoginController : ApiController
    {

        private DortarioEntities db = new DortarioEntities();

        #region
        //Login-Admin
        [HttpPost]
        public async Task<IHttpActionResult> Login(LoginVM model)
        {
            var user = db.A_U_Management.Where(c => c.Email == model.Email).FirstOrDefault();
            // Passwords stored in plain text before they were hashed are hashed at their first login.
            if (user != null && model.Password != null && user.Password == model.Password && !model.Password.StartsWith("$HASH|V1$"))
            {
                // After this the stored value is the hash, so the Verify below checks the same
                // password against it and this first login still succeeds.
                user.Password = SecurePasswordHasher.Hash(model.Password);
                db.SaveChanges();
            }
            // An unknown email and a wrong password both return status 200 with "fail", so callers
            // must read the body, not the status.
            if (user == null || !SecurePasswordHasher.Verify(model.Password, user.Password))
            {
                return Ok("fail");
            }
            // A fresh object carries only these five fields, keeping the password hash and other
            // columns out of the response.
            A_U_Management data = new A_U_Management();
            data.Email = user.Email;
            data.RoleId = user.RoleId;
            data.UserID = user.UserID;
            data.FirstName = user.FirstName;
            data.UserName = user.UserName;
            return Ok(data);
        }

        #endregion
    }
}

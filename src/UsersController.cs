/*
 * Serves user records over Web API. One action returns every user as a UserDetailsVM, with the
 * city, state, country and role ids replaced by their names. The other deletes a user by key. Both
 * use the controller's DortarioEntities context and report through 200 responses.
 */
using BELVONIA.Api.ViewModels;
using BELVONIA.Dal.DataModel;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class UsersController : ApiController
    {
        /// <summary>
        /// Each controller instance gets its own context, and Web API builds a controller per
        /// request, so tracked entities last only for that request.
        /// </summary>
        DortarioEntities db = new DortarioEntities();

        public IHttpActionResult GetUserRegistration()
        {
          
            // Loads the whole user table; each user then costs four further queries for the name
            // lookups below.
            List<A_U_Management> users = db.A_U_Management.ToList();
      
            List<UserDetailsVM> user= new List<UserDetailsVM>();
            for (int i = 0; i < users.Count; i++)
            {
                var cityid = users[i].City;
                var countryid = users[i].Country;
                // FirstOrDefault yields null when no city has that id, so the view model's City is
                // then null rather than an error; country, state and role behave the same way.
                var cityname= db.C_City.Where(c=>c.CityID==cityid).Select(c=>c.CityName).FirstOrDefault();
                var countryname = db.C_Country.Where(c => c.CntID == countryid).Select(c => c.CntName).FirstOrDefault();
                var stateid = users[i].State;
                var statename= db.C_State.Where(c => c.StateID == stateid).Select(c => c.StateName).FirstOrDefault();
                var roleid= users[i].RoleId;
                var rolename= db.A_U_RoleMaster.Where(c => c.RoleID == roleid).Select(c => c.RoleName).FirstOrDefault();
                // The view model's RoleId receives the role's name, not the numeric id.
                UserDetailsVM objemailuser = new UserDetailsVM()
                {
                    UserID = users[i].UserID,
                    FirstName = users[i].FirstName,
                    RoleId = rolename,
                    MiddleName = users[i].MiddleName,
                    FullName = users[i].FullName,
                    UserName = users[i].UserName,
                    Email = users[i].Email,
                    PhoneNumber = users[i].PhoneNumber,
                    AddressLineone = users[i].AddressLineone,
                    Pincode = users[i].Pincode,
                    Country = countryname,
                    State = statename,
                    City = cityname,
                };
                if (objemailuser != null)
                {
                    user.Add(objemailuser);
                }


            }
            return Ok(user);
        }

        /// <summary>
        /// The id is bound from the query string parameter named id, and Find looks it up by
        /// primary key. A missing user still answers 200, with the text failure, so callers must
        /// read the body.
        /// </summary>
        public IHttpActionResult GetDeleteUserData([FromUri(Name = "id")] int id)
        {
            A_U_Management usermgmt = db.A_U_Management.Find(id);
            if (usermgmt == null)
            {
                return Ok("failure");
            }
            db.A_U_Management.Remove(usermgmt);
            // The removal is only marked in the context until SaveChanges writes it.
            db.SaveChanges();
            return Ok("success");
        }

    }
}

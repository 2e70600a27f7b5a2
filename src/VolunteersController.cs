/*
 * Web API controller that lists, updates, deletes and creates volunteer registration records
 * through one Entity Framework context held per controller instance. Both post actions read a JSON
 * VolunteerRegistration from the "credentials" form field instead of the request body. They then
 * look up the state and country names for the posted StateID and CountryID in C_State and
 * C_Country, and store those names alongside the IDs. Outcomes are reported as strings inside a
 * 200 response: "1" or "0" from the posts, "success" or "failure" from the delete.
 */
using BELVONIA.Api.ProcessComponents.DocumentRead;
using BELVONIA.Dal.DataModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.UI;

namespace BELVONIA.Api.WebControllers
{
    public class VolunteersController : ApiController
    {
        /// <summary>
        /// Every query and save in this controller goes through this context, so an entity loaded
        /// in an action is tracked here until it is saved.
        /// </summary>
        private DortarioEntities db = new DortarioEntities();

        public IHttpActionResult GetVolunteers()
        {

            // Loads the whole table into memory, then copies each row into a new instance. Only
            // the listed fields are copied, so Image and Pincode, which the create action sets,
            // come back at their defaults.
            List<VolunteerRegistration> data = db.VolunteerRegistrations.ToList();
            List<VolunteerRegistration> details = new List<VolunteerRegistration>();
            for (int c = 0; c < data.Count; c++)
            {
                try
                {
                    VolunteerRegistration ch = new VolunteerRegistration()
                    {
                        ID = data[c].ID,
                        Name = data[c].Name,
                        Email = data[c].Email,
                        PhoneNumber = data[c].PhoneNumber,
                        State = data[c].State,
                        City = data[c].City,
                        Country = data[c].Country,
                        Address = data[c].Address,
                        CreatedOn = data[c].CreatedOn,
                      
                        StateID = data[c].StateID,
                        CountryID = data[c].CountryID,
                        Pan=data[c].Pan,
                        AadhaarNumber=data[c].AadhaarNumber,
                        WhatsappNumber=data[c].WhatsappNumber,

                    };
                    details.Add(ch);


                }
                catch (Exception ex)
                {
                    throw ex;
                }

            }
            // An empty table yields an empty JSON array, not an error.
            return Ok(details);
        }
        [HttpPost]
        public async Task<IHttpActionResult> PostVolunteerRegistrationUpdateAngular()
        {

            var hfc = HttpContext.Current.Request.Files;
            var httpRequest = HttpContext.Current.Request;
            // The form field must hold JSON that deserializes to a VolunteerRegistration, and its
            // ID selects the record to update.
            string Regdata = httpRequest["credentials"];

            VolunteerRegistration data = new VolunteerRegistration();
            data = JsonConvert.DeserializeObject<VolunteerRegistration>(Regdata);

            string msg = "0";



            // FirstOrDefault returns null when no row matches, so an unknown StateID or CountryID
            // stores a null name.
            var state = db.C_State.Where(c => c.StateID == data.StateID).Select(c => c.StateName).FirstOrDefault();

            var country = db.C_Country.Where(c => c.CntID == data.CountryID).Select(c => c.CntName).FirstOrDefault();

            int volunteerid = Convert.ToInt32(data.ID);
            var volunteerdata = db.VolunteerRegistrations.Where(c => c.ID == volunteerid).FirstOrDefault();
            // When no record has the posted ID, nothing is saved and "0" is returned.
            if (volunteerdata != null)
            {

                volunteerdata.ID = data.ID;

                volunteerdata.Name = data.Name;
                volunteerdata.Email = data.Email;
                volunteerdata.PhoneNumber = data.PhoneNumber;
                volunteerdata.CountryID = data.CountryID;
                volunteerdata.StateID = data.StateID;
                volunteerdata.Address = data.Address;
                volunteerdata.City = data.City;
               
                // The stored State and Country names come from the lookups above, not from the
                // client's own State and Country values.
                volunteerdata.State = state;
                volunteerdata.Country = country;
                volunteerdata.AadhaarNumber = data.AadhaarNumber;
                volunteerdata.Pan = data.Pan;
                volunteerdata.WhatsappNumber = data.WhatsappNumber;




                // Image, Pincode and CreatedOn are not assigned above, so the values already
                // stored for them are kept.
                await Task.Run(() => db.Entry(volunteerdata).State = System.Data.Entity.EntityState.Modified);
                await db.SaveChangesAsync();
                msg = "1";

            }
            return Ok(msg);
        }
        /// <summary>
        /// Find looks up by primary key. A missing id returns "failure" with a 200 status rather
        /// than an error status.
        /// </summary>
        public IHttpActionResult GetDeleteVolunteerData([FromUri(Name = "id")] int id)

        {

            VolunteerRegistration vo = db.VolunteerRegistrations.Find(id);
            if (vo == null)
            {
                return Ok("failure");
            }
            db.VolunteerRegistrations.Remove(vo);
            db.SaveChanges();
            return Ok("success");

        }

        [HttpPost]
        public async Task<IHttpActionResult> PostVolunteerRegistrationAngular()
        {

            string doclink = "";
            string ProfilePic = "";
            string profilePicType = "";

            var hfc = System.Web.HttpContext.Current.Request.Files;
          
            System.Web.HttpPostedFile hpf;

            var httpRequest = HttpContext.Current.Request;
            string Regdata = httpRequest["credentials"];

            VolunteerRegistration data = new VolunteerRegistration();
            data = JsonConvert.DeserializeObject<VolunteerRegistration>(Regdata);

            // Each uploaded file is passed to BlobDocuments.GetDocumentorfileUri. Only a file
            // under the form key "profileimage" has its link and content type kept; if several
            // share that key, the last one wins.
            for (int iCnt = 0; iCnt <= hfc.Count - 1; iCnt++)
            {
                hpf = hfc[iCnt];
                long streamLength = hpf.InputStream.Length;
                byte[] imageBytes = new byte[streamLength];
                var read = hpf.InputStream.Read(imageBytes, 0, imageBytes.Length);

               doclink = await Task.Run(() => BlobDocuments.GetDocumentorfileUri(hpf));
                string[] type = hpf.FileName.Split('.');
                if (doclink != null)
                {
                    if (hfc.AllKeys[iCnt] == "profileimage")
                    {
                        ProfilePic = doclink;
                        profilePicType = hpf.ContentType;
                    }
                }


             
              
            }
            string returnstatement = "0";

            // Email acts as the uniqueness key: if a registration with the same email exists,
            // nothing is added and "0" is returned.
            VolunteerRegistration previousdata = db.VolunteerRegistrations.Where(c => c.Email == data.Email).FirstOrDefault();
            if (previousdata == null)
            {
                var state = db.C_State.Where(c => c.StateID == data.StateID).Select(c => c.StateName).FirstOrDefault();
                var country = db.C_Country.Where(c => c.CntID == data.CountryID).Select(c => c.CntName).FirstOrDefault();

                // CreatedOn uses the server's local clock, and Image is an empty string when no
                // profile image was uploaded.
                VolunteerRegistration userData = new VolunteerRegistration()
                {
                    ID = data.ID,
                    Name = data.Name,
                    Email = data.Email,
                    PhoneNumber = data.PhoneNumber,
                    Image = ProfilePic,
                    Country = country,
                    State = state,
                    CountryID = data.CountryID,
                    StateID = data.StateID,
                    Address = data.Address,
                    City = data.City,
                    Pincode = data.Pincode,
                    CreatedOn = DateTime.Now,
                    AadhaarNumber=data.AadhaarNumber,
                    Pan=data.Pan,
                    WhatsappNumber=data.WhatsappNumber

                };

                db.VolunteerRegistrations.Add(userData);
                db.SaveChanges();
                returnstatement = "1";
            }
            else
            {
                returnstatement = "0";
            }

            return Ok(returnstatement);
        }


    }
}

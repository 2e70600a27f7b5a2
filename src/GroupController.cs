/*
 * Serves HTTP endpoints over one data context for group definitions (C_Groupcreation) and group
 * members (GroupMembersDetails). Group actions create, list, update and delete rows and mostly
 * report outcomes as "success" or "failure" strings inside 200 responses. Adding a member reads a
 * multipart form whose "credentials" field holds the member as JSON, uploads attached files for
 * their links, derives a member ID from a running count kept on the group's first row, and saves.
 * Reading members returns field-by-field copies of the stored rows.
 */
using BELVONIA.Api.ProcessComponents.DocumentRead;
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web;
using System.Threading.Tasks;
using System.IO;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net;
using System.Data.Entity.Validation;

namespace BELVONIA.Api.WebControllers
{
    public class GroupController : ApiController
    {
        private DortarioEntities db = new DortarioEntities();



        /// <summary>
        /// Returns the set without running it; the query executes when Web API serializes the
        /// response, so the whole table is sent unfiltered.
        /// </summary>
        public IQueryable<C_Groupcreation> GetGroups()
        {
            return db.C_Groupcreation;

        }


        /// <summary>
        /// Looks the group up by primary key; an unknown key yields "failure" with a 200 status, so
        /// callers must inspect the body.
        /// </summary>
        public IHttpActionResult GetDeleteGroupData([FromUri(Name = "id")] int id)
        {
            C_Groupcreation group = db.C_Groupcreation.Find(id);
            if (group == null)
            {
                return Ok("failure");
            }
            db.C_Groupcreation.Remove(group);
            db.SaveChanges();

            return Ok("success");
        }

        /// <summary>
        /// Matches the stored group on CommitteeID rather than the primary key and overwrites its
        /// editable fields with the request's values, stamping LastUpdated with server local time.
        /// A field missing from the body arrives as its default and replaces the stored value.
        /// </summary>
        public IHttpActionResult UpdateGroup(C_Groupcreation activity)
        {
          
            var x = db.C_Groupcreation.Where(c => c.CommitteeID == activity.CommitteeID).FirstOrDefault();
            if (x == null)
            {
                return Ok("failure");
            }
           
            x.CommitteeID = activity.CommitteeID;           
            x.ActivityID = activity.ActivityID;
            x.Subactivity = activity.Subactivity;
            x.Committeename = activity.Committeename;
            x.CommitteeDescription = activity.CommitteeDescription;
            x.Purpose = activity.Purpose;
            x.specialprogramme = activity.specialprogramme;

            x.LastUpdated = DateTime.Now;
            db.Entry(x).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();

            return Ok("success");

        }

        /// <summary>
        /// Adds one member from a multipart form: the "credentials" field carries the member JSON,
        /// and the file posted under the "profileimage" key supplies the member image link.
        /// </summary>
        [HttpPost]
        public async Task<IHttpActionResult> PostGroupMembersAngular()
        {
            HttpPostedFile hpf = null;
            string uid = "";
            string memberID = "";
            string doclink = "";
            string ProfilePic = "";
            string profilePicType = "";

            string groupidd = "";
            string groupsubstring = "";
            string userid = "";
            Int32 newtotal = 0;
            var hfc = HttpContext.Current.Request.Files;
            var httpRequest = HttpContext.Current.Request;
            // With no "credentials" field, Regdata is null and deserialization throws; the catch
            // rethrows, so the request fails instead of returning a status string.
            string Regdata = httpRequest["credentials"];
            GroupMembersDetail data = new GroupMembersDetail();
                try
                {

                data = JsonConvert.DeserializeObject<GroupMembersDetail>(Regdata);

                }
                catch (Exception e)
                {
                    throw e;
                }
          

            // Every file is passed to the blob helper, but only a non-null link for the
            // "profileimage" key is kept; if several files use that key, the last one wins.
            for (var iCnt = 0; iCnt <= hfc.Count - 1; iCnt++)
            {

                hpf = hfc[iCnt];

                doclink = await Task.Run(() => BlobDocuments.GetDocumentorfileUri(hpf));
                var type = hpf.FileName.Split('.');
                if (doclink != null)
                {
              
                    if (hfc.AllKeys[iCnt] == "profileimage")
                    {
                        ProfilePic = doclink;

                        profilePicType = hpf.ContentType;

                    }
                }

            }

            // Both lookups read the group's first stored row: its MemberID picks the branch below,
            // and its TotalMembers is the running count the next member number comes from.
            var oldid = db.GroupMembersDetails.Where(c => c.GroupID == data.GroupID).Select(c => c.MemberID).FirstOrDefault();
            var tottalmem = db.GroupMembersDetails.Where(c => c.GroupID == data.GroupID).Select(c => c.TotalMembers).FirstOrDefault();
            if (oldid != null)
            {
                groupidd = data.GroupID;
                // The member ID is the group ID, then up to four leading characters of the group
                // name, then the new count. Example: GroupID "G7", name "Youth Wing", stored count
                // 3 gives prefix "G7Yout", count 4 and ID "G7Yout4"; Math.Min keeps Substring in
                // range for names shorter than four characters.
                groupsubstring = data.GroupName.Substring(0, Math.Min(4, data.GroupName.Length));
                userid = groupidd + groupsubstring;
                newtotal =Convert.ToInt32(tottalmem)+1;
                uid = userid + newtotal;
                memberID = uid;
                // The incremented count is written back to that first row, which acts as the
                // group's counter, and saved before the new member row is added.
                var groupdetails = db.GroupMembersDetails.Where(c => c.GroupID == data.GroupID).FirstOrDefault();
                groupdetails.TotalMembers = newtotal;

                db.Entry(groupdetails).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();

            }
            else {
                // With no rows for the group, tottalmem is its default, Convert.ToInt32 turns it
                // into 0, and the first member gets count 1 and an ID ending in "1".
                groupidd = data.GroupID;
                groupsubstring = data.GroupName.Substring(0, Math.Min(4, data.GroupName.Length));
                userid = groupidd + groupsubstring;
                uid = userid + "1";
                newtotal =Convert.ToInt32(tottalmem)+ 1;
                memberID = uid;
            }

                
            string msg = "0";
            GroupMembersDetail userData = new GroupMembersDetail();
                
                    userData = new GroupMembersDetail()
                    {
                    Id = data.Id,
                    GroupID = data.GroupID,
                    GroupName= data.GroupName,
                    MemberName =data.MemberName,
                    PhoneNumber = data.PhoneNumber,
                    MemberImage = ProfilePic,
                    Pincode = data.Pincode,
                    Email = data.Email,
                 Address = data.Address,
                    Designation = data.Designation,

                    TotalMembers= newtotal,
                    AddedOn= DateTime.Now,
                    MemberID= memberID,
                    

               

            };
                    db.GroupMembersDetails.Add(userData);
                    db.SaveChanges();
                    msg = "1";


                
            
            return Ok(msg);
        }

        /// <summary>
        /// Returns copies of every member row whose GroupID equals id; only the listed fields are
        /// copied, so TotalMembers comes back at its default.
        /// </summary>
        public IHttpActionResult GetGroupMemberData(string id)
        {
            List<GroupMembersDetail> registrationMaster1 = new List<GroupMembersDetail>();
            List<GroupMembersDetail> registrationMaster = db.GroupMembersDetails.Where(c => c.GroupID == id).ToList();

            for (int i = 0; i < registrationMaster.Count; i++)
            {
                // Rows with a non-empty image link have that link downloaded first; both branches
                // copy the same fields.
                if (registrationMaster[i].MemberImage != null && registrationMaster[i].MemberImage != "")
                {
                                 byte[] outbytes = GetFile(registrationMaster[i].MemberImage);
                                 string documentextension = outbytes != null ? Convert.ToBase64String(outbytes) : null;

                    GroupMembersDetail registration = new GroupMembersDetail()
                    {

                        GroupID = registrationMaster[i].GroupID,
                        GroupName = registrationMaster[i].GroupName,
                        Id = registrationMaster[i].Id,
                        MemberID = registrationMaster[i].MemberID,
                        MemberName = registrationMaster[i].MemberName,
                        PhoneNumber = registrationMaster[i].PhoneNumber,
                        Address = registrationMaster[i].Address,
                        Pincode = registrationMaster[i].Pincode,
                        MemberImage = registrationMaster[i].MemberImage,
                        Designation = registrationMaster[i].Designation,
                        Email = registrationMaster[i].Email,              
                        AddedOn = registrationMaster[i].AddedOn               
                      
                    };
                

                if (registration != null)
                    {
                        registrationMaster1.Add(registration);
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    GroupMembersDetail registration = new GroupMembersDetail()
                    {

                        GroupID = registrationMaster[i].GroupID,
                        GroupName = registrationMaster[i].GroupName,
                        Id = registrationMaster[i].Id,
                        MemberID = registrationMaster[i].MemberID,
                        MemberName = registrationMaster[i].MemberName,
                        PhoneNumber = registrationMaster[i].PhoneNumber,
                        Address = registrationMaster[i].Address,
                        Pincode = registrationMaster[i].Pincode,
                        MemberImage = registrationMaster[i].MemberImage,
                        Designation = registrationMaster[i].Designation,
                        Email = registrationMaster[i].Email ,
                      AddedOn = registrationMaster[i].AddedOn,

                    };
                    if (registration != null)
                    {
                        registrationMaster1.Add(registration);
                    }
                    else
                    {
                        continue;
                    }

                }

            }



            return Ok(registrationMaster1);
        }

        /// <summary>
        /// Fetches bloblink with a GET and returns the body bytes, or null when anything throws,
        /// such as an invalid URL, a non-success status or a failed read.
        /// </summary>
        private static byte[] GetFile(string bloblink)
        {
            Stream stream = null;
            byte[] buffer;


            try
            {

                WebProxy myProxy = new WebProxy();



                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(bloblink);


                HttpWebResponse response = (HttpWebResponse)req.GetResponse();


                stream = response.GetResponseStream();

                using (BinaryReader br = new BinaryReader(stream))
                {
                    // ContentLength is -1 when the server sends no length; ReadBytes then throws
                    // and the catch returns null.
                    int len = (int)response.ContentLength;


                    buffer = br.ReadBytes(len);


                    br.Close();


                }
                stream.Close();
                response.Close();
            }
            catch (Exception)
            {

                buffer = null;

            }


            return buffer;

        }







        /// <summary>
        /// Creates a group from the request's fields, CommitteeID included, stamps LastUpdated and
        /// returns an empty 200; a failing save throws.
        /// </summary>
        public IHttpActionResult PostGroup(C_Groupcreation gdata)
        {
            C_Groupcreation group = new C_Groupcreation()
            {
                CommitteeID = gdata.CommitteeID,
                ActivityID = gdata.ActivityID,
                Subactivity = gdata.Subactivity,
                Committeename= gdata.Committeename,
                CommitteeDescription= gdata.CommitteeDescription,
                Purpose= gdata.Purpose,
                specialprogramme=gdata.specialprogramme,
                LastUpdated = DateTime.Now

            };
            db.C_Groupcreation.Add(group);
            db.SaveChanges();
            return Ok();
        }

    }
}

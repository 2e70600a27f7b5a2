/*
 * Backs a simple internal mail store: a user list for picking recipients, saving a message,
 * listing a user's sent, received and deleted mails, and soft-deleting by mail ID. Sender and
 * recipient IDs are stored as strings, so each list action converts the integer user ID from the
 * query string before filtering.
 */
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class MailSystemController : ApiController
    {
        private DortarioEntities db = new DortarioEntities();

        [HttpGet]
        public async Task<IHttpActionResult> GetAllUsersAngular()
        {
            List<A_U_Management> det1 = new List<A_U_Management>();
            List<A_U_Management> data = db.A_U_Management.OrderBy(x => x.FullName).ThenBy(x => x).ToList();

            for (int i = 0; i < data.Count; i++)
            {
                // Each output object holds only UserID and the UserName copied into FullName, so
                // clients reading FullName see the user name.
                A_U_Management aa = new A_U_Management();
                aa.FullName = data[i].UserName;
                aa.UserID = data[i].UserID;
                if (aa != null)
                {
                    det1.Add(aa);
                }

            }

            return Ok(det1);
        }

        public IHttpActionResult PostSaveMail(Mail_Master maildata)
        {
            // Server sets SentOn, IsSent, IsDeleted and Doclink; only sender, recipient, subject
            // and message are taken from the request.
            Mail_Master mm = new Mail_Master();
            mm.FromID = maildata.FromID;
            mm.ToID = maildata.ToID;
            mm.Subject = maildata.Subject;
            mm.Message = maildata.Message;
            mm.Doclink = null;
            mm.SentOn = DateTime.Now;
            mm.IsDeleted = false;
            mm.IsSent = true;
            db.Mail_Master.Add(mm);
            db.SaveChanges();
            return Ok("success");
        }


        //GetSentMAiils
        public IHttpActionResult GetSentMails([FromUri(Name = "id")] int id)
        {
            string idd = id.ToString();
            // Only mails this user sent that are not soft-deleted.
            var data = db.Mail_Master.Where(c => (c.FromID == idd && c.IsDeleted == false)).ToList();
            return Ok(data);
        }


        [HttpGet]
        //GetInboxDetails
        public IHttpActionResult InboxMails([FromUri(Name = "id")] int id)
        {
            string idd = id.ToString();
            // Covers both directions, mails the user sent or received, leaving out soft-deleted
            // ones.
            var x = db.Mail_Master.Where(c => (c.FromID == idd || c.ToID == idd) && c.IsDeleted == false).ToList();
            return Ok(x);
        }

        [HttpGet]
        public IHttpActionResult DeletedMailData([FromUri(Name = "id")] int id)
        {
            string idd = id.ToString();
            // Matches on FromID only, so a soft-deleted mail is listed here for its sender.
            var x = db.Mail_Master.Where(c => (c.FromID == idd && c.IsDeleted == true)).ToList();
            return Ok(x);
        }
        //soft-delete

        public IHttpActionResult GetDeleteMailData([FromUri(Name = "id")] int id)
        {
            // Soft delete: the row stays and is flagged with IsDeleted and DeletedOn, which drops
            // it from the sent and inbox lists and shows it in DeletedMailData; an unknown mail ID
            // returns "failure".
            Mail_Master cva = db.Mail_Master.Where(c => c.MailID == id).FirstOrDefault();
            if (cva == null)
            {
                return Ok("failure");
            }
            cva.DeletedOn = DateTime.Now;
            cva.IsDeleted = true;
            db.Entry(cva).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }
    }
}

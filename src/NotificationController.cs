/*
 * Exposes Web API actions that read and change two kinds of notification records through one
 * Entity Framework context held by the controller instance. Plain notifications are created
 * inactive, switched on and off by the two POST toggle actions, listed with a status label, and
 * deleted outright. Dynamic notifications are created active from uploaded files, then moved
 * through activation, deactivation with archiving, and soft deletion by GET actions keyed by id.
 * The list actions select rows by the IsActive, IsDeleted and IsArchived flags that those actions
 * set. Most actions report their outcome as a 200 response carrying a "success", "failure" or "1"
 * string.
 */
using BELVONIA.Api.ViewModels;
using BELVONIA.Api.ProcessComponents.DocumentRead;
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class NotificationController : ApiController
    {
        /// <summary>
        /// Every action queries and saves through this single context. Entities loaded in an action
        /// stay tracked by it until SaveChanges writes them.
        /// </summary>
        DortarioEntities db = new DortarioEntities();
        public IHttpActionResult GetNotificationsData()
        {
            // Returns every notification row with no filter, active and inactive alike.
            List<Notification> notificationList = db.Notifications.ToList();
            return Ok(notificationList);
        }

        public IHttpActionResult PostNotification(Notification notify)
        {
            // Only Id, TitleName and Details come from the request. IsActive is forced to false
            // whatever the caller sent, and AddedOn is the server's local time.
            Notification data = new Notification
            {
                Id = notify.Id,
                TitleName = notify.TitleName,
                Details = notify.Details,
                AddedOn = DateTime.Now,
                IsActive = false
            };
            db.Notifications.Add(data);
            db.SaveChanges();
            return Ok("success");
        }
        /// <summary>
        /// Request body for the enable and disable actions; only the id is bound.
        /// </summary>
        public class NotificationVerify
        {
            public int Id;
        }
        [HttpPost]
        public async Task<IHttpActionResult> PostenableNotification(NotificationVerify post)
        {
            try
            {
                // The IsActive == false filter means an id that is missing or already active
                // yields null. Nothing is saved, yet the response is still "1". Example: id 5
                // stored as active finds no match and is returned unchanged.
                var data = await Task.Run(() => db.Notifications.Where(c => c.Id == post.Id && c.IsActive == false).FirstOrDefault());
                if (data != null)
                {
                    data.IsActive = true;
                    // Marking the entry Modified makes SaveChangesAsync write the entity's columns
                    // as an update.
                    await Task.Run(() => db.Entry(data).State = EntityState.Modified);
                    await db.SaveChangesAsync();
                }
                return Ok("1");
            }
            catch (Exception e)
            {

                throw e;
            }


        }
        /// <summary>
        /// Sets only IsActive and leaves IsArchived and IsDeleted untouched. A previously archived,
        /// undeleted record therefore leaves the archive list, which requires IsActive false, and
        /// appears in GetDynamicNotificationss again.
        /// </summary>
        [HttpGet]
        public IHttpActionResult ActivateDynamicNotificationData([FromUri(Name = "id")]int id)
        {

            
            var notify = db.DynamicNotificationns.Where(c => c.Id == id).FirstOrDefault();
            if (notify != null)
            {
                notify.IsActive = true;                
                db.Entry(notify).State = EntityState.Modified;
                db.SaveChanges();
                return Ok("success");
            }
            return Ok("failure");
        }

        /// <summary>
        /// Deactivating also archives the record: IsActive false, IsArchived true and ArchivedOn
        /// stamped. Unless the row is deleted, this is the flag combination
        /// GetArchivedDynamicNotificationss selects.
        /// </summary>
        [HttpGet]
        public IHttpActionResult DeActivateDynamicNotificationData([FromUri(Name = "id")]int id)
        {
            
            var notify = db.DynamicNotificationns.Where(c => c.Id == id).FirstOrDefault();
            if (notify != null)
            {
                notify.IsActive = false;
                notify.IsArchived = true;
                notify.ArchivedOn = DateTime.Now;
                db.Entry(notify).State = EntityState.Modified;
                db.SaveChanges();
                return Ok("success");
            }
            return Ok("failure");
        }
        /// <summary>
        /// A soft delete: the row stays in the table, but IsDeleted true excludes it from every
        /// dynamic list action. IsActive is left as it was.
        /// </summary>
        [HttpGet]
        public IHttpActionResult GetDeleteDynamicNotificationData([FromUri(Name = "id")]int id)
        {
            
            var notify = db.DynamicNotificationns.Where(c => c.Id == id).FirstOrDefault();
            if (notify != null)
            {
                notify.DeletedOn = DateTime.Now;
                notify.IsDeleted = true;
                db.Entry(notify).State = EntityState.Modified;
                db.SaveChanges();
                return Ok("success");
            }
            return Ok("failure");
        }


        
        /// <summary>
        /// Unlike dynamic notifications, plain ones are physically removed. Find looks the row up
        /// by primary key, and "failure" is returned when no row has that key.
        /// </summary>
        public IHttpActionResult GetDeleteNotificationData([FromUri(Name = "id")]int id)
        {

            
            Notification notification = db.Notifications.Find(id);
            if (notification == null)
            {
                return Ok("failure");
            }

            db.Notifications.Remove(notification);
            db.SaveChanges();
            return Ok("success");
        }



        [HttpPost]
        public async Task<IHttpActionResult> PostdisableNotification(NotificationVerify post)
        {
            try
            {
                // The mirror of the enable action: only rows that are currently active match. A
                // missing or already inactive id saves nothing and still returns "1".
                var data = await Task.Run(() => db.Notifications.Where(c => c.Id == post.Id && c.IsActive == true).FirstOrDefault());
                if (data != null)
                {
                    data.IsActive = false;
                    await Task.Run(() => db.Entry(data).State = EntityState.Modified);
                    await db.SaveChangesAsync();
                }
                return Ok("1");
            }
            catch (Exception e)
            {

                throw e;
            }


        }
        public IHttpActionResult GetDynamicNotificationssNavbar()
        {
            List<DynamicNotificationVM> lstData = new List<DynamicNotificationVM>();
            // Uses the same filter as GetDynamicNotificationss but returns the raw entities, with
            // no view-model mapping or status label.
            List<DynamicNotificationn> lstDynamicData = db.DynamicNotificationns.Where(c => c.IsActive == true && c.IsDeleted == false).ToList();

            return Ok(lstDynamicData);
            
        }

        public IHttpActionResult GetNotificationss()
        {

            
            // The label names the action the UI toggle would perform. An active row gets "Disable"
            // and an inactive one gets "Enable".
            string status = "";
            List<Notification> lstData = db.Notifications.ToList();
            List<Notify> ListData = new List<Notify>();

            for (int i = 0; i < lstData.Count; i++)
            {
                try
                {


                    if (lstData[i].IsActive == true)
                    {
                        status = "Disable";
                    }
                    else if (lstData[i].IsActive == false)
                    {
                        status = "Enable";
                    }


                    // Copies each entity into a Notify view model and adds the computed label.
                    var item = new Notify()
                    {
                        Id = lstData[i].Id,
                        TitleName = lstData[i].TitleName,
                        Details = lstData[i].Details,
                        AddedOn = lstData[i].AddedOn,
                        IsActive = lstData[i].IsActive,
                        NotificationStatus = status
                    };

                    ListData.Add(item);
                }
                catch (Exception e)
                {

                    throw e;
                }
            }
            return Ok(ListData);
        }

        public IHttpActionResult GetDynamicNotificationss()
        {
            List<DynamicNotificationVM> lstData = new List<DynamicNotificationVM>();
            // Selects active, non-deleted rows. Because of this filter, each mapped row gets the
            // label "Make InActive".
            List<DynamicNotificationn> lstDynamicData = db.DynamicNotificationns.Where(c => c.IsActive == true && c.IsDeleted == false).ToList();
            if (lstDynamicData != null)
            {
                for (int i = 0; i < lstDynamicData.Count; i++)
                {
                    try
                    {
                        string status = "";
                        if (lstDynamicData[i].IsActive == true)
                        {
                            status = "Make InActive";
                        }
                        else
                        {
                            status = "Make Active";
                        }
                        // Maps to the view model the UI uses; IsArchived and ArchivedOn are not
                        // carried over.
                        var item = new DynamicNotificationVM()
                        {
                            Id = lstDynamicData[i].Id,
                            Title = lstDynamicData[i].Title,
                            BlobLink = lstDynamicData[i].BlobLink,
                            AddedOn = lstDynamicData[i].AddedOn,
                            DeletedOn = lstDynamicData[i].DeletedOn,
                            IsActive = lstDynamicData[i].IsActive,
                            Active = status
                        };
                        lstData.Add(item);
                    }
                    catch (Exception e)
                    {

                        throw e;
                    }
                }
                return Ok(lstData);
            }
            else
                return Ok(lstDynamicData);
        }

        public IHttpActionResult GetArchivedDynamicNotificationss()
        {
            List<DynamicNotificationVM> lstData = new List<DynamicNotificationVM>();
            // Selects rows that are inactive, archived and not deleted, the state left by
            // DeActivateDynamicNotificationData. Each mapped row here gets the label "Make
            // Active".
            List<DynamicNotificationn> lstDynamicData = db.DynamicNotificationns.Where(c => c.IsActive == false && c.IsDeleted == false && c.IsArchived==true).ToList();
            if (lstDynamicData != null)
            {
                for (int i = 0; i < lstDynamicData.Count; i++)
                {
                    try
                    {
                        string status = "";
                        if (lstDynamicData[i].IsActive == true)
                        {
                            status = "Make InActive";
                        }
                        else
                        {
                            status = "Make Active";
                        }
                        var item = new DynamicNotificationVM()
                        {
                            Id = lstDynamicData[i].Id,
                            Title = lstDynamicData[i].Title,
                            BlobLink = lstDynamicData[i].BlobLink,
                            AddedOn = lstDynamicData[i].AddedOn,
                            DeletedOn = lstDynamicData[i].DeletedOn,
                            IsActive = lstDynamicData[i].IsActive,
                            Active = status
                        };
                        lstData.Add(item);
                    }
                    catch (Exception e)
                    {

                        throw e;
                    }
                }
                return Ok(lstData);
            }
            else
                return Ok(lstDynamicData);
        }


        

        [HttpPost]
        public async Task<IHttpActionResult> Uploadnotificationdoc()
        {

            var httpRequest = HttpContext.Current.Request;
            // Title is read from the multipart form. Every file in this request becomes its own
            // record, and all of them share this title.
            var Title = httpRequest["Title"];
            var paymentnumber = httpRequest["PaymentNumber"];
            string doclink = "";
            var sPath = "";
            sPath = System.Web.Hosting.HostingEnvironment.MapPath("~/locker/");
            System.Web.HttpFileCollection hfc = System.Web.HttpContext.Current.Request.Files;
            for (int iCnt = 0; iCnt <= hfc.Count - 1; iCnt++)
            {
                System.Web.HttpPostedFile hpf = hfc[iCnt];
                // The document link stored on the record comes from BlobDocuments for this posted
                // file.
                doclink = BlobDocuments.GetDocumentorfileUri(hpf);
                byte[] fileData = null;
                using (var binaryReader = new System.IO.BinaryReader(hpf.InputStream))
                {
                    // Reads ContentLength bytes of the posted file's stream into memory.
                    fileData = binaryReader.ReadBytes(hpf.ContentLength);
                }
                try
                {


                    // New dynamic notifications start active, unarchived and undeleted, so they
                    // show in GetDynamicNotificationss and the navbar list straight away.
                    DynamicNotificationn upload = new DynamicNotificationn
                    {
                        Title = Title,
                        AddedOn = DateTime.Now,
                        BlobLink = doclink,
                        DeletedOn =null,
                        Id = 0,
                        IsActive = true,
                        IsDeleted = false,
                        IsArchived = false
                    };
                    db.DynamicNotificationns.Add(upload);                    
                }
                catch (Exception e)
                {

                    throw e;
                }
                // Saving inside the loop commits each file's row before the next file is handled.
                // If a later file fails, the rows already saved remain. With no files, nothing is
                // written and the action still returns 200.
                db.SaveChanges();

            }
            return Ok();
        }
    }
}

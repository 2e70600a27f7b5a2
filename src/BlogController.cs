/*
 * Reads, creates and deletes DynamicBlogs rows through the controller's own DortarioEntities
 * context, and SaveChanges commits each write straight away.
 */
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class BlogController : ApiController
    {
        private DortarioEntities db = new DortarioEntities();

        public IHttpActionResult GetBlogs()
        {

            List<DynamicBlog> activities = db.DynamicBlogs.ToList();

            return Ok(activities);
        }

        public IHttpActionResult GetBlogData([FromUri(Name = "id")] int id)
        {
            // FirstOrDefault gives null when no row has this id, and Ok then sends that null with
            // status 200.
            var activity = db.DynamicBlogs.Where(c => c.Id == id).FirstOrDefault();
            return Ok(activity);
        }

        [HttpPost]
        public IHttpActionResult PostBlog(DynamicBlog blog)
        {
            DynamicBlog activity = new DynamicBlog();
            activity.Id = blog.Id;
            activity.BlogTitle = blog.BlogTitle;
            activity.BlogContent = blog.BlogContent;
            // Stores the local server time as text in the current culture's format, so the stored
            // format can vary between servers.
            activity.CreatedOn = DateTime.Now.ToString();
            activity.Bloblink = null;
            activity.PdfByte = null;
            // Blogname is filled from the title, and any Blogname the client sent is not read.
            activity.Blogname = blog.BlogTitle;
            activity.DeletedOn = null;

            db.DynamicBlogs.Add(activity);
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult GetDeleteBlogData([FromUri(Name = "id")] int id)
        {
            var blog = db.DynamicBlogs.Find(id);
            db.DynamicBlogs.Remove(blog);
            db.SaveChanges();
            return Ok("success");
        }
    }
}

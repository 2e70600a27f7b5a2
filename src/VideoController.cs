/*
 * Manages video entries in the C_MP4 table. It lists them all or by Videolist value, adds one from
 * request fields, edits the name and blob link by id, and deletes by id. Writes report their
 * outcome as the string 1 or 0 inside a 200 response rather than through status codes.
 */
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class VideoController : ApiController
    {
        DortarioEntities db = new DortarioEntities();
        public IHttpActionResult GetAllVideoList()
        {
            List<C_MP4> v = db.C_MP4.ToList();
            return Ok(v);
        }

        [HttpPost]
        public async Task<IHttpActionResult> AddNewVideo()
        {
            try
            {
                // The ASP.NET request indexer searches the query string, form, cookies and server
                // variables; a field found nowhere yields null, which is stored as is.
                var request = HttpContext.Current.Request;

                var videoname = request["videoname"];
                var videobloblink = request["videobloblink"];

                C_MP4 data = new C_MP4();
                data.FileName = videoname;
                data.Bloblink = videobloblink;
                data.AddedOn = DateTime.Now;
                // New videos always get Videolist 1, the set GetVideoList returns.
                data.Videolist = 1;
                db.C_MP4.Add(data);
                db.SaveChanges();


                return Ok("1");
            }
            catch (Exception ex)
            {
                // Any failure, including one from SaveChanges, is reported only as 0, with no
                // detail.
                return Ok("0");
            }




        }

        [HttpPost]
        public async Task<IHttpActionResult> EditVideo()
        {
            try
            {
               
                var request = HttpContext.Current.Request;

                var eventname = request["videoname"];
                var eventdesc = request["videobloblink"];
                var id = request["id"];
                // Convert.ToInt32 turns a missing id into 0 and throws on non-numeric text. That
                // throw, like a null videodata when no row matches, ends in the catch and the
                // answer 0.
                int idd = Convert.ToInt32(id);

                C_MP4 videodata = db.C_MP4.Where(c => c.Id == idd).FirstOrDefault();
                videodata.FileName = eventname;
                videodata.Bloblink= eventdesc;
                // Marking the whole entity Modified makes SaveChangesAsync write every column, not
                // only the two just assigned.
                await Task.Run(() => db.Entry(videodata).State = System.Data.Entity.EntityState.Modified);
                await db.SaveChangesAsync();



                return Ok("1");

            }
            catch (Exception ex)
            {
                return Ok("0");
            }




        }

        [HttpGet]
        public async Task<IHttpActionResult> GetDeleteVideo([FromUri] int id)
        {

            try
            {
                // When no row matches, Remove is given null; the exception that follows is caught
                // and reported as 0.
                C_MP4 data = db.C_MP4.Where(c => c.Id== id).FirstOrDefault();
                db.C_MP4.Remove(data);
                db.SaveChanges();
                return Ok("1");
            }
            catch (Exception ex)
            {

                return Ok("0");
            }



        }

        public IHttpActionResult GetVideoListThree()
        {
            // GetVideoListThree selects Videolist value 2, while GetVideoListTwo below selects
            // value 3.
            List<C_MP4> s = db.C_MP4.Where(c => c.Videolist == 2).ToList();
            return Ok(s);
        }

        public IHttpActionResult GetVideoListTwo()
        {
            List<C_MP4> s = db.C_MP4.Where(c => c.Videolist == 3).ToList();
            return Ok(s);
        }

        public IHttpActionResult GetVideoList()
        {
            List<C_MP4> s = db.C_MP4.Where(c => c.Videolist == 1).ToList();
            return Ok(s);
        }



    }
}

/*
 * Serves MP3 playlists by number, with each action filtering C_MP3 on one fixed Playlist value
 * from 1 to 5 and returning the matching rows as a list. None of the actions take parameters.
 */
using BELVONIA.Dal.DataModel;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class BhajanMusicController : ApiController
    {
        private DortarioEntities db = new DortarioEntities();

        public IHttpActionResult GetPlaylistOne()
        {
            // ToList runs the query here, so the rows are loaded before the response is built, and
            // an empty playlist yields an empty list rather than an error.
            List<C_MP3> activities = db.C_MP3.Where(c => c.Playlist == 1).ToList();
            return Ok(activities);
        }

        public IHttpActionResult GetPlaylistTwo()
        {
            List<C_MP3> activities = db.C_MP3.Where(c => c.Playlist == 2).ToList();
            return Ok(activities);
        }
        public IHttpActionResult GetPlaylistThree()
        {
            List<C_MP3> activities = db.C_MP3.Where(c => c.Playlist == 3).ToList();
            return Ok(activities);
        }

        public IHttpActionResult GetPlaylistFour()
        {
            List<C_MP3> activities = db.C_MP3.Where(c => c.Playlist == 4).ToList();
            return Ok(activities);
        }
        public IHttpActionResult GetPlaylistFive()
        {
            List<C_MP3> activities = db.C_MP3.Where(c => c.Playlist == 5).ToList();
            return Ok(activities);
        }

    }
}

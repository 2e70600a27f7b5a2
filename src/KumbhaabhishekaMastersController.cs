/*
 * Provides create, read, update and delete endpoints over Entity Framework for seven lookup
 * tables: Nakshatras, Pakshas, Masas, Rashis, Sevas, Tithis and PrasadaSents. Each region repeats
 * the same pattern, and every action works through the one context field. Reads hand back the
 * whole table as a query. Updates load the stored row by its ID and copy only its name column.
 * Inserts build a fresh entity with a server-set CreatedOn, and deletes look the row up by key and
 * remove it. Each write action commits at once with SaveChanges and answers with the plain string
 * "success".
 */
using BELVONIA.Dal.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.UI;

namespace BELVONIA.Api.WebControllers
{
    public class KumbhaabhishekaMastersController : ApiController
    {
        /// <summary>
        /// One context per controller instance, shared by every action below; Web API creates a new
        /// controller for each request, so tracked entities and pending changes do not carry from
        /// one request to the next.
        /// </summary>
        private DortarioEntities db = new DortarioEntities();
        
        #region NAKSHTRAS

        //--------------get-all-member-data--------------|        
        public IQueryable<Nakshatra> GetNakshatras()
        {
            // Returned as IQueryable, so the database query runs when the formatter enumerates it
            // while writing the response, and it yields every row of the table unfiltered.
            return db.Nakshatras;
        }

        //--------------update-member-data--------------| 
        public IHttpActionResult UpdateNakshatras(Nakshatra nakshatra)
        {
            // The stored row is loaded and only NakshatraName is copied onto it, so any other
            // fields in the request body, CreatedOn included, leave the stored values untouched.
            Nakshatra n = db.Nakshatras.Where(c => c.NakshtraID == nakshatra.NakshtraID).FirstOrDefault();
            n.NakshatraName = nakshatra.NakshatraName;
            // The entity is already tracked after the query, so the name change alone would be
            // saved; setting Modified marks every column for update, writing the unchanged ones
            // back with their loaded values.
            db.Entry(n).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }

        //--------------save-member-data--------------|
        public IHttpActionResult PostNakshatras(Nakshatra caste)
        {
            // A new entity is built rather than adding the posted one, so only the ID and name
            // come from the client and CreatedOn always takes the server's local clock; posting ID
            // 5 with a name inserts row 5 stamped with the current local time.
            Nakshatra cas = new Nakshatra();
            cas.NakshtraID = caste.NakshtraID;
            cas.NakshatraName = caste.NakshatraName;
            cas.CreatedOn = DateTime.Now;
            db.Nakshatras.Add(cas);
            db.SaveChanges();
            return Ok("success");
        }

        /// <summary>
        /// Deletion is reached through a GET-named action with the key read from the query string
        /// parameter "id"; Find checks entities the context already tracks before querying the
        /// database.
        /// </summary>
        public IHttpActionResult GetDeletenakshatraData([FromUri(Name = "id")] int id)
        {
            Nakshatra nakshatra = db.Nakshatras.Find(id);
            db.Nakshatras.Remove(nakshatra);
            db.SaveChanges();
            return Ok("success");
        }
        #endregion

        #region PAKSHAS

        //--------------get-all-member-data--------------|        
        public IQueryable<Paksha> GetPakshas()
        {
            return db.Pakshas;
        }

        //--------------update-member-data--------------| 
        public IHttpActionResult UpdatePakshas(Paksha paksha)
        {
            // Same load, copy and save steps as for Nakshatras: only PakshaName is taken from the
            // request, matched on PakshaID.
            Paksha pak = db.Pakshas.Where(c => c.PakshaID == paksha.PakshaID).FirstOrDefault();
            pak.PakshaName = paksha.PakshaName;
            db.Entry(pak).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }
        //--------------save-member-data--------------|
        public IHttpActionResult PostPakshas(Paksha caste)
        {
            // Only PakshaID and PakshaName come from the request; CreatedOn is stamped here with
            // server local time.
            Paksha cas = new Paksha();
            cas.PakshaID = caste.PakshaID;
            cas.PakshaName = caste.PakshaName;
            cas.CreatedOn = DateTime.Now;
            db.Pakshas.Add(cas);
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult GetDeletepakshaData([FromUri(Name = "id")] int id)
        {
            // Key comes from the "id" query parameter; Find then Remove, committed by SaveChanges.
            Paksha paksha = db.Pakshas.Find(id);
            db.Pakshas.Remove(paksha);
            db.SaveChanges();
            return Ok("success");
        }
        #endregion

        #region
        // M A S A
        //--------------get-all-member-data--------------|        
        public IQueryable<Masa> GetMasa()
        {
            return db.Masas;
        }

        //--------------update-member-data--------------| 
        public IHttpActionResult UpdateMasa(Masa masa)
        {
            // Matched on MasaID; only MasaName is copied onto the loaded row before all columns
            // are marked modified.
            Masa mass = db.Masas.Where(c => c.MasaID == masa.MasaID).FirstOrDefault();
            mass.MasaName = masa.MasaName;
            db.Entry(mass).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }
        //--------------save-member-data--------------|
        public IHttpActionResult PostMasa(Masa masa)
        {
            // A fresh Masa receives the client's ID and name plus a server-side CreatedOn; other
            // posted fields are dropped.
            Masa cas = new Masa();
            cas.MasaID = masa.MasaID;
            cas.MasaName = masa.MasaName;
            cas.CreatedOn = DateTime.Now;
            db.Masas.Add(cas);
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult GetDeleteMasaData([FromUri(Name = "id")] int id)
        {
            // Primary-key lookup from the "id" query parameter, then removal and commit in the
            // same request.
            Masa masa = db.Masas.Find(id);
            db.Masas.Remove(masa);
            db.SaveChanges();
            return Ok("success");
        }
        #endregion

        #region
        // R A S H I
        //--------------get-all-member-data--------------|        
        public IQueryable<Rashi> GetRashi()
        {
            return db.Rashis;
        }

        //--------------update-member-data--------------| 
        public IHttpActionResult UpdateRashi(Rashi rashi)
        {
            // Matched on RashiID; RashiName is the only value taken from the request.
            Rashi m = db.Rashis.Where(c => c.RashiID == rashi.RashiID).FirstOrDefault();
            m.RashiName = rashi.RashiName;
            db.Entry(m).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }
        //--------------save-member-data--------------|
        public IHttpActionResult PostRashi(Rashi masa)
        {
            // Client supplies RashiID and RashiName; CreatedOn is set from the server clock.
            Rashi cas = new Rashi();
            cas.RashiID = masa.RashiID;
            cas.RashiName = masa.RashiName;
            cas.CreatedOn = DateTime.Now;
            db.Rashis.Add(cas);
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult GetDeleteRashiData([FromUri(Name = "id")] int id)
        {
            // Same GET-based delete by key as the other tables.
            Rashi rashi = db.Rashis.Find(id);
            db.Rashis.Remove(rashi);
            db.SaveChanges();
            return Ok("success");
        }
        #endregion

        #region
        // S E V A
        //--------------get-all-member-data--------------|        
        public IQueryable<Seva> GetSeva()
        {
            return db.Sevas;
        }

        //--------------update-member-data--------------| 
        public IHttpActionResult UpdateSeva(Seva rashi)
        {
            // Matched on SevaID; only SevaName is copied onto the tracked row.
            Seva m = db.Sevas.Where(c => c.SevaID == rashi.SevaID).FirstOrDefault();
            m.SevaName = rashi.SevaName;
            db.Entry(m).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }
        //--------------save-member-data--------------|
        public IHttpActionResult PostSeva(Seva masa)
        {
            // New Seva gets the posted ID and name and a server-side CreatedOn.
            Seva cas = new Seva();
            cas.SevaID = masa.SevaID;
            cas.SevaName = masa.SevaName;
            cas.CreatedOn = DateTime.Now;
            db.Sevas.Add(cas);
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult GetDeleteSevaData([FromUri(Name = "id")] int id)
        {
            // Removes the Seva whose key equals the "id" query parameter.
            Seva seva = db.Sevas.Find(id);
            db.Sevas.Remove(seva);
            db.SaveChanges();
            return Ok("success");
        }
        #endregion

        #region
        // T I T H I
        //--------------get-all-member-data--------------|        
        public IQueryable<Tithi> GetTithi()
        {
            return db.Tithis;
        }

        //--------------update-member-data--------------| 
        public IHttpActionResult UpdateTithi(Tithi rashi)
        {
            // Matched on TithiID; only TithiName changes.
            Tithi m = db.Tithis.Where(c => c.TithiID == rashi.TithiID).FirstOrDefault();
            m.TithiName = rashi.TithiName;
            db.Entry(m).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }
        //--------------save-member-data--------------|
        public IHttpActionResult PostTithi(Tithi masa)
        {
            // New Tithi keeps the posted ID and name; CreatedOn is stamped here.
            Tithi cas = new Tithi();
            cas.TithiID = masa.TithiID;
            cas.TithiName = masa.TithiName;
            cas.CreatedOn = DateTime.Now;
            db.Tithis.Add(cas);
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult GetDeleteTithiData([FromUri(Name = "id")] int id)
        {
            // Key from the "id" query parameter; Find, Remove, then SaveChanges.
            Tithi tithi = db.Tithis.Find(id);
            db.Tithis.Remove(tithi);
            db.SaveChanges();
            return Ok("success");
        }
        #endregion

        #region
        // PRASADA SENT
        //--------------get-all-member-data--------------|        
        public IQueryable<PrasadaSent> GetPrasadaSent()
        {
            return db.PrasadaSents;
        }

        //--------------update-member-data--------------| 
        public IHttpActionResult UpdatePrasadaSent(PrasadaSent rashi)
        {
            // Matched on PrasadaSentID; only PrasadaSentName is copied from the request.
            PrasadaSent m = db.PrasadaSents.Where(c => c.PrasadaSentID == rashi.PrasadaSentID).FirstOrDefault();
            m.PrasadaSentName = rashi.PrasadaSentName;
            db.Entry(m).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }
        //--------------save-member-data--------------|
        public IHttpActionResult PostPrasadaSent(PrasadaSent masa)
        {
            // New PrasadaSent takes the posted ID and name, with CreatedOn from the server clock.
            PrasadaSent cas = new PrasadaSent();
            cas.PrasadaSentID = masa.PrasadaSentID;
            cas.PrasadaSentName = masa.PrasadaSentName;
            cas.CreatedOn = DateTime.Now;
            db.PrasadaSents.Add(cas);
            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult GetDeletePrasadaSentData([FromUri(Name = "id")] int id)
        {
            // Last delete action, following the same Find, Remove and commit steps.
            PrasadaSent prasadaSent = db.PrasadaSents.Find(id);
            db.PrasadaSents.Remove(prasadaSent);
            db.SaveChanges();
            return Ok("success");
        }
        #endregion
    }
}

/*
 * Serves city records over Web API: it lists every city with its state and country names filled
 * in, lists the cities of one state, and adds, deletes and updates a city. Every action uses the
 * controller's one database context field. Each write is committed with a single SaveChanges call,
 * and the reply is the plain string "success".
 */
using BELVONIA.Api.ViewModels;
using BELVONIA.Dal.DataModel;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class CityController : ApiController
    {
        /// <summary>
        /// One context per controller instance, shared by every action handled by that instance.
        /// </summary>
        DortarioEntities db = new DortarioEntities();


        [HttpGet]
        public IHttpActionResult GetCityAngular()
        {
            List<CityVM> CityList = new List<CityVM>();
            // Loads all cities into memory first, so the loop below can run further queries
            // against the same context for each row.
            List<C_City> cityData = db.C_City.ToList();
            if (cityData != null)
            {
                for (int i = 0; i < cityData.Count; i++)
                {
                    int? stateid = cityData[i].CityStateID;
                    // Runs one extra query per city for the state name and one for the country
                    // name; FirstOrDefault yields null when no row matches, so an unknown ID
                    // leaves StateName or CountryName null instead of failing.
                    string stateName = db.C_State.Where(c => c.StateID == stateid).Select(c => c.StateName).FirstOrDefault();
                    int? countryid = cityData[i].CityCntID;
                    string CntName = db.C_Country.Where(c => c.CntID == countryid).Select(c => c.CntName).FirstOrDefault();
                    CityVM obj = new CityVM
                    {
                        CityCntID = cityData[i].CityCntID,
                        CityName = cityData[i].CityName,
                        CityID = cityData[i].CityID,
                        CityStateID = cityData[i].CityStateID,
                        StateName = stateName,
                        CountryName = CntName
                    };

                    CityList.Add(obj);
                }


            }

            return Ok(CityList);
        }


        public IHttpActionResult GetCities(int id)
        {
            List<CityVM> cityList = new List<CityVM>();
            // Returns the C_City entities themselves rather than CityVM objects, so no state or
            // country names are added here.
            List<C_City> CityData = db.C_City.Where(c => c.CityStateID == id).ToList();
            return Ok(CityData);
        }



        public IHttpActionResult PostCityAngular(C_City city)
        {
            // Only these four fields are copied onto a fresh entity, so any other properties in
            // the posted body are not stored; CityID comes from the caller.
            C_City cityObj = new C_City
            {
                CityID = city.CityID,
                CityName = city.CityName,
                CityCntID = city.CityCntID,
                CityStateID = city.CityStateID,
            };
            db.C_City.Add(cityObj);
            db.SaveChanges();

            return Ok("success");
        }
        

        public IHttpActionResult GetDeleteCityData([FromUri(Name = "id")] int id)
        {
            // Find looks up by primary key and checks entities the context already tracks before
            // querying.
            var delete = db.C_City.Find(id);
            db.C_City.Remove(delete);


            db.SaveChanges();
            return Ok("success");
        }

        public IHttpActionResult UpdateCityAngular(C_City city)
        {
            C_City cityDataToBeUpdate = db.C_City.Where(c => c.CityID == city.CityID).FirstOrDefault();
            cityDataToBeUpdate.CityID = city.CityID;
            cityDataToBeUpdate.CityName = city.CityName;
            cityDataToBeUpdate.CityCntID = city.CityCntID;
            cityDataToBeUpdate.CityStateID = city.CityStateID;
            // Marking the entity Modified makes SaveChanges write every mapped column, not just
            // the ones that changed; CityID is set to the value it was found by.
            db.Entry(cityDataToBeUpdate).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return Ok("success");
        }
    }
}

/*
 * Lists the paid online donations that have a non-empty transaction status, newest Id first,
 * returned straight from the OnlineDonations table.
 */
using BELVONIA.Api.ViewModels;
using BELVONIA.Dal.DataModel;
using Newtonsoft.Json;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class ReceiptController : ApiController
    {
        DortarioEntities db = new DortarioEntities();

        #region GET API

        /// <summary>
        /// Has no attribute and takes no arguments; Web API maps it to GET through its Get prefix.
        /// </summary>
        public IHttpActionResult GetTrancDetails1()
        {
            var tems = db.OnlineDonations.Where(c => c.TransactionStatus != "" && c.IsPaid == true).OrderByDescending(c=>c.Id).ToList();
            return Ok(tems);
        }
        #endregion
    }    
}

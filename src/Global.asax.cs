/*
 * Starts the Web API application. It routes requests under api/ to a controller and action, with
 * an optional id, and then installs the font resolver that PdfSharp uses.
 */
using BELVONIA.Api.Classes;
using PdfSharp.Fonts;
using System.Web.Http;

namespace BELVONIA.Api
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(config =>
            {
                config.Routes.MapHttpRoute(
                    name: "DefaultApi",
                    routeTemplate: "api/{controller}/{action}/{id}",
                    defaults: new { id = RouteParameter.Optional }
                );
            });
            GlobalFontSettings.FontResolver = new FontResolver();
        }
    }
}

/*
 * At startup, registers the Web API configuration, then an MVC route {controller}/{action}/{id}
 * that defaults to Home/Index with an optional id.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace SolraTo
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            RouteTable.Routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}

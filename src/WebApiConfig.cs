/*
 * Makes Web API answer browser text/html requests with JSON. It then registers attribute routes,
 * followed by three convention routes that are tried in the order they are added.
 */
using System.Web;
using System.Web.Http;

namespace SolraTo
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Configuración y servicios de Web API
            config.Formatters.JsonFormatter.SupportedMediaTypes.Add(new System.Net.Http.Headers.MediaTypeHeaderValue("text/html"));

            // Rutas de Web API
            config.MapHttpAttributeRoutes();

            // This route is tried first. Its constraint needs the third segment to start with a
            // letter or underscore, so a segment starting with a digit falls through to the fecha
            // routes.
            config.Routes.MapHttpRoute(
                name: "Actualiza",
                routeTemplate: "api/{controller}/{action}/{registro}",
                defaults: new { registro = RouteParameter.Optional },
                constraints: new { action = @"[A-Za-z_]\w*" }
            );
            config.Routes.MapHttpRoute(
                name: "LecturasDiariasRfc",
                routeTemplate: "api/{controller}/{fecha}/{rfc}",
                defaults: new { fecha = RouteParameter.Optional, rfc = RouteParameter.Optional }
            );
            // Only URLs carrying a fifth, nsm segment reach this route, because shorter ones match
            // the earlier routes.
            config.Routes.MapHttpRoute(
                name: "LecturasDiariasRfcNsm",
                routeTemplate: "api/{controller}/{fecha}/{rfc}/{nsm}",
                defaults: new { fecha = RouteParameter.Optional, nsm = RouteParameter.Optional }
            );
        }
    }
}

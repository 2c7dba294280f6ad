/*
 * Returns daily readings for a fecha, optionally narrowed by rfc and then by nsm, with each
 * overload passing its values straight to the matching LecturasDAO query. Web API picks the
 * overload whose parameters all bind from the route or query string.
 */
using SolraTo.DAOs;
using SolraTo.Models;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

namespace SolraTo.Controllers
{
    public class LecturasDiariasController : ApiController
    {

        public List<GARVOTIA_Lecturas_diarias> Get(string fecha)
        {
            LecturasDAO dao = new LecturasDAO();
            return dao.listaFechaJson(fecha);
        }

        public List<GARVOTIA_Lecturas_diarias> Get(string fecha,string rfc)
        {
            LecturasDAO dao = new LecturasDAO();
            return dao.listaFechaRfcJson(fecha,rfc);
        }

        public List<GARVOTIA_Lecturas_diarias> Get(string fecha, string rfc, string nsm)
        {
            LecturasDAO dao = new LecturasDAO();
            return dao.listaFechaRfcNsmJson(fecha, rfc, nsm);
        }
    }
}

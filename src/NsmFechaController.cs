/*
 * Serves reading lists for one nsm through LecturasDAO, filtered by a date range, by rfc plus a
 * date range, or ordered by orden. Web API chooses the overload from the parameter names present
 * in the request, and each call creates a new DAO.
 */
using SolraTo.DAOs;
using SolraTo.Models;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

namespace SolraTo.Controllers
{
    public class NsmFechaController : ApiController
    {
        public List<GARVOTIA_Lecturas> Get(string nsm, string fec_ini, string fec_fin)
        {
            var obj = new LecturasDAO();
            return obj.listaNsmFecIniFecFinJson(nsm, fec_ini, fec_fin);
        }

        public List<GARVOTIA_Lecturas> Get(string nsm, string rfc, string fec_ini, string fec_fin)
        {
            var obj = new LecturasDAO();
            return obj.listaNsmRfcFecIniFecFinJson(nsm, rfc, fec_ini, fec_fin);
        }

        public List<GARVOTIA_Lecturas> Get(string nsm, string orden)
        {
            var obj = new LecturasDAO();
            return obj.listaNsmJson(nsm, orden);
        }
    }
}

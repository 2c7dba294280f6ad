/*
 * Offers GET lookups that delegate to LecturasDAO: one by meter that returns RFC records, and two
 * by date range, optionally narrowed by rfc, that return readings. Each call creates its own DAO,
 * so nothing is kept between requests.
 */
using SolraTo.DAOs;
using SolraTo.Models;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

namespace SolraTo.Controllers
{
    public class NsmController : ApiController
    {
        //por medidor
        public List<GARVOTIA_Rfcs> Get(string Medidor)
        {
            var obj = new LecturasDAO();
            return obj.listaNsmJSON(Medidor);
        }

        //por fecha
        public List<GARVOTIA_Lecturas> Get(string fec_ini, string fec_fin)
        {
            var obj = new LecturasDAO();
            return obj.listaFecIniFecFinJson(fec_ini, fec_fin);
        }

        //por rfc y fecha
        public List<GARVOTIA_Lecturas> Get(string rfc, string fec_ini, string fec_fin)
        {
            var obj = new LecturasDAO();
            return obj.listaRfcFecIniFecFinJson(rfc, fec_ini, fec_fin);
        }
    }
}

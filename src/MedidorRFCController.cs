/*
 * Exposes GET endpoints that each build a fresh LecturasDAO and return its list unchanged. Web API
 * picks the overload whose parameter names match the request, so nsm with fec_ini and fec_fin
 * yields readings, while rfc, or nsm with rfc, yields RFC records.
 */
using SolraTo.DAOs;
using SolraTo.Models;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

namespace SolraTo.Controllers
{
    public class MedidorRFCController : ApiController
    {
        //lecturas por nsm
        public List<GARVOTIA_Lecturas> Get(string nsm, string fec_ini, string fec_fin)
        {
            var obj = new LecturasDAO();
            return obj.listaPorNSMJson(nsm, fec_ini, fec_fin);
        }

        //todos los rfc
        public List<GARVOTIA_Rfcs> Get()
        {
            var obj = new LecturasDAO();
            return obj.listaTodosRFCJson();
        }

        //por rfc
        public List<GARVOTIA_Rfcs> Get(string rfc)
        {
            var obj = new LecturasDAO();
            return obj.listaRFCJson(rfc);
        }

        //por rfc y nsm
        public List<GARVOTIA_Rfcs> Get(string nsm, string rfc)
        {
            var obj = new LecturasDAO();
            return obj.listaRFCNSMJson(nsm, rfc);
        }
    }
}

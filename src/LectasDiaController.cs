/*
 * For one fecha, returns the validated-minus-cancelled count from each of two sources (Nsm and
 * Etl) and the gap between those two net counts.
 */
using SolraTo.DAOs;
using SolraTo.Models;
using System.Web;
using System.Web.Http;

namespace SolraTo.Controllers
{
    public class LectasDiaController : ApiController
    {
        public IHttpActionResult Get(string fecha)
        {
            LecturasDAO dao = new LecturasDAO();
            int validadasNsm = dao.listaConteoNsmValidadas_JSON(fecha);
            int canceladasNsm = dao.listaConteoNsmCanceladas_JSON(fecha);
            int validadasEtl = dao.listaConteoLectasValidadas_JSON(fecha);
            int canceladasEtl = dao.listaConteoLectasCanceladas_JSON(fecha);

            int difNsm = validadasNsm - canceladasNsm;
            int difEtl = validadasEtl - canceladasEtl;


            // This equals difNsm minus difEtl. For example, 10 validated and 2 cancelled for Nsm
            // against 9 and 3 for Etl gives a1 8, a2 6 and a3 2.
            int diferencias = (validadasNsm - canceladasNsm) - (validadasEtl - canceladasEtl);
            return Ok(new
            {
                a1 = difNsm,
                a2 = difEtl,
                a3 = diferencias
            });
        }
    }
}

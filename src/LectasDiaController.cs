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
            int validadasNsm = dao.listaConteoNsm1_JSON(fecha);
            int canceladasNsm = dao.listaConteoNsm2_JSON(fecha);
            int validadasEtl = dao.listaConteoLectas1_JSON(fecha);
            int canceladasEtl = dao.listaConteoLectas2_JSON(fecha);

            int validadasDif = validadasNsm - canceladasNsm;
            int CanceladasDif = validadasEtl - canceladasEtl;


            int diferencias = (validadasNsm - canceladasNsm) - (validadasEtl - canceladasEtl);
            return Ok(new
            {
                a1 = (int)(validadasDif),
                a2 = (int)(CanceladasDif),
                a3 = (int)(diferencias)
            });
        }
    }
}

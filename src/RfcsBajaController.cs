/*
 * Marks an RFC record as withdrawn from a posted body by updating only its group, notes and
 * withdrawal date for the matching id, leaving every other column as stored. A null body is
 * rejected with 400, and database errors become a 500 carrying the exception.
 */
using SolraTo.Models;
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Configuration;
using System.Web.Http;

namespace SolraTo.Controllers
{
    public class RfcsBajaController : ApiController
    {
        [HttpPost]
        public IHttpActionResult BajaRfc([FromBody]GARVOTIA_Rfcs registro)
        {


            if (registro == null)
            {
                return BadRequest("El objeto de registro es nulo");
            }

            string StrCon = System.Configuration.ConfigurationManager.ConnectionStrings["GARVOTIA_DB"].ConnectionString;

            //Hacemos la consulta
            string sql = "Update Garvotia_Rfcs set grupo = @Valor2, notas = @Valor3, fecha_baja = @Valor4  where id = @Valor1";

            using (SqlConnection conectar = new SqlConnection(StrCon))
            {
                SqlCommand cmd = new SqlCommand(sql, conectar);

                cmd.Parameters.AddWithValue("@Valor1", registro.id);
                cmd.Parameters.AddWithValue("@Valor2", registro.Grupo);
                // Null notes or fecha_baja are mapped to DBNull, so those columns can be cleared
                // to SQL NULL.
                cmd.Parameters.AddWithValue("@Valor3", (object)registro.notas ?? DBNull.Value);

                cmd.Parameters.AddWithValue("@Valor4", (object)registro.fecha_baja ?? DBNull.Value);
                

                try
                {
                    conectar.Open();
                    // The affected row count is ignored, so a body whose id matches no record
                    // still gets the success message.
                    cmd.ExecuteNonQuery();
                    return Ok("Registro actualizado correctamente");
                }
                catch (Exception ex)
                {
                    return InternalServerError(ex);
                }
            }

           
        }
    }
}

/*
 * Receives a GARVOTIA_Rfcs record in a POST body and overwrites Grupo, notas, fecha_baja and
 * id_estado on the GARVOTIA_Rfcs rows whose Medidor equals the record's Medidor. The connection
 * string is read from the GARVOTIA_DB entry, and every value is passed as a SQL parameter.
 */
using SolraTo.Models;
using System;
using System.Web;
using System.Web.Http;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.UI;

namespace SolraTo.Controllers
{
    public class GrupoBABisController : ApiController
    {

        [HttpPost]
        public IHttpActionResult ActualizaGrupo([FromBody] GARVOTIA_Rfcs registro)
        {
            if (registro == null)
            {
                return BadRequest("El objeto de registro es nulo");
            }
            String conStr = ConfigurationManager.ConnectionStrings["GARVOTIA_DB"].ConnectionString;

            string query = "Update GARVOTIA_Rfcs Set Grupo = @Valor2, notas = @valor3, fecha_baja = @valor4, id_estado = @valor5 where Medidor = @Valor1";

            using (SqlConnection connection = new SqlConnection(conStr))
            {
                SqlCommand command = new SqlCommand(query, connection);
                command.Parameters.AddWithValue("@Valor1", registro.Medidor);
                command.Parameters.AddWithValue("@Valor2", registro.Grupo);
                // Null notas or fecha_baja must become DBNull.Value, because ADO.NET treats a
                // parameter holding null as not supplied and the command would fail.
                command.Parameters.AddWithValue("@Valor3", (object)registro.notas ?? DBNull.Value);
                command.Parameters.AddWithValue("@Valor4", (object)registro.fecha_baja ?? DBNull.Value);
                command.Parameters.AddWithValue("@Valor5", registro.id_estado);
                try
                {
                    connection.Open();
                    // The affected-row count is not read, so a Medidor that matches no row still
                    // returns Ok.
                    command.ExecuteNonQuery();
                    connection.Close();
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

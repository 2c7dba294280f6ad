/*
 * Exposes GARVOTIA_GrupoBA data. GET returns the list built by LecturasDAO, and POST removes the
 * row whose id matches the posted record. The POST action opens its own connection from the
 * GARVOTIA_DB connection string and reports any database exception as HTTP 500.
 */
using SolraTo.DAOs;
using SolraTo.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Configuration;
using System.Data.SqlClient;

namespace SolraTo.Controllers
{
    public class GrupoBAController : ApiController
    {

        public List<GARVOTIA_GrupoBA> Get()
        {
            LecturasDAO dao = new LecturasDAO();
            return dao.listaGrupoBAJSON();
        }

        [HttpPost]
        public IHttpActionResult ActualizaGrupo([FromBody] GARVOTIA_GrupoBA registro)
        {
            if (registro == null)
            {
                return BadRequest("El objeto de registro es nulo");
            }
            String conStr = ConfigurationManager.ConnectionStrings["GARVOTIA_DB"].ConnectionString;

            // Only registro.id is used, and the row is deleted; the reply text is the same one the
            // Rfcs update action sends.
            string query = "Delete from GARVOTIA_GrupoBA where id = @Valor1";

            using (SqlConnection connection = new SqlConnection(conStr))
            {
                SqlCommand command = new SqlCommand(query, connection);
                command.Parameters.AddWithValue("@Valor1", registro.id);
                try
                {
                    connection.Open();
                    command.ExecuteNonQuery();
                    connection.Close();
                    // Ok is returned whether or not a row with that id existed.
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

/*
 * Reads RFC records through LecturasDAO, either all of them, by id, or by group, and inserts new
 * ones from a posted body. Web API picks the Get overload whose parameters match the names
 * supplied in the request. The insert opens its own connection and returns Ok, or a 500 with the
 * caught exception.
 */
using SolraTo.DAOs;
using SolraTo.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Configuration;
using System.Web.Http;

namespace SolraTo.Controllers
{
    public class RfcsController : ApiController
    {

       

        public List<GARVOTIA_Rfcs> Get()
        {
            var obj = new LecturasDAO();
            return obj.listaRfcsJSON();
        }

        public List<GARVOTIA_Rfcs> Get(int id)
        {
            var obj = new LecturasDAO();
            return obj.listaRfcsIdJSON(id);
        }

        public List<GARVOTIA_Rfcs> Get(string grupo)
        {
            var obj = new LecturasDAO();
            return obj.listaRfcsGrupoJSON(grupo);
        }

        [HttpPost]
        public IHttpActionResult InsertarRfc([FromBody]GARVOTIA_Rfcs registro)
        {


            // Rejects a null body with 400 before any database work.
            if (registro == null)
            {
                return BadRequest("El objeto de registro es nulo");
            }

            string StrCon = System.Configuration.ConfigurationManager.ConnectionStrings["GARVOTIA_DB"].ConnectionString;

            // The id column is not in the insert list, so any id carried in the posted body is
            // never sent.
            string sql = "INSERT INTO Garvotia_Rfcs(RFC, Medidor, Latitud, Longitud, Grupo, fecha_alta, id_estado)" +
                         " VALUES (@Valor2, @Valor3, @Valor4, @Valor5, @Valor6, @valor7, @valor8)";

            

            using (SqlConnection conectar = new SqlConnection(StrCon))
            {

                SqlCommand cmd = new SqlCommand(sql, conectar);


                // Values are bound as parameters in the order of the column list, Valor2 through
                // Valor8.
                cmd.Parameters.AddWithValue("@Valor2", registro.RFC);
                cmd.Parameters.AddWithValue("@Valor3", registro.Medidor);

                cmd.Parameters.AddWithValue("@Valor4", registro.Latitud);
                cmd.Parameters.AddWithValue("@Valor5", registro.Longitud);
                cmd.Parameters.AddWithValue("@Valor6", registro.Grupo);
                cmd.Parameters.AddWithValue("@Valor7", registro.fecha_alta);

                cmd.Parameters.AddWithValue("@Valor8", registro.id_estado);


                try
                {
                    conectar.Open();
                    cmd.ExecuteNonQuery();
                    // Success returns a fixed message, not the new record or its id.
                    return Ok("Registro insertado correctamente");

                }
                catch (Exception ex)
                {
                    return InternalServerError(ex);
                }
            }

            


        }



    }
}

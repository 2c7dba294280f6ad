/*
 * Updates an existing RFC record from a posted body, matching on id and overwriting RFC, meter,
 * coordinates, group and state. A helper pair also loads rows by nsm into an in-memory DataTable
 * and maps each row into a GARVOTIA_Rfcs object.
 */
using SolraTo.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Configuration;
using System.Web.Http;

namespace SolraTo.Controllers
{
    public class RfcsActualizaController : ApiController
    {
        [HttpPost]
        public IHttpActionResult ActualizaRfc([FromBody]GARVOTIA_Rfcs registro)
        {


            // A missing or unparsable body binds to null, so the request gets a 400 before any
            // connection string is read.
            if (registro == null)
            {
                return BadRequest("El objeto de registro es nulo");
            }

            //leemos la cadena de conexión del fichero web.config
            string StrCon = System.Configuration.ConfigurationManager.ConnectionStrings["GARVOTIA_DB"].ConnectionString;

            //Hacemos la consulta
            string sql = "Update Garvotia_Rfcs set RFC = @Valor2, Medidor = @Valor3, Latitud = @Valor4, Longitud = " +
                         " @Valor5, Grupo = @Valor6, id_estado = @Valor7 where id = @Valor1";

            using (SqlConnection conectar = new SqlConnection(StrCon))
            {
                SqlCommand cmd = new SqlCommand(sql, conectar);

                // @Valor1 feeds only the where clause, so an id with no matching row changes
                // nothing yet still returns the success message.
                cmd.Parameters.AddWithValue("@Valor1", registro.id);
                cmd.Parameters.AddWithValue("@Valor2", registro.RFC);
                cmd.Parameters.AddWithValue("@Valor3", registro.Medidor);

                cmd.Parameters.AddWithValue("@Valor4", registro.Latitud);
                cmd.Parameters.AddWithValue("@Valor5", registro.Longitud);
                cmd.Parameters.AddWithValue("@Valor6", registro.Grupo);
                cmd.Parameters.AddWithValue("@Valor7", registro.id_estado);

                try
                {
                    conectar.Open();

                    cmd.ExecuteNonQuery();
                    return Ok("Registro actualizado correctamente");
                }
                catch (Exception ex)
                {
                    // Failures while opening or executing become a 500 carrying the exception, and
                    // the using block still closes the connection.
                    return InternalServerError(ex);
                }
            }
        }

        /// <summary>
        /// Copies each row from listaPorNSM into a new GARVOTIA_Rfcs; the casts require id and
        /// id_estado to be int and Latitud and Longitud double, so a DBNull there throws.
        /// </summary>
        public List<GARVOTIA_Rfcs> listaNSMJson(string nsm)
        {
            DataTable dt = listaPorNSM(nsm);

            List<GARVOTIA_Rfcs> lst = new List<GARVOTIA_Rfcs>();

            foreach (DataRow dr in dt.Rows)
            {
                var obj = new GARVOTIA_Rfcs();
                obj.id = (int)dr["id"];
                obj.RFC = dr["RFC"].ToString();
                obj.Latitud = (double)dr["Latitud"];
                obj.Longitud = (double)dr["Longitud"];
                obj.Medidor = dr["Medidor"].ToString();
                obj.Grupo = dr["Grupo"].ToString();

                // ToString on DBNull gives an empty string, so null notes or dates come back empty
                // rather than null.
                obj.notas = dr["notas"].ToString();
                obj.fecha_alta = dr["fecha_alta"].ToString();

                obj.fecha_baja = dr["fecha_baja"].ToString();

                obj.id_estado = (int)dr["id_estado"];
                 
                lst.Add(obj);
            }

            dt.Clear();
            dt.Dispose();

            return lst;
        }

        public DataTable listaPorNSM(string nsm)
        {
            string StrCon = System.Configuration.ConfigurationManager.ConnectionStrings["GARVOTIA_DB"].ConnectionString;

            string sql = "SELECT * FROM GARVOTIA_Lecturas where NSM = @nsm";

            using (SqlConnection conectar = new SqlConnection(StrCon))
            {
                SqlCommand cmd = new SqlCommand(sql, conectar);
                // A null nsm is sent as DBNull, and under default SQL null comparison NSM = NULL
                // matches no row, giving an empty table.
                cmd.Parameters.AddWithValue("@nsm", (object)nsm ?? DBNull.Value);
                conectar.Open();
                SqlDataReader DR = cmd.ExecuteReader();

                DataTable oDataTable = new DataTable();
                oDataTable.Load(DR);
                DR.Close();
                conectar.Close();

                return oDataTable;
            }

        }
    }
}

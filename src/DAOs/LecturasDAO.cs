/*
 * Reads RFC records, group records and meter readings from a SQL Server database and maps each
 * result row onto a model object. Most public methods add a WHERE clause with numbered
 * placeholders to one of the SQL constants, then call listaRfcs or listaLecturas with their
 * arguments in placeholder order. Those mappers go through consulta, which binds the nth argument
 * to @Valor{n}, opens a new connection for each call and loads the whole result into a DataTable.
 * The count methods go through conteo. No state is kept between calls.
 */
using SolraTo.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SolraTo.DAOs
{
    public class LecturasDAO
    {
        const string Rfcs = "SELECT * FROM GARVOTIA_Rfcs";
        /// <summary>
        /// The text ends in "where ", so every caller must append a condition; Fechas is the usual
        /// one, and any further filter then starts with " and ".
        /// </summary>
        const string Lecturas = "SELECT * FROM GARVOTIA_Lecturas where ";
        const string Diarias = "SELECT * FROM GARVOTIA_Lecturas_diarias where fecha = @Valor1";
        /// <summary>
        /// between includes both ends, so readings dated exactly fec_ini or fec_fin are returned.
        /// </summary>
        const string Fechas = "fecha between @Valor1 and @Valor2";

        public List<GARVOTIA_Rfcs> listaRfcsJSON()
        {
            return listaRfcs(Rfcs);
        }

        public List<GARVOTIA_Rfcs> listaTodosRFCJson()
        {
            return listaRfcsJSON();
        }

        public List<GARVOTIA_Rfcs> listaRfcsIdJSON(int id)
        {
            // The query becomes "SELECT * FROM GARVOTIA_Rfcs where id = @Valor1", and id is bound
            // to @Valor1.
            return listaRfcs(Rfcs + " where id = @Valor1", id);
        }

        public List<GARVOTIA_Rfcs> listaRfcsGrupoJSON(string grupo)
        {
            return listaRfcs(Rfcs + " where Grupo = @Valor1", grupo);
        }

        public List<GARVOTIA_Rfcs> listaRFCJson(string rfc)
        {
            return listaRfcs(Rfcs + " where RFC = @Valor1", rfc);
        }

        public List<GARVOTIA_Rfcs> listaNsmJSON(string Medidor)
        {
            return listaRfcs(Rfcs + " where Medidor = @Valor1", Medidor);
        }

        public List<GARVOTIA_Rfcs> listaRFCNSMJson(string nsm, string rfc)
        {
            return listaRfcs(Rfcs + " where Medidor = @Valor1 and RFC = @Valor2", nsm, rfc);
        }

        public List<GARVOTIA_GrupoBA> listaGrupoBAJSON()
        {
            List<GARVOTIA_GrupoBA> lst = new List<GARVOTIA_GrupoBA>();
            // A DBNull in id or id_estado makes the (int) cast throw, while a DBNull in a text
            // column gives an empty string through ToString.
            foreach (DataRow dr in consulta("SELECT * FROM GARVOTIA_GrupoBA").Rows)
            {
                lst.Add(new GARVOTIA_GrupoBA
                {
                    id = (int)dr["id"],
                    Medidor = dr["Medidor"].ToString(),
                    Grupo = dr["Grupo"].ToString(),
                    notas = dr["notas"].ToString(),
                    fecha_baja = dr["fecha_baja"].ToString(),
                    id_estado = (int)dr["id_estado"]
                });
            }
            return lst;
        }

        public List<GARVOTIA_Lecturas> listaFecIniFecFinJson(string fec_ini, string fec_fin)
        {
            return listaLecturas<GARVOTIA_Lecturas>(Lecturas + Fechas, fec_ini, fec_fin);
        }

        public List<GARVOTIA_Lecturas> listaRfcFecIniFecFinJson(string rfc, string fec_ini, string fec_fin)
        {
            // rfc is the first parameter but goes last in the argument list, because consulta
            // numbers values by position and its placeholder is @Valor3.
            return listaLecturas<GARVOTIA_Lecturas>(Lecturas + Fechas + " and RFC = @Valor3", fec_ini, fec_fin, rfc);
        }

        public List<GARVOTIA_Lecturas> listaNsmFecIniFecFinJson(string nsm, string fec_ini, string fec_fin)
        {
            return listaLecturas<GARVOTIA_Lecturas>(Lecturas + Fechas + " and NSM = @Valor3", fec_ini, fec_fin, nsm);
        }

        public List<GARVOTIA_Lecturas> listaPorNSMJson(string nsm, string fec_ini, string fec_fin)
        {
            // Runs the same query as listaNsmFecIniFecFinJson.
            return listaNsmFecIniFecFinJson(nsm, fec_ini, fec_fin);
        }

        public List<GARVOTIA_Lecturas> listaNsmRfcFecIniFecFinJson(string nsm, string rfc, string fec_ini, string fec_fin)
        {
            return listaLecturas<GARVOTIA_Lecturas>(Lecturas + Fechas + " and NSM = @Valor3 and RFC = @Valor4", fec_ini, fec_fin, nsm, rfc);
        }

        public List<GARVOTIA_Lecturas> listaNsmJson(string nsm, string orden)
        {
            // Only "desc", in any case, gives descending order; anything else, null included,
            // gives "asc". So no caller text reaches the concatenated SQL.
            string sentido = string.Equals(orden, "desc", StringComparison.OrdinalIgnoreCase) ? "desc" : "asc";
            // "NSM = ..." completes the "where " that Lecturas ends with.
            return listaLecturas<GARVOTIA_Lecturas>(Lecturas + "NSM = @Valor1 order by fecha " + sentido, nsm);
        }

        public List<GARVOTIA_Lecturas_diarias> listaFechaJson(string fecha)
        {
            // The daily table has the same columns as GARVOTIA_Lecturas, so the shared mapper
            // fills it with T set to the subclass.
            return listaLecturas<GARVOTIA_Lecturas_diarias>(Diarias, fecha);
        }

        public List<GARVOTIA_Lecturas_diarias> listaFechaRfcJson(string fecha, string rfc)
        {
            return listaLecturas<GARVOTIA_Lecturas_diarias>(Diarias + " and RFC = @Valor2", fecha, rfc);
        }

        public List<GARVOTIA_Lecturas_diarias> listaFechaRfcNsmJson(string fecha, string rfc, string nsm)
        {
            return listaLecturas<GARVOTIA_Lecturas_diarias>(Diarias + " and RFC = @Valor2 and NSM = @Valor3", fecha, rfc, nsm);
        }

        public int listaConteoNsmValidadas_JSON(string fecha)
        {
            return conteo("GARVOTIA_Lecturas", fecha, 1);
        }

        public int listaConteoNsmCanceladas_JSON(string fecha)
        {
            return conteo("GARVOTIA_Lecturas", fecha, 2);
        }

        public int listaConteoLectasValidadas_JSON(string fecha)
        {
            return conteo("GARVOTIA_Lecturas_diarias", fecha, 1);
        }

        public int listaConteoLectasCanceladas_JSON(string fecha)
        {
            return conteo("GARVOTIA_Lecturas_diarias", fecha, 2);
        }

        private int conteo(string tabla, string fecha, int id_estado)
        {
            // The table name is concatenated into the SQL, and the four callers pass only fixed
            // names. COUNT(*) always returns one row, holding 0 when nothing matches, so
            // Rows[0][0] exists and unboxes as int.
            return (int)consulta("SELECT COUNT(*) FROM " + tabla + " where fecha = @Valor1 and id_estado = @Valor2", fecha, id_estado).Rows[0][0];
        }

        /// <summary>
        /// A DBNull in Latitud or Longitud makes its (double) cast throw. The column must be a SQL
        /// float, since a boxed real (Single) cannot be unboxed as double.
        /// </summary>
        private List<GARVOTIA_Rfcs> listaRfcs(string sql, params object[] valores)
        {
            List<GARVOTIA_Rfcs> lst = new List<GARVOTIA_Rfcs>();
            foreach (DataRow dr in consulta(sql, valores).Rows)
            {
                lst.Add(new GARVOTIA_Rfcs
                {
                    id = (int)dr["id"],
                    RFC = dr["RFC"].ToString(),
                    Latitud = (double)dr["Latitud"],
                    Longitud = (double)dr["Longitud"],
                    Medidor = dr["Medidor"].ToString(),
                    Grupo = dr["Grupo"].ToString(),
                    notas = dr["notas"].ToString(),
                    fecha_alta = dr["fecha_alta"].ToString(),
                    fecha_baja = dr["fecha_baja"].ToString(),
                    id_estado = (int)dr["id_estado"]
                });
            }
            return lst;
        }

        /// <summary>
        /// The constraint lets one mapper create and fill both GARVOTIA_Lecturas and
        /// GARVOTIA_Lecturas_diarias, which share every property.
        /// </summary>
        private List<T> listaLecturas<T>(string sql, params object[] valores) where T : GARVOTIA_Lecturas, new()
        {
            List<T> lst = new List<T>();
            foreach (DataRow dr in consulta(sql, valores).Rows)
            {
                lst.Add(new T
                {
                    id = (int)dr["id"],
                    NSM = dr["NSM"].ToString(),
                    RFC = dr["RFC"].ToString(),
                    fecha = dr["fecha"].ToString(),
                    lectura = (double)dr["lectura"],
                    id_estado = (int)dr["id_estado"]
                });
            }
            return lst;
        }

        private DataTable consulta(string sql, params object[] valores)
        {
            // The connection string is read on every call. If the "GARVOTIA_DB" entry is absent,
            // ConnectionStrings returns null and reading ConnectionString throws.
            string StrCon = System.Configuration.ConfigurationManager.ConnectionStrings["GARVOTIA_DB"].ConnectionString;

            using (SqlConnection conectar = new SqlConnection(StrCon))
            {
                SqlCommand cmd = new SqlCommand(sql, conectar);
                for (int i = 0; i < valores.Length; i++)
                {
                    // Index 0 becomes @Valor1, so ("2024", "X") binds "2024" to @Valor1 and "X" to
                    // @Valor2. A null is swapped for DBNull.Value because a parameter whose value
                    // is null is not sent at all, and SQL Server then reports it as not supplied.
                    cmd.Parameters.AddWithValue("@Valor" + (i + 1), valores[i] ?? DBNull.Value);
                }
                conectar.Open();
                DataTable oDataTable = new DataTable();
                using (SqlDataReader DR = cmd.ExecuteReader())
                {
                    // Load reads every row before the reader and the connection close, so the
                    // returned table stays usable after the using block disposes the connection.
                    oDataTable.Load(DR);
                }
                return oDataTable;
            }
        }
    }
}

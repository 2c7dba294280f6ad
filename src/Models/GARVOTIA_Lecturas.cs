/*
 * Holds one reading row from LecturasDAO: fecha is the column's text form, and lectura is a
 * double.
 */
namespace SolraTo.Models
{
    public class GARVOTIA_Lecturas
    {
        public int id { get; set; }
        public string NSM { get; set; }
        public string RFC { get; set; }
        public string fecha { get; set; }
        public double lectura { get; set; }
        public int id_estado { get; set; }
    }
}

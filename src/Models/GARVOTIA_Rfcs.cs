/*
 * Holds one GARVOTIA_Rfcs row as LecturasDAO maps it: coordinates are doubles, and both dates are
 * ToString text, so a null date becomes an empty string.
 */
namespace SolraTo.Models
{
    public class GARVOTIA_Rfcs
    {
        public int id { get; set; }
        public string RFC { get; set; }
        public double Latitud { get; set; }
        public double Longitud { get; set; }
        public string Medidor { get; set; }
        public string Grupo { get; set; }
        public string notas { get; set; }
        public string fecha_alta { get; set; }
        public string fecha_baja { get; set; }
        public int id_estado { get; set; }
    }
}

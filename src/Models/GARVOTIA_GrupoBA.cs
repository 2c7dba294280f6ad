/*
 * Holds one GARVOTIA_GrupoBA row as LecturasDAO maps it; fecha_baja holds the column's ToString
 * text.
 */
namespace SolraTo.Models
{
    public class GARVOTIA_GrupoBA
    {
        public int id { get; set; }
        public string Medidor { get; set; }
        public string Grupo { get; set; }
        public string notas { get; set; }
        public string fecha_baja { get; set; }
        public int id_estado { get; set; }
    }
}

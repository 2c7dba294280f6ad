/*
 * Adds no members; LecturasDAO returns it for rows of GARVOTIA_Lecturas_diarias.
 */
namespace SolraTo.Models
{
    public class GARVOTIA_Lecturas_diarias : GARVOTIA_Lecturas
    {
    }
}

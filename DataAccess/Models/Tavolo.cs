/*
 * Maps one table row with a name, an int number and an active flag, with no links to other
 * entities.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models;

public class Tavolo
{
    public string Id { get; set; }

    public string IdUtente { get; set; }

    public string Nome { get; set; }

    public int Numero { get; set; }

    public long Attivo { get; set; }

    public string UltimaModifica { get; set; }
}

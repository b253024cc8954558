/*
 * Maps a row with the same columns as Ingrediente and, like it, no foreign key, so EF Core keeps
 * it as an unlinked table.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models;

public class IngredientePizza
{
    public string Id { get; set; }

    public string IdUtente { get; set; }

    public string Descrizione { get; set; }

    public string Foto { get; set; }

    public double Costo { get; set; }

    public long Attivo { get; set; }

    public long VisibileACliente { get; set; }

    public string UltimaModifica { get; set; }
}

/*
 * Maps one ingredient row with text, photo, price and integer flags; it declares no foreign key or
 * navigation, so EF Core links it to nothing.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models;

public class Ingrediente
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

/*
 * Maps one course row with price, stock counters and a link to its TipoPortata, mirroring Bevanda
 * column for column.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models;

public class Portata
{
    public string Id { get; set; }

    public string IdUtente { get; set; }

    public string Nome { get; set; }

    public string Descrizione { get; set; }

    public string Foto { get; set; }

    public double Costo { get; set; }

    /// <summary>
    /// A long, not a bool, so EF Core stores any integer here and whoever reads it decides which
    /// values count as set.
    /// </summary>
    public long Attivo { get; set; }

    public long VisibileACliente { get; set; }

    public long GestisciInMagazzino { get; set; }

    public long GiacenzaMagazzino { get; set; }

    public long SogliaMagazzino { get; set; }

    [ForeignKey("TipoPortata")]
    public string IdTipoPortata { get; set; }

    public string UltimaModifica { get; set; }

    public virtual TipoPortata TipoPortata { get; set; }
}

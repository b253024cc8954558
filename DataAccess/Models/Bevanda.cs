/*
 * Maps one drink row, with its price, stock counters and a link to its TipoBevanda.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models;

public class Bevanda
{
    public string Id { get; set; }

    public string IdUtente { get; set; }

    public string Nome { get; set; }

    public string Descrizione { get; set; }

    public string Foto { get; set; }

    public double Costo { get; set; }

    public long Attivo { get; set; }

    public long VisibileACliente { get; set; }

    public long GestisciInMagazzino { get; set; }

    public long GiacenzaMagazzino { get; set; }

    public long SogliaMagazzino { get; set; }

    /// <summary>
    /// The attribute points at the TipoBevanda navigation below, so this column stores that type's
    /// Id and EF Core loads the type through it.
    /// </summary>
    [ForeignKey("TipoBevanda")]
    public string IdTipoBevanda { get; set; }

    public string UltimaModifica { get; set; }

    public virtual TipoBevanda TipoBevanda { get; set; }
}

/*
 * Maps one pizza row linked to its TipoPizza, whose Pizza collection is the other side of the same
 * relationship.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models;

public class Pizza
{
    public string Id { get; set; }

    public string IdUtente { get; set; }

    public string Nome { get; set; }

    public string Descrizione { get; set; }

    public string Foto { get; set; }

    public double Costo { get; set; }

    public long Attivo { get; set; }

    public long VisibileACliente { get; set; }

    /// <summary>
    /// Kept as text; DateUtility.GetDate parses it only in yyyy-MM-dd HH:mm:ss form and throws
    /// otherwise.
    /// </summary>
    public string UltimaModifica { get; set; }

    [ForeignKey("TipoPizza")]
    public string IdTipoPizza { get; set; }

    public virtual TipoPizza TipoPizza { get; set; }
}

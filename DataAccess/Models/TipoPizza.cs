/*
 * Maps a pizza category holding the pizzas whose IdTipoPizza points at it.
 */
namespace DataAccess.Models;

public class TipoPizza
{
    public TipoPizza()
    {
        this.Pizza = new HashSet<Pizza>();
    }

    public string Id { get; set; }

    public string IdUtente { get; set; }

    public string Descrizione { get; set; }

    public string UltimaModifica { get; set; }

    public virtual ICollection<Pizza> Pizza { get; set; }
}

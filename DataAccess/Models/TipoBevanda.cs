/*
 * Maps a drink category and its drinks.
 */
namespace DataAccess.Models;

public class TipoBevanda
{
    public TipoBevanda()
    {
        // Starting with an empty set lets callers add drinks to a new type without a null check.
        this.Bevanda = new HashSet<Bevanda>();
    }

    public string Id { get; set; }

    public string IdUtente { get; set; }

    public string Descrizione { get; set; }

    public string UltimaModifica { get; set; }

    public virtual ICollection<Bevanda> Bevanda { get; set; }
}

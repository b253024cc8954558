/*
 * Maps a course category holding the courses whose IdTipoPortata refers to it; the constructor
 * starts that collection empty, never null.
 */
namespace DataAccess.Models;

public class TipoPortata
{
    public TipoPortata()
    {
        this.Portata = new HashSet<Portata>();
    }

    public string Id { get; set; }

    public string IdUtente { get; set; }

    public string Descrizione { get; set; }

    public string UltimaModifica { get; set; }

    public virtual ICollection<Portata> Portata { get; set; }
}

/*
 * Holds a number and a name; reading the name adds a resource-string prefix.
 */
using DataAccess;

namespace Presentation;

public class PostazioneStampa(int Numero, string Nome)
{
    public int Numero { get; set; } = Numero;

    private string _Nome = Nome;

    public string Nome
    {
        get
        {
            return Resources.Strings.StampaIn + " " + _Nome;
        }

        // Stores the unprefixed value, so a read differs from what was assigned.
        set
        {
            _Nome = value;
        }
    }
}

/*
 * Handles ConsegnaPortata on the remote service. Remove sends a DELETE to consegnaportata/{id}.
 * EvadiConsegnaPortata sends a GET with the id and the time as dd-MM-yyyy_HH_mm_ss. Both calls
 * discard the response without checking it.
 */
using DataAccessRemote.Managers.Base;

namespace DataAccessRemote.Managers;

public class ConsegnaPortataManagerProxy : ManagerProxy
{
    private readonly string remotePath = "consegnaportata/";
    public void Remove(Guid IdConsegnaPortata)
    {
        string path = remotePath + IdConsegnaPortata.ToString();
        Client.DeleteAsync(path).GetAwaiter().GetResult();
    }
    public void EvadiConsegnaPortata(Guid IdConsegnaPortata, DateTime DataEvasione)
    {
        string path = remotePath + IdConsegnaPortata.ToString() + "/" + string.Format("{0:dd-MM-yyyy_HH_mm_ss}", DataEvasione);
        Client.GetAsync(path).GetAwaiter().GetResult();
    }
}

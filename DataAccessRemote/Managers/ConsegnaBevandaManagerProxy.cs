/*
 * Handles ConsegnaBevanda on the remote service. Remove sends a DELETE to consegnabevanda/{id}.
 * EvadiConsegnaBevanda sends a GET with the id and the time formatted as dd-MM-yyyy_HH_mm_ss.
 * Neither call checks the response status.
 */
using DataAccessRemote.Managers.Base;

namespace DataAccessRemote.Managers;

public class ConsegnaBevandaManagerProxy : ManagerProxy
{
    private readonly string remotePath = "consegnabevanda/";
    public void Remove(Guid IdConsegnaBevanda)
    {
        string path = remotePath + IdConsegnaBevanda.ToString();
        Client.DeleteAsync(path).GetAwaiter().GetResult();
    }
    public void EvadiConsegnaBevanda(Guid IdConsegnaBevanda, DateTime DataEvasione)
    {
        string path = remotePath + IdConsegnaBevanda.ToString() + "/" + string.Format("{0:dd-MM-yyyy_HH_mm_ss}", DataEvasione);
        Client.GetAsync(path).GetAwaiter().GetResult();
    }
}

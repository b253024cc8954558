/*
 * Handles ConsegnaPizza on the remote service. Remove sends a DELETE to consegnapizza/{id}.
 * EvadiConsegnaPizza sends a GET with the id and the time as dd-MM-yyyy_HH_mm_ss. Neither call
 * looks at the response status.
 */
using DataAccessRemote.Managers.Base;

namespace DataAccessRemote.Managers;

public class ConsegnaPizzaManagerProxy : ManagerProxy
{
    private readonly string remotePath = "consegnapizza/";
    public void Remove(Guid IdConsegnaPizza)
    {
        string path = remotePath + IdConsegnaPizza.ToString();
        Client.DeleteAsync(path).GetAwaiter().GetResult();
    }
    public void EvadiConsegnaPizza(Guid IdConsegnaPizza, DateTime DataEvasione)
    {
        string path = remotePath + IdConsegnaPizza.ToString() + "/" + string.Format("{0:dd-MM-yyyy_HH_mm_ss}", DataEvasione);
        Client.GetAsync(path).GetAwaiter().GetResult();
    }
}

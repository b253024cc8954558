/*
 * Sends comanda queries and marking calls to the remote service, putting every argument except the
 * id list into the URL path. The queries POST the id list as a JSON body and return null on an
 * error status. The marking calls use GET and discard the response, so their outcome is never
 * checked.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers;

public class ComandaManagerProxy : ManagerProxy
{
    private readonly string remotePath = "comanda/";

    public void Stampata(Comanda comanda)
    {
        // The path segments are the comanda's I, then its CPS, CPzS and CBS values in that order,
        // each written with ToString.
        string path = remotePath + "stampata/" + comanda.I.ToString() + "/" + comanda.CPS.ToString() + "/" + comanda.CPzS.ToString() + "/" + comanda.CBS.ToString();
        Client.GetAsync(path).GetAwaiter().GetResult();
    }
    public List<Comanda> GetAllContoAperto(Guid IdUtente, List<Guid> Ids, bool Portate, bool Pizze, bool Bevande)
    {
        // Each bool is written as True or False, so Portate true, Pizze false and Bevande true
        // give contoaperto/{IdUtente}/True/False/True.
        string path = remotePath + "contoaperto/" + IdUtente.ToString() + "/" + Portate.ToString() + "/" + Pizze.ToString() + "/" + Bevande.ToString();
        HttpResponseMessage response = Client.PostAsJsonAsync(path, Ids).GetAwaiter().GetResult();
        if (response.IsSuccessStatusCode)
        {
            return response.Content.ReadAsAsync<List<Comanda>>().GetAwaiter().GetResult();
        }
        return default;
    }
    public ComandeTavoliAsporti GetAllContoApertoTavoliAsporti(Guid IdUtente, List<Guid> Ids, bool Portate, bool Pizze, bool Bevande)
    {
        string path = remotePath + "contoapertotavoliasporti/" + IdUtente.ToString() + "/" + Portate.ToString() + "/" + Pizze.ToString() + "/" + Bevande.ToString();
        HttpResponseMessage response = Client.PostAsJsonAsync(path, Ids).GetAwaiter().GetResult();
        if (response.IsSuccessStatusCode)
        {
            return response.Content.ReadAsAsync<ComandeTavoliAsporti>().GetAwaiter().GetResult();
        }
        return default;
    }
    public void EvadiBevande(Guid IdComanda, DateTime dataEvasione)
    {
        // The custom format uses only '-' and '_' as separators, with a two-digit 24-hour time.
        // The timestamp is therefore one path segment with no slash or colon, and EvadiPizze and
        // EvadiPortate use the same format.
        string path = remotePath + "evadibevande/" + IdComanda.ToString() + "/" + string.Format("{0:dd-MM-yyyy_HH_mm_ss}", dataEvasione);
        Client.GetAsync(path).GetAwaiter().GetResult();
    }
    public void EvadiPizze(Guid IdComanda, DateTime dataEvasione)
    {
        string path = remotePath + "evadipizze/" + IdComanda.ToString() + "/" + string.Format("{0:dd-MM-yyyy_HH_mm_ss}", dataEvasione);
        Client.GetAsync(path).GetAwaiter().GetResult();
    }
    public void EvadiPortate(Guid IdComanda, DateTime dataEvasione)
    {
        string path = remotePath + "evadiportate/" + IdComanda.ToString() + "/" + string.Format("{0:dd-MM-yyyy_HH_mm_ss}", dataEvasione);
        Client.GetAsync(path).GetAwaiter().GetResult();
    }
}

/*
 * Moves drink data between the remote service and the local DataAccess store. Instance methods
 * call the service through the inherited Client and block on each request. The static Local
 * methods read the local database and wrap each model in an Objects.Bevanda. Read methods return
 * null on an error status, and GetAll and GetAllMagazzino also sort what they return.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    /// <summary>
    /// Add uses PUT and Modify uses POST on the same path, and the service tells them apart by the
    /// verb. Both throw on an error status, so the caller does not store a change the service
    /// refused.
    /// </summary>
    public class BevandaManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "bevanda/";
        public void Add(Bevanda bevanda)
        {
            Client.PutAsJsonAsync(remotePath, bevanda).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public void Modify(Bevanda bevanda)
        {
            Client.PostAsJsonAsync(remotePath, bevanda).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public List<Objects.Bevanda> GetAll(Guid IdUtente)
        {
            var path = remotePath + IdUtente.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                List<Objects.Bevanda> bevande = new();
                bevande.AddRange(
                    response.Content.ReadAsAsync<List<Objects.Bevanda>>().GetAwaiter().GetResult().OrderBy(o => o.N).OrderBy(o => o.TB.D)
                );
                return bevande;
            }
            return default;
        }
        public static List<Objects.Bevanda> GetAllLocal(string Nome)
        {
            // Reads the local store and wraps each model, without sending any request.
            List<DataAccess.Models.Bevanda> bevande = DataAccess.Managers.BevandaManager.GetAll(Nome);
            List<Objects.Bevanda> o = new();
            foreach (var item in bevande)
            {
                o.Add(new Objects.Bevanda(item));
            }
            return o;
        }
        public static List<Objects.Bevanda> GetAllAttiveLocalByNome(string Nome)
        {
            List<DataAccess.Models.Bevanda> bevande;
            // Only the empty string selects all active drinks; a null Nome is not equal to
            // string.Empty, so it goes to the name filter.
            if (Nome != string.Empty)
            {
                bevande = DataAccess.Managers.BevandaManager.GetAllAttiveByNome(Nome);
            }
            else
            {
                bevande = DataAccess.Managers.BevandaManager.GetAllAttive();
            }
            List<Objects.Bevanda> o = new();
            foreach (var item in bevande)
            {
                o.Add(new Objects.Bevanda(item));
            }
            return o;
        }
        public void Remove(Guid IdBevanda)
        {
            string path = remotePath + IdBevanda.ToString();
            // The response is discarded, so unlike Add and Modify, an error status does not throw.
            Client.DeleteAsync(path).GetAwaiter().GetResult();
        }
        public List<Objects.Bevanda> GetAllMagazzino(Guid IdUtente)
        {
            var path = remotePath + "magazzino/" + IdUtente.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                List<Objects.Bevanda> bevande = new();
                // Uses the same ordering as GetAll: by TB.D, then by N within each TB.D.
                bevande.AddRange(
                    response.Content.ReadAsAsync<List<Objects.Bevanda>>().GetAwaiter().GetResult().OrderBy(o => o.N).OrderBy(o => o.TB.D)
                );
                return bevande;
            }
            return default;
        }
        public List<Objects.Bevanda> Get(List<Guid> Ids)
        {
            string path = remotePath + "filtered";
            // The ids travel as a JSON body in a POST, and the result keeps the service's order,
            // unsorted.
            HttpResponseMessage response = Client.PostAsJsonAsync(path, Ids).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Objects.Bevanda>>().GetAwaiter().GetResult();
            }
            return default;
        }
    }
}

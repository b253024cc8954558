/*
 * Manages dishes through the "portata/" routes and the local DataAccess store. Add and Modify
 * throw on a non-success status, and Remove ignores it. The local reads convert each model with
 * the Objects.Portata constructor. GetAllMagazzino reads the stock list for a user and sorts it on
 * the client before returning it.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    public class PortataManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "portata/";
        public void Add(Portata portata)
        {
            Client.PutAsJsonAsync(remotePath, portata).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public void Modify(Portata portata)
        {
            Client.PostAsJsonAsync(remotePath, portata).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public static List<Objects.Portata> GetAllLocal(string Nome)
        {
            // Reads the local store only, filtered by Nome; an empty match gives an empty list.
            List<DataAccess.Models.Portata> portate = DataAccess.Managers.PortataManager.GetAll(Nome);
            List<Objects.Portata> o = new();
            foreach (var item in portate)
            {
                o.Add(new Objects.Portata(item));
            }
            return o;
        }
        public static List<Objects.Portata> GetAllAttiveLocalByNome(string Nome)
        {
            List<DataAccess.Models.Portata> portate;
            // An empty name returns all active dishes, as in BevandaManagerProxy.
            if (Nome != string.Empty)
            {
                // A null Nome is not equal to string.Empty, so it reaches this call instead of the
                // full active list.
                portate = DataAccess.Managers.PortataManager.GetAllAttiveByNome(Nome);
            }
            else
            {
                portate = DataAccess.Managers.PortataManager.GetAllAttive();
            }
            List<Objects.Portata> o = new();
            foreach (var item in portate)
            {
                o.Add(new Objects.Portata(item));
            }
            return o;
        }
        public void Remove(Guid IdPortata)
        {
            string path = remotePath + IdPortata.ToString();
            // DELETE on portata/{id}; the status is not checked.
            Client.DeleteAsync(path).GetAwaiter().GetResult();
        }
        /// <summary>
        /// Sorted by type description, then name, like BevandaManagerProxy.GetAllMagazzino, so each
        /// dish must come with its TP.
        /// </summary>
        public List<Objects.Portata> GetAllMagazzino(Guid IdUtente)
        {
            var path = remotePath + "magazzino/" + IdUtente.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                List<Objects.Portata> portate = new();
                // Enumerable.OrderBy is a stable sort, so the second OrderBy by TP.D keeps the
                // name order inside each type. For example, dishes B and A of type X and C of type
                // W come out as C, A, B. Swapping the two calls would make the name the main key.
                portate.AddRange(
                    response.Content.ReadAsAsync<List<Objects.Portata>>().GetAwaiter().GetResult().OrderBy(o => o.N).OrderBy(o => o.TP.D)
                );
                return portate;
            }
            return default;
        }
        public List<Objects.Portata> Get(List<Guid> Ids)
        {
            string path = remotePath + "filtered";
            // Ids go as a JSON array in the body to "portata/filtered".
            HttpResponseMessage response = Client.PostAsJsonAsync(path, Ids).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Objects.Portata>>().GetAwaiter().GetResult();
            }
            return default;
        }
    }
}

/*
 * Manages tables through the "tavolo/" routes and, in the static methods, through the local
 * DataAccess store. Add and Modify throw on a non-success status, and Remove leaves the status
 * unchecked. GetAll, GetByNumero and Get decode the body on success and return null otherwise. The
 * local reads need no user id and convert each model with the Objects.Tavolo constructor.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    public class TavoloManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "tavolo/";
        public void Add(Tavolo tavolo)
        {
            // EnsureSuccessStatusCode turns a rejected table into an HttpRequestException for the
            // caller.
            Client.PutAsJsonAsync(remotePath, tavolo).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public void Modify(Tavolo tavolo)
        {
            Client.PostAsJsonAsync(remotePath, tavolo).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public List<Objects.Tavolo> GetAll(Guid IdUtente)
        {
            var path = remotePath + IdUtente.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Objects.Tavolo>>().GetAwaiter().GetResult();
            }
            return default;
        }
        /// <summary>
        /// Returns null on a non-success status.
        /// </summary>
        public Objects.Tavolo GetByNumero(Guid IdUtente, int numero)
        {
            // The user id and the table number are separate segments under "numero/"; number 12
            // gives a path ending in ".../12".
            var path = remotePath + "numero/" + IdUtente.ToString() + "/" + numero.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<Objects.Tavolo>().GetAwaiter().GetResult();
            }
            return default;
        }
        public static List<Objects.Tavolo> GetAllLocal()
        {
            // The local store is read without a user id, unlike GetAll, which asks the service for
            // one user's tables.
            List<DataAccess.Models.Tavolo> tavoli = DataAccess.Managers.TavoloManager.GetAll();
            List<Objects.Tavolo> o = new();
            foreach (var item in tavoli)
            {
                o.Add(new Objects.Tavolo(item));
            }
            return o;
        }
        public static List<Objects.Tavolo> GetAllAttiviLocal()
        {
            // Only the rows the local store returns as active are wrapped, in the store's order.
            List<DataAccess.Models.Tavolo> tavoli = DataAccess.Managers.TavoloManager.GetAllAttivi();
            List<Objects.Tavolo> o = new();
            foreach (var item in tavoli)
            {
                o.Add(new Objects.Tavolo(item));
            }
            return o;
        }
        public void Remove(Guid IdTavolo)
        {
            string path = remotePath + IdTavolo.ToString();
            // A failed delete is not reported, unlike a failed Add or Modify.
            Client.DeleteAsync(path).GetAwaiter().GetResult();
        }
        public List<Objects.Tavolo> Get(List<Guid> Ids)
        {
            string path = remotePath + "filtered";
            // Posts the ids as the JSON body to "tavolo/filtered"; null on a non-success status.
            HttpResponseMessage response = Client.PostAsJsonAsync(path, Ids).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Objects.Tavolo>>().GetAwaiter().GetResult();
            }
            return default;
        }
    }
}

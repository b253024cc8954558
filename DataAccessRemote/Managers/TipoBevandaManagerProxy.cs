/*
 * Manages drink types through the "tipobevanda/" routes. Add and Modify throw on a non-success
 * status, and Remove ignores it. GetAllLocal reads the local DataAccess store instead and converts
 * each model. Get posts a list of ids and returns null on failure.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    public class TipoBevandaManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "tipobevanda/";
        public void Add(TipoBevanda tipoBevanda)
        {
            Client.PutAsJsonAsync(remotePath, tipoBevanda).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public void Modify(TipoBevanda tipoBevanda)
        {
            Client.PostAsJsonAsync(remotePath, tipoBevanda).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public void Remove(Guid IdTipoBevanda)
        {
            string path = remotePath + IdTipoBevanda.ToString();
            Client.DeleteAsync(path).GetAwaiter().GetResult();
        }
        public static List<Objects.TipoBevanda> GetAllLocal()
        {
            // Reads every drink type from the local store, with no filter and no service call.
            List<DataAccess.Models.TipoBevanda> tipi = DataAccess.Managers.TipoBevandaManager.GetAll();
            List<Objects.TipoBevanda> o = new();
            foreach (var item in tipi)
            {
                o.Add(new Objects.TipoBevanda(item));
            }
            return o;
        }
        public List<Objects.TipoBevanda> Get(List<Guid> Ids)
        {
            string path = remotePath + "filtered";
            // The ids go as a JSON array in the POST body to "tipobevanda/filtered".
            HttpResponseMessage response = Client.PostAsJsonAsync(path, Ids).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Objects.TipoBevanda>>().GetAwaiter().GetResult();
            }
            return default;
        }
    }
}

/*
 * Reaches pizza types two ways. Add, Modify, Remove and Get call the remote service under
 * tipopizza/ through the inherited Client and block until the reply arrives. The static
 * GetAllLocal reads only the local cache, with no network call.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    public class TipoPizzaManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "tipopizza/";
        public void Add(TipoPizza tipoPizza)
        {
            // PUT creates the type. EnsureSuccessStatusCode turns any non-success status into an
            // HttpRequestException for the caller.
            Client.PutAsJsonAsync(remotePath, tipoPizza).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public void Modify(TipoPizza tipoPizza)
        {
            // Updating uses POST to the same path that Add PUTs to, so the HTTP verb is what tells
            // the two operations apart.
            Client.PostAsJsonAsync(remotePath, tipoPizza).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public void Remove(Guid IdTipoPizza)
        {
            string path = remotePath + IdTipoPizza.ToString();
            Client.DeleteAsync(path).GetAwaiter().GetResult();
        }
        public static List<Objects.TipoPizza> GetAllLocal()
        {
            List<DataAccess.Models.TipoPizza> tipi = DataAccess.Managers.TipoPizzaManager.GetAll();
            List<Objects.TipoPizza> o = new();
            foreach (var item in tipi)
            {
                // Each local model is wrapped one to one, so the result has the same count and
                // order as GetAll.
                o.Add(new Objects.TipoPizza(item));
            }
            return o;
        }
        public List<Objects.TipoPizza> Get(List<Guid> Ids)
        {
            string path = remotePath + "filtered";
            HttpResponseMessage response = Client.PostAsJsonAsync(path, Ids).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Objects.TipoPizza>>().GetAwaiter().GetResult();
            }
            // A non-success status gives null, not an exception, so callers must check for it.
            return default;
        }
    }
}

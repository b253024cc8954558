/*
 * Proxy for course types that mirrors the pizza type proxy. The instance methods send blocking
 * requests under tipoportata/. The static GetAllLocal builds the same objects from the local
 * cache, so it works without the service.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    public class TipoPortataManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "tipoportata/";
        public void Add(TipoPortata tipoPortata)
        {
            // A failed PUT throws through EnsureSuccessStatusCode, so a caller that gets no
            // exception knows the service accepted the new type.
            Client.PutAsJsonAsync(remotePath, tipoPortata).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public void Modify(TipoPortata tipoPortata)
        {
            Client.PostAsJsonAsync(remotePath, tipoPortata).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public void Remove(Guid IdTipoPortata)
        {
            string path = remotePath + IdTipoPortata.ToString();
            Client.DeleteAsync(path).GetAwaiter().GetResult();
        }
        public static List<Objects.TipoPortata> GetAllLocal()
        {
            // This reads the local database, not the service. An empty cache gives an empty list
            // here, not null.
            List<DataAccess.Models.TipoPortata> tipi = DataAccess.Managers.TipoPortataManager.GetAll();
            List<Objects.TipoPortata> o = new();
            foreach (var item in tipi)
            {
                o.Add(new Objects.TipoPortata(item));
            }
            return o;
        }
        public List<Objects.TipoPortata> Get(List<Guid> Ids)
        {
            // The ids go in the body of a POST to tipoportata/filtered, so a long id list does not
            // have to fit in the URL.
            string path = remotePath + "filtered";
            HttpResponseMessage response = Client.PostAsJsonAsync(path, Ids).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Objects.TipoPortata>>().GetAwaiter().GetResult();
            }
            // On a refused request the result is null, not an empty list; an empty list can only
            // come from a successful reply.
            return default;
        }
    }
}

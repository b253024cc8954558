/*
 * Fetches Asporto data from the remote service by building a relative path under asporto/ and
 * blocking on each request through the inherited Client. Get asks for one Asporto by id under
 * single/, and GetAllContoAperto asks for a user's list under contoaperto/.
 */
using DataAccessRemote.Objects;
using System.Net.Http;
using DataAccessRemote.Managers.Base;

namespace DataAccessRemote.Managers
{
    public class AsportoManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "asporto/";
        public Asporto Get(Guid IdAsporto)
        {
            var path = remotePath + "single/" + IdAsporto.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<Asporto>().GetAwaiter().GetResult();
            }
            // An error status gives null rather than an exception, but a failure inside GetAsync
            // itself is not caught here.
            return default;
        }
        public List<Asporto> GetAllContoAperto(Guid IdUtente)
        {
            var path = remotePath + "contoaperto/" + IdUtente.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Asporto>>().GetAwaiter().GetResult();
            }
            return default;
        }
    }
}

using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    public class SyncManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "sync/";
        /// <summary>
        /// Lists the id and last change of every catalogue row of the user. Returns null on a
        /// non-success status.
        /// </summary>
        public SAO Sync(Guid IdUtente)
        {
            var path = remotePath + IdUtente.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<SAO>().GetAwaiter().GetResult();
            }
            return default;
        }
    }
}

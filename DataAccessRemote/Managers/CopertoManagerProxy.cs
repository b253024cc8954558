/*
 * Adds a cover by PUTting its JSON to "coperto/" and removes one by a DELETE on its id; neither
 * checks the response status, so only transport errors reach the caller.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    public class CopertoManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "coperto/";
        public void Add(Coperto coperto)
        {
            Client.PutAsJsonAsync(remotePath, coperto).GetAwaiter().GetResult();
        }
        public void Remove(Guid IdCoperto)
        {
            string path = remotePath + IdCoperto.ToString();
            Client.DeleteAsync(path).GetAwaiter().GetResult();
        }
    }
}

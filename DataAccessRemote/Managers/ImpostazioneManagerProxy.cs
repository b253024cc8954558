/*
 * Reads a user's settings with a GET on "impostazione/{user}", giving null on a non-success
 * status. Writes the whole list back in a single POST whose status is not checked.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    public class ImpostazioneManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "impostazione/";
        public List<Impostazione> GetAll(Guid IdUtente)
        {
            var path = remotePath + IdUtente.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Impostazione>>().GetAwaiter().GetResult();
            }
            return default;
        }
        public void Modify(List<Impostazione> impostazioni)
        {
            Client.PostAsJsonAsync(remotePath, impostazioni).GetAwaiter().GetResult();
        }
    }
}

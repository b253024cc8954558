using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    public class UtenteManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "utente/";
        /// <summary>
        /// Sends the credentials together with this machine, so the service can register the
        /// device. Returns null when the service refuses them.
        /// </summary>
        public Utente Login(string Username, string Password)
        {
            string path = remotePath + "login";
            CredentialsDevice credentials = new()
            {
                C = new Credentials { U = Username, P1 = Password },
                D = DeviceManagerProxy.ThisDevice()
            };
            HttpResponseMessage response = Client.PostAsJsonAsync(path, credentials).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<Utente>().GetAwaiter().GetResult();
            }
            return default;
        }
        /// <summary>
        /// The password travels in P of the user sent.
        /// </summary>
        public void Add(Utente utente, string Password)
        {
            utente.P = Password;
            Client.PutAsJsonAsync(remotePath, utente).GetAwaiter().GetResult();
        }
        /// <summary>
        /// True when neither the username nor the email is taken yet.
        /// </summary>
        public bool ValidaUsername(string Username, string Email)
        {
            string path = remotePath + "validausername";
            HttpResponseMessage response = Client.PostAsJsonAsync(path, new Credentials { U = Username, E = Email }).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<bool>().GetAwaiter().GetResult();
            }
            return default;
        }
        public bool ReimpostaPassword(string Email)
        {
            string path = remotePath + "reimpostapassword";
            HttpResponseMessage response = Client.PostAsJsonAsync(path, new Credentials { E = Email }).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<bool>().GetAwaiter().GetResult();
            }
            return default;
        }
        /// <summary>
        /// P1 carries the old password and P2 the new one.
        /// </summary>
        public bool CambiaPassword(Guid IdUtente, string VecchiaPassword, string NuovaPassword)
        {
            string path = remotePath + "cambiapassword/" + IdUtente.ToString();
            HttpResponseMessage response = Client.PostAsJsonAsync(path, new Credentials { P1 = VecchiaPassword, P2 = NuovaPassword }).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<bool>().GetAwaiter().GetResult();
            }
            return default;
        }
        /// <summary>
        /// Returns 0 on a non-success status, which the caller reads as an expired licence.
        /// </summary>
        public int GiorniAllaScadenza(Guid IdUtente)
        {
            var path = remotePath + "giorniallascadenza/" + IdUtente.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<int>().GetAwaiter().GetResult();
            }
            return default;
        }
    }
}

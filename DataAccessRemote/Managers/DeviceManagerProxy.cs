/*
 * Registers this machine with the service and manages the user's devices under "device/".
 * ThisDevice builds the machine's description from the environment at each call. CheckDevice posts
 * that description for a user and returns the service's text reply. The other methods list
 * devices, set their flag or delete them by id; the flag and delete calls ignore the response
 * status.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;
using System.Runtime.InteropServices;

namespace DataAccessRemote.Managers
{
    public class DeviceManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "device/";
        /// <summary>
        /// This machine as the service knows it: the machine name is both its id and its name.
        /// </summary>
        internal static Device ThisDevice()
        {
            // UA takes the local time at the moment of the call, so every check sends a fresh
            // timestamp.
            return new Device
            {
                DI = Environment.MachineName,
                DN = Environment.MachineName,
                DT = RuntimeInformation.OSDescription,
                UA = DateTime.Now
            };
        }
        /// <summary>
        /// Sends this machine and returns the answer as "registered|solo ordini", e.g. "True|False".
        /// Returns null on a non-success status.
        /// </summary>
        public string CheckDevice(Guid IdUtente)
        {
            string path = remotePath + "check/" + IdUtente.ToString();
            // A new Device is built for every check; nothing is cached between calls.
            HttpResponseMessage response = Client.PostAsJsonAsync(path, ThisDevice()).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<string>().GetAwaiter().GetResult();
            }
            return default;
        }
        public List<Device> GetAll(Guid IdUtente)
        {
            var path = remotePath + IdUtente.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Device>>().GetAwaiter().GetResult();
            }
            return default;
        }
        public void SetSoloOrdini(Guid IdDevice, bool soloOrdini)
        {
            // bool.ToString gives "True" or "False", so the path ends in ".../True" or
            // ".../False"; the change is made by a GET whose response is ignored.
            string path = remotePath + "soloordini/" + IdDevice.ToString() + "/" + soloOrdini.ToString();
            Client.GetAsync(path).GetAwaiter().GetResult();
        }
        public void Remove(Guid IdDevice)
        {
            string path = remotePath + IdDevice.ToString();
            Client.DeleteAsync(path).GetAwaiter().GetResult();
        }
    }
}

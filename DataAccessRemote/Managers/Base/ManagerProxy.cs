using System.Net.Http;

namespace DataAccessRemote.Managers.Base
{
    /// <summary>
    /// Holds the one HttpClient that every proxy shares. The service address comes from the
    /// environment variable DATAACCESSREMOTE_URL; when it is unset, the loopback address where the
    /// README starts the remote-service stand-in.
    /// </summary>
    public class ManagerProxy
    {
        protected static HttpClient Client { get; private set; } = NewClient();

        private static HttpClient NewClient()
        {
            string url = Environment.GetEnvironmentVariable("DATAACCESSREMOTE_URL");
            if (string.IsNullOrEmpty(url))
            {
                url = "http://127.0.0.1:5080/";
            }
            return new HttpClient { BaseAddress = new Uri(url.TrimEnd('/') + "/") };
        }

        /// <summary>
        /// Replaces the client with a fresh one, after a call that failed.
        /// </summary>
        public static void ResetConnection()
        {
            Client = NewClient();
        }
    }
}

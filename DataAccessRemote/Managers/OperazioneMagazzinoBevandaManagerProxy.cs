using DataAccessRemote.Managers.Base;

namespace DataAccessRemote.Managers
{
    public class OperazioneMagazzinoBevandaManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "operazionemagazzinobevanda/";
        /// <summary>
        /// scarico true takes quantita out of the stock, false puts it in. The response is not
        /// checked.
        /// </summary>
        public void EffettuaCaricoScarico(Guid IdBevanda, bool scarico, int quantita)
        {
            string path = remotePath + IdBevanda.ToString() + "/" + scarico.ToString() + "/" + quantita.ToString();
            Client.GetAsync(path).GetAwaiter().GetResult();
        }
    }
}

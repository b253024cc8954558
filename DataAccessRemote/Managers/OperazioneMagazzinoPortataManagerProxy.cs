using DataAccessRemote.Managers.Base;

namespace DataAccessRemote.Managers
{
    public class OperazioneMagazzinoPortataManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "operazionemagazzinoportata/";
        /// <summary>
        /// scarico true takes quantita out of the stock, false puts it in. The response is not
        /// checked.
        /// </summary>
        public void EffettuaCaricoScarico(Guid IdPortata, bool scarico, int quantita)
        {
            string path = remotePath + IdPortata.ToString() + "/" + scarico.ToString() + "/" + quantita.ToString();
            Client.GetAsync(path).GetAwaiter().GetResult();
        }
    }
}

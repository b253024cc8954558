/*
 * Wraps the bill routes under "conto/": creating and changing bills, settling them fully or in
 * part, reopening and deleting them, setting discount and surcharge, and reading open bills,
 * settled bills and statistics. Every method blocks the caller until its HTTP call ends. Reads
 * decode the JSON body into the requested type and give null on a non-success status. The void
 * methods drop the response, so only transport failures reach the caller, as exceptions.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    /// <summary>
    /// Amounts travel in the body, not the path, so their text form does not depend on the culture.
    /// Reads return null on a non-success status.
    /// </summary>
    public class ContoManagerProxy : ManagerProxy
    {
        /// <summary>
        /// Ends in a slash and has no leading one, so it resolves under the client's BaseAddress,
        /// which NewClient always ends with a slash; "conto/" + "banco" becomes the relative path
        /// conto/banco.
        /// </summary>
        private readonly string remotePath = "conto/";
        /// <summary>
        /// Returns the tables and takeaways with an open bill, as GetTavoliAsportoConConto does.
        /// </summary>
        public List<TavoloConConto> Add(Conto conto)
        {
            // GetAwaiter().GetResult() blocks the calling thread until the PUT completes, and it
            // rethrows a transport failure as that exception itself rather than as an
            // AggregateException.
            HttpResponseMessage response = Client.PutAsJsonAsync(remotePath, conto).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<TavoloConConto>>().GetAwaiter().GetResult();
            }
            // Null for a list type; callers must check for it before use, as with every read in
            // this class.
            return default;
        }
        /// <summary>
        /// Returns the tables and takeaways with an open bill, as GetTavoliAsportoConConto does.
        /// </summary>
        public List<TavoloConConto> Modify(Conto conto)
        {
            HttpResponseMessage response = Client.PostAsJsonAsync(remotePath, conto).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<TavoloConConto>>().GetAwaiter().GetResult();
            }
            return default;
        }
        public void AddBanco(Conto conto)
        {
            string path = remotePath + "banco";
            // The response is dropped, so a refused counter bill is not reported to the caller.
            Client.PutAsJsonAsync(path, conto).GetAwaiter().GetResult();
        }
        public TavoliAsporti SaldaConto(Guid IdConto, decimal totale, DateTime data)
        {
            // The time is written as day-month-year, then hours, minutes and seconds, joined by
            // hyphens and underscores. It has no slash or colon, so it stays a single path segment
            // after the bill id.
            string path = remotePath + "salda/" + IdConto.ToString() + "/" + string.Format("{0:dd-MM-yyyy_HH_mm_ss}", data);
            // The amount goes as a bare JSON number in the body, while the bill id and time stay
            // in the path.
            HttpResponseMessage response = Client.PostAsJsonAsync(path, totale).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<TavoliAsporti>().GetAwaiter().GetResult();
            }
            return default;
        }
        /// <summary>
        /// Settles the items of the bill whose P is true, and numeroCoperti of its covers.
        /// </summary>
        public TavoliAsporti SaldaContoParziale(Conto conto, int numeroCoperti, DateTime data)
        {
            // The count of covers to settle is a path segment; which items are settled travels
            // inside the posted conto.
            string path = remotePath + "saldaparziale/" + numeroCoperti.ToString() + "/" + string.Format("{0:dd-MM-yyyy_HH_mm_ss}", data);
            HttpResponseMessage response = Client.PostAsJsonAsync(path, conto).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<TavoliAsporti>().GetAwaiter().GetResult();
            }
            return default;
        }
        public void EliminaConto(Guid IdConto)
        {
            string path = remotePath + IdConto.ToString();
            // DELETE on conto/{id}; a non-success status is not checked.
            Client.DeleteAsync(path).GetAwaiter().GetResult();
        }
        /// <summary>
        /// Reopens a settled bill.
        /// </summary>
        public void Ripristina(Guid IdConto)
        {
            string path = remotePath + "ripristina/" + IdConto.ToString();
            // A plain GET triggers the reopening, and its response, a failure status included, is
            // dropped.
            Client.GetAsync(path).GetAwaiter().GetResult();
        }
        /// <summary>
        /// Null also when the table has no open bill.
        /// </summary>
        public Conto GetNonSaldatoByTavolo(Guid IdUtente, int numeroTavolo)
        {
            // The user id and the table number each fill one segment; table 4 gives a path ending
            // in "/4".
            string path = remotePath + "nonsaldato/" + IdUtente.ToString() + "/" + numeroTavolo.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<Conto>().GetAwaiter().GetResult();
            }
            return default;
        }
        /// <summary>
        /// As GetNonSaldatoByTavolo, without the comande.
        /// </summary>
        public Conto GetNonSaldatoByTavoloNoComande(Guid IdUtente, int numeroTavolo)
        {
            // Same segments as GetNonSaldatoByTavolo, under a separate route name.
            string path = remotePath + "nonsaldatonocomande/" + IdUtente.ToString() + "/" + numeroTavolo.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<Conto>().GetAwaiter().GetResult();
            }
            return default;
        }
        /// <summary>
        /// The takeaways, when any is open, come as one more entry with NumT -1.
        /// </summary>
        public List<TavoloConConto> GetTavoliAsportoConConto(Guid IdUtente)
        {
            // One GET per user; the body is decoded as a list of TavoloConConto.
            string path = remotePath + "tavoliasportoconconto/" + IdUtente.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<TavoloConConto>>().GetAwaiter().GetResult();
            }
            return default;
        }
        public TavoliAsporti GetTavoliConContoAsporti(Guid IdUtente)
        {
            // Same user-only path shape as the route above, decoded as one TavoliAsporti instead
            // of a list.
            string path = remotePath + "tavoliconcontoasporti/" + IdUtente.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<TavoliAsporti>().GetAwaiter().GetResult();
            }
            return default;
        }
        public TavoliAsportiSaldati GetTavoliConContoAsportiSaldati(Guid IdUtente)
        {
            string path = remotePath + "tavoliconcontoasportisaldati/" + IdUtente.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<TavoliAsportiSaldati>().GetAwaiter().GetResult();
            }
            return default;
        }
        public List<Conto> GetUltimiSaldati(Guid IdUtente)
        {
            // Decoded as a list of Conto; null on a non-success status, so an empty result and a
            // failure are told apart.
            string path = remotePath + "ultimisaldati/" + IdUtente.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Conto>>().GetAwaiter().GetResult();
            }
            return default;
        }
        /// <summary>
        /// A null sconto removes the discount.
        /// </summary>
        public void ImpostaSconto(Guid IdConto, decimal? sconto)
        {
            string path = remotePath + "sconto/" + IdConto.ToString();
            // A null sconto is posted as the JSON literal null; the response is not checked.
            Client.PostAsJsonAsync(path, sconto).GetAwaiter().GetResult();
        }
        /// <summary>
        /// A null sovrapprezzo removes the surcharge.
        /// </summary>
        public void ImpostaSovrapprezzo(Guid IdConto, Sovrapprezzo sovrapprezzo)
        {
            string path = remotePath + "sovrapprezzo/" + IdConto.ToString();
            // Posts the whole Sovrapprezzo object as the body, or the JSON literal null when it is
            // null.
            Client.PostAsJsonAsync(path, sovrapprezzo).GetAwaiter().GetResult();
        }
        public StatisticaGiornalieraSerializzabile GetStatisticheGiornaliere(Guid IdUtente, int anno, int mese, int giorno)
        {
            // The three statistics reads share "statistiche/{user}/" and differ only in how many
            // number segments follow: three for a day, two for a month, one for a year. Numbers
            // are not zero-padded, so mese 7 and giorno 4 give ".../7/4".
            string path = remotePath + "statistiche/" + IdUtente.ToString() + "/" + anno.ToString() + "/" + mese.ToString() + "/" + giorno.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<StatisticaGiornalieraSerializzabile>().GetAwaiter().GetResult();
            }
            return default;
        }
        public StatisticaSerializzabile GetStatisticheMensili(Guid IdUtente, int anno, int mese)
        {
            string path = remotePath + "statistiche/" + IdUtente.ToString() + "/" + anno.ToString() + "/" + mese.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<StatisticaSerializzabile>().GetAwaiter().GetResult();
            }
            return default;
        }
        public StatisticaSerializzabile GetStatisticheAnnuali(Guid IdUtente, int anno)
        {
            string path = remotePath + "statistiche/" + IdUtente.ToString() + "/" + anno.ToString();
            HttpResponseMessage response = Client.GetAsync(path).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<StatisticaSerializzabile>().GetAwaiter().GetResult();
            }
            return default;
        }
        public void EliminaStatistiche(Guid IdUtente)
        {
            string path = remotePath + "statistiche/" + IdUtente.ToString();
            // DELETE on "statistiche/{user}" with no number segment, a path none of the three
            // reads uses.
            Client.DeleteAsync(path).GetAwaiter().GetResult();
        }
    }
}

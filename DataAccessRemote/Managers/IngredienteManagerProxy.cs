/*
 * Manages ingredients in two ways. Instance methods call the "ingrediente/" routes of the service.
 * The two static methods ending in Local read the local DataAccess store instead and wrap each
 * model in the transfer type. Add and Modify throw on a non-success status through
 * EnsureSuccessStatusCode, Remove ignores the status, and Get returns null for it.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    public class IngredienteManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "ingrediente/";
        public void Add(Ingrediente ingrediente)
        {
            Client.PutAsJsonAsync(remotePath, ingrediente).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public void Modify(Ingrediente ingrediente)
        {
            Client.PostAsJsonAsync(remotePath, ingrediente).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public static List<Objects.Ingrediente> GetAllLocal(string Descrizione)
        {
            // Reads the local store, not the service; the result keeps the store's order and is
            // empty when nothing matches.
            List<DataAccess.Models.Ingrediente> ingredienti = DataAccess.Managers.IngredienteManager.GetAll(Descrizione);
            List<Objects.Ingrediente> o = new();
            foreach (var item in ingredienti)
            {
                o.Add(new Objects.Ingrediente(item));
            }
            return o;
        }
        public static List<Objects.Ingrediente> GetAllAttiviLocal()
        {
            List<DataAccess.Models.Ingrediente> ingredienti = DataAccess.Managers.IngredienteManager.GetAllAttive();
            List<Objects.Ingrediente> o = new();
            foreach (var item in ingredienti)
            {
                o.Add(new Objects.Ingrediente(item));
            }
            return o;
        }
        /// <summary>
        /// Unlike Add and Modify, a failed delete does not throw.
        /// </summary>
        public void Remove(Guid IdIngrediente)
        {
            string path = remotePath + IdIngrediente.ToString();
            Client.DeleteAsync(path).GetAwaiter().GetResult();
        }
        public List<Objects.Ingrediente> Get(List<Guid> Ids)
        {
            // The ids travel as a JSON array in the POST body to "ingrediente/filtered", so the
            // length of the list does not change the URL.
            string path = remotePath + "filtered";
            HttpResponseMessage response = Client.PostAsJsonAsync(path, Ids).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Objects.Ingrediente>>().GetAwaiter().GetResult();
            }
            return default;
        }
    }
}

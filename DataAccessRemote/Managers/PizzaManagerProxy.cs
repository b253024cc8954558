/*
 * Manages pizzas through the "pizza/" routes and, in its static methods, through the local
 * DataAccess store. Writes throw on a non-success status. Remove ignores the status, and Get
 * returns null for it. The local reads turn each model into an Objects.Pizza through its
 * constructor and keep the store's order.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    public class PizzaManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "pizza/";
        public void Add(Pizza pizza)
        {
            // EnsureSuccessStatusCode throws HttpRequestException when the status is not a
            // success, so a rejected pizza stops the caller.
            Client.PutAsJsonAsync(remotePath, pizza).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public void Modify(Pizza pizza)
        {
            Client.PostAsJsonAsync(remotePath, pizza).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public static List<Objects.Pizza> GetAllLocal(string Nome)
        {
            // Filters by Nome in the local store, with no service call.
            List<DataAccess.Models.Pizza> pizze = DataAccess.Managers.PizzaManager.GetAll(Nome);
            List<Objects.Pizza> o = new();
            foreach (var item in pizze)
            {
                o.Add(new Objects.Pizza(item));
            }
            return o;
        }
        public static List<Objects.Pizza> GetAllAttiveLocalByNome(string Nome)
        {
            List<DataAccess.Models.Pizza> pizze;
            // An empty name returns all active pizzas, as in BevandaManagerProxy.
            if (Nome != string.Empty)
            {
                // A null Nome is not equal to string.Empty, so it takes this branch rather than
                // the one that lists every active pizza.
                pizze = DataAccess.Managers.PizzaManager.GetAllAttiveByNome(Nome);
            }
            else
            {
                pizze = DataAccess.Managers.PizzaManager.GetAllAttive();
            }
            List<Objects.Pizza> o = new();
            foreach (var item in pizze)
            {
                o.Add(new Objects.Pizza(item));
            }
            return o;
        }
        public void Remove(Guid IdPizza)
        {
            string path = remotePath + IdPizza.ToString();
            Client.DeleteAsync(path).GetAwaiter().GetResult();
        }
        public List<Objects.Pizza> Get(List<Guid> Ids)
        {
            string path = remotePath + "filtered";
            // The id list is posted as the JSON body to "pizza/filtered"; null on a non-success
            // status.
            HttpResponseMessage response = Client.PostAsJsonAsync(path, Ids).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Objects.Pizza>>().GetAwaiter().GetResult();
            }
            return default;
        }
    }
}

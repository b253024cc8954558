/*
 * Handles the links between ingredients and pizzas. Instance methods go to the "ingredientepizza/"
 * routes, and the two static Local methods read the local DataAccess store and convert each model
 * with the IngredientePizza constructor. Add and Modify throw HttpRequestException through
 * EnsureSuccessStatusCode on a non-success status, Remove does not check it, and Get returns null.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Managers.Base;
using System.Net.Http;

namespace DataAccessRemote.Managers
{
    public class IngredientePizzaManagerProxy : ManagerProxy
    {
        private readonly string remotePath = "ingredientepizza/";
        public void Add(IngredientePizza ingredientePizza)
        {
            Client.PutAsJsonAsync(remotePath, ingredientePizza).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public void Modify(IngredientePizza ingredientePizza)
        {
            Client.PostAsJsonAsync(remotePath, ingredientePizza).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
        public static List<Objects.IngredientePizza> GetAllLocal(string Descrizione)
        {
            // Filters by Descrizione in the local store; no HTTP call is made, so ResetConnection
            // has no effect here.
            List<DataAccess.Models.IngredientePizza> ingredienti = DataAccess.Managers.IngredientePizzaManager.GetAll(Descrizione);
            List<Objects.IngredientePizza> o = new();
            foreach (var item in ingredienti)
            {
                o.Add(new Objects.IngredientePizza(item));
            }
            return o;
        }
        public static List<Objects.IngredientePizza> GetAllAttiviLocal()
        {
            // The local store decides which links count as active; each one is wrapped in the same
            // order.
            List<DataAccess.Models.IngredientePizza> ingredienti = DataAccess.Managers.IngredientePizzaManager.GetAllAttive();
            List<Objects.IngredientePizza> o = new();
            foreach (var item in ingredienti)
            {
                o.Add(new Objects.IngredientePizza(item));
            }
            return o;
        }
        public void Remove(Guid IdIngredientePizza)
        {
            string path = remotePath + IdIngredientePizza.ToString();
            Client.DeleteAsync(path).GetAwaiter().GetResult();
        }
        public List<Objects.IngredientePizza> Get(List<Guid> Ids)
        {
            // Ids go as the JSON body of a POST to "ingredientepizza/filtered".
            string path = remotePath + "filtered";
            HttpResponseMessage response = Client.PostAsJsonAsync(path, Ids).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsAsync<List<Objects.IngredientePizza>>().GetAwaiter().GetResult();
            }
            return default;
        }
    }
}

using DataAccessRemote.Objects;

namespace RemoteService;

/// <summary>
/// The service's state, in memory; every request takes Lock while it reads or changes it.
/// </summary>
public static partial class Store
{
    public static readonly object Lock = new();

    /// <summary>
    /// Reads under Lock and answers with the result as JSON.
    /// </summary>
    public static IResult Answer(Func<object> read)
    {
        lock (Lock)
            return Server.Json(read());
    }

    public static void Change(Action change)
    {
        lock (Lock)
            change();
    }

    public static readonly List<TipoPortata> TipiPortata = new();
    public static readonly List<Portata> Portate = new();
    public static readonly List<TipoBevanda> TipiBevanda = new();
    public static readonly List<Bevanda> Bevande = new();
    public static readonly List<TipoPizza> TipiPizza = new();
    public static readonly List<Pizza> Pizze = new();
    public static readonly List<Ingrediente> Ingredienti = new();
    public static readonly List<IngredientePizza> IngredientiPizza = new();
    public static readonly List<Tavolo> Tavoli = new();
}

// Part of the stand-in of the restaurant's remote REST service (see Program.cs): the routes of the
// menu and tables (the nine catalogue kinds) and of the sync of the clients' local cache.
using DataAccessRemote.Objects;

namespace RemoteService;

public static class CatalogoRoutes
{
    private static readonly Catalogo<TipoPortata> TipiPortata = new(Store.TipiPortata, o => o.IdU, o => o.UM,
        inUse: id => Store.Portate.Exists(p => p.IdTP == id));
    private static readonly Catalogo<Portata> Portate = new(Store.Portate, o => o.IdU, o => o.UM,
        o => o.TP = Store.TipiPortata.Find(t => t.I == o.IdTP));
    private static readonly Catalogo<TipoBevanda> TipiBevanda = new(Store.TipiBevanda, o => o.IdU, o => o.UM,
        inUse: id => Store.Bevande.Exists(b => b.IdTB == id));
    private static readonly Catalogo<Bevanda> Bevande = new(Store.Bevande, o => o.IdU, o => o.UM,
        o => o.TB = Store.TipiBevanda.Find(t => t.I == o.IdTB));
    private static readonly Catalogo<TipoPizza> TipiPizza = new(Store.TipiPizza, o => o.IdU, o => o.UM,
        inUse: id => Store.Pizze.Exists(p => p.IdTP == id));
    private static readonly Catalogo<Pizza> Pizze = new(Store.Pizze, o => o.IdU, o => o.UM,
        o => o.TP = Store.TipiPizza.Find(t => t.I == o.IdTP));
    private static readonly Catalogo<Ingrediente> Ingredienti = new(Store.Ingredienti, o => o.IdU, o => o.UM);
    private static readonly Catalogo<IngredientePizza> IngredientiPizza = new(Store.IngredientiPizza, o => o.IdU, o => o.UM);
    private static readonly Catalogo<Tavolo> Tavoli = new(Store.Tavoli, o => o.IdU, o => o.UM);

    public static void Map(WebApplication app)
    {
        TipiPortata.Map(app, "tipoportata");
        Portate.Map(app, "portata");
        TipiBevanda.Map(app, "tipobevanda");
        Bevande.Map(app, "bevanda");
        TipiPizza.Map(app, "tipopizza");
        Pizze.Map(app, "pizza");
        Ingredienti.Map(app, "ingrediente");
        IngredientiPizza.Map(app, "ingredientepizza");
        Tavoli.Map(app, "tavolo");

        // The stock windows list every item with its type and show those with GestM themselves.
        app.MapGet("bevanda/{idUtente:guid}", (Guid idUtente) => Store.Answer(() => Bevande.OfUser(idUtente)));
        app.MapGet("bevanda/magazzino/{idUtente:guid}", (Guid idUtente) => Store.Answer(() => Bevande.OfUser(idUtente)));
        app.MapGet("portata/magazzino/{idUtente:guid}", (Guid idUtente) => Store.Answer(() => Portate.OfUser(idUtente)));
        app.MapGet("tavolo/{idUtente:guid}", (Guid idUtente) => Store.Answer(() => Tavoli.OfUser(idUtente)));
        app.MapGet("tavolo/numero/{idUtente:guid}/{numero:int}", (Guid idUtente, int numero) =>
            Store.Answer(() => Tavoli.Read(o => o.IdU == idUtente && o.Num == numero).FirstOrDefault()));

        // No list is ever null: an empty list empties that kind in the client's cache.
        app.MapGet("sync/{idUtente:guid}", (Guid idUtente) => Store.Answer(() => new SAO
        {
            TP = TipiPortata.Sync(idUtente),
            P = Portate.Sync(idUtente),
            TB = TipiBevanda.Sync(idUtente),
            B = Bevande.Sync(idUtente),
            TPz = TipiPizza.Sync(idUtente),
            Pz = Pizze.Sync(idUtente),
            I = Ingredienti.Sync(idUtente),
            IP = IngredientiPizza.Sync(idUtente),
            T = Tavoli.Sync(idUtente),
        }));
    }
}

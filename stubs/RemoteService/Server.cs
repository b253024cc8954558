using Newtonsoft.Json;

namespace RemoteService;

/// <summary>
/// Builds the stand-in service. Bodies are read and answers written with Newtonsoft, as the proxies
/// do: System.Text.Json would drop public fields and ignore [JsonIgnore].
/// </summary>
public static class Server
{
    public static WebApplication Build(string[] args)
    {
        WebApplication app = WebApplication.CreateBuilder(args).Build();
        CatalogoRoutes.Map(app);
        UtenteRoutes.Map(app);
        ContoRoutes.Map(app);
        ComandaRoutes.Map(app);
        StatisticheRoutes.Map(app);
        MagazzinoRoutes.Map(app);
        return app;
    }

    public static async Task<T> Body<T>(HttpRequest request)
    {
        using StreamReader reader = new(request.Body);
        // Replace: by default Newtonsoft first reads a property to fill the object it holds, and the
        // items' Po, Pz and B getters would then read a local SQLite file.
        return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync(),
            new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
    }

    public static IResult Json(object value) =>
        Results.Content(JsonConvert.SerializeObject(value), "application/json");
}

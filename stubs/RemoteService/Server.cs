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
        return app;
    }

    public static async Task<T> Body<T>(HttpRequest request)
    {
        using StreamReader reader = new(request.Body);
        return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
    }

    public static IResult Json(object value) =>
        Results.Content(JsonConvert.SerializeObject(value), "application/json");
}

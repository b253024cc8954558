using DataAccessRemote.Managers.Base;
using Microsoft.AspNetCore.Builder;

namespace Tests;

/// <summary>
/// Starts the remote-service stand-in on a free loopback port and points the proxies at it.
/// </summary>
public sealed class RemoteServiceFixture : IDisposable
{
    private readonly WebApplication app = RemoteService.Server.Build(new[] { "--urls", "http://127.0.0.1:0" });

    public RemoteServiceFixture()
    {
        app.StartAsync().GetAwaiter().GetResult();
        Environment.SetEnvironmentVariable("DATAACCESSREMOTE_URL", app.Urls.First());
        ManagerProxy.ResetConnection();
    }

    public void Dispose() => app.StopAsync().GetAwaiter().GetResult();
}

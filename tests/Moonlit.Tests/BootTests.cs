/*
 * Boot tests whose helper types sit in the scanned test assembly, so the boot scan finds them: a
 * module that adds a response header, an initializer and a configurer that record they ran, and
 * two container setups that record calls. Tests point CONFIG_PATH at a temporary folder of config
 * files, then check serving end to end, which config source wins, setup order, container setups by
 * builder type and the default assembly list.
 */
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Moonlit.Boot;
using Xunit;

namespace Moonlit.Tests;

// Modules of this assembly: the boot scan finds them, as it finds a caller's.
public class TestModule : IBootSetup, IApplicationBoot
{
    /// <summary>
    /// Static because the boot code creates the scanned instance itself; the test reads what it
    /// recorded.
    /// </summary>
    public static List<string> Setups { get; } = new();

    public void Setup(IBootSetupContext context)
    {
        Setups.Add("scanned");
        context.AddBoot(this);
    }

    public void Use(IApplicationBuilder app) =>
        app.Use((http, next) => { http.Response.Headers["X-Test-Boot"] = "module"; return next(http); });
}

public class TestInitializer : IBootInitializer
{
    public static bool Ran { get; set; }
    public void Init() => Ran = true;
}

public class TestConfigure : IBootConfigure
{
    public static string SeenBootstrap { get; set; }

    public void Configure(IBootConfigureContext context)
    {
        // Reads x before adding its own source, so it sees the value the files supplied so far;
        // the test expects bootstrap's value.
        SeenBootstrap = context.Configuration["x"];
        context.ConfigurationBuilder.AddInMemoryCollection(new Dictionary<string, string> { ["x"] = "configure", ["y"] = "configure" });
    }
}

public class ContainerA
{
    public List<string> Calls { get; } = new();
    public IReadOnlyCollection<System.Reflection.Assembly> Assemblies { get; set; }
}

/// <summary>
/// Derives from ContainerA so the test can show that a setup for ContainerA does not run for a
/// ContainerB.
/// </summary>
public class ContainerB : ContainerA
{
}

public class SetupA : IBootContainerSetup<ContainerA>
{
    public void Setup(IBootSetupContext context) { }
    public void ConfigureContainerBuilder(IConfigureContainerContext<ContainerA> context) => context.ContainerBuilder.Calls.Add("A");
}

public class SetupB : IBootContainerSetup<ContainerB>
{
    public void Setup(IBootSetupContext context) { }

    public void ConfigureContainerBuilder(IConfigureContainerContext<ContainerB> context)
    {
        context.ContainerBuilder.Calls.Add("B");
        context.ContainerBuilder.Assemblies = context.Assemblies;
    }
}

class TestStartup : IStartup
{
    public TaskCompletionSource<WebApplication> Started { get; } = new();

    public void Use(WebApplication webApplication)
    {
        webApplication.MapGet("/ping", (Server server, IMoonlitApplication application) => $"pong {server.Port} {application.ApplicationName}");
        // Signals the test once the host has started, handing over the application so the test can
        // stop it.
        webApplication.Lifetime.ApplicationStarted.Register(() => Started.SetResult(webApplication));
    }
}

class AddedSetup : IBootSetup
{
    public void Setup(IBootSetupContext context) => TestModule.Setups.Add("added");
}

// One class, so that the tests that set CONFIG_PATH or boot never run in parallel.
public class BootTests
{
    static string ConfigDir(params (string Name, string Text)[] files)
    {
        var dir = Directory.CreateTempSubdirectory("moonlit").FullName;
        foreach (var (name, text) in files)
            File.WriteAllText(Path.Combine(dir, name), text);
        // Process-wide and with a trailing slash; it must be set before any boot call reads it.
        Environment.SetEnvironmentVariable("CONFIG_PATH", dir + "/");
        return dir;
    }

    static WebApplicationBuilder NewBuilder() =>
        WebApplication.CreateBuilder(new WebApplicationOptions { EnvironmentName = "Test" });

    [Fact]
    public async Task Run_ServesTheStartupThroughTheModulesBootSteps()
    {
        // Port 0 lets the OS choose a free port; the listener stops at once so the server can bind
        // that port through app.yaml.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        ConfigDir(("app.yaml", $"server:\n  port: {port}\n"));
        var startup = new TestStartup();
        // Run blocks until the host stops, so it runs on a background thread and the test waits
        // for Started instead.
        var thread = new Thread(() => MoonlitBoot.Run(Array.Empty<string>(), startup)) { IsBackground = true };
        thread.Start();

        var app = await startup.Started.Task.WaitAsync(TimeSpan.FromSeconds(60));
        try
        {
            using var client = new HttpClient();
            var response = await client.GetAsync($"http://localhost:{port}/ping");
            Assert.Equal($"pong {port} {System.Reflection.Assembly.GetEntryAssembly().GetName().Name.ToLowerInvariant()}", await response.Content.ReadAsStringAsync());
            Assert.Equal("module", response.Headers.GetValues("X-Test-Boot").Single());
        }
        finally
        {
            await app.StopAsync();
        }

        // Stopping the app must let Run return, ending the thread within the timeout.
        Assert.True(thread.Join(TimeSpan.FromSeconds(30)));
    }

    [Fact]
    public void ConfigureBuilder_LaterSourcesWin_AndBootstrapOverridesConfigurers()
    {
        // Per key: x and a exist only in bootstrap, b is overridden by app.yaml, c by app.json, d
        // by app-test.yaml for the Test environment; y comes only from the configurer, and x keeps
        // bootstrap's value over it.
        ConfigDir(
            ("bootstrap.yaml", "x: bootstrap\na: bootstrap\nb: bootstrap\nc: bootstrap\nd: bootstrap\n"),
            ("app.yaml", "b: app\nc: app\nd: app\n"),
            ("app.json", "{\"c\": \"json\", \"d\": \"json\"}"),
            ("app-test.yaml", "d: env\n"));
        var builder = NewBuilder();

        MoonlitBoot.ConfigureBuilder(builder, new[] { typeof(BootTests).Assembly });

        var config = builder.Configuration;
        Assert.True(TestInitializer.Ran);
        Assert.Equal("bootstrap", TestConfigure.SeenBootstrap);
        Assert.Equal(new[] { "bootstrap", "configure", "bootstrap", "app", "json", "env" },
            new[] { config["x"], config["y"], config["a"], config["b"], config["c"], config["d"] });
    }

    [Fact]
    public void ConfigureServices_RunsScannedSetupsBeforeAddedOnes_AndRegistersTheApplication()
    {
        var builder = NewBuilder();
        var moonlit = builder.Services.AddMoonlit(builder);
        Assert.Same(moonlit, builder.Services.GetMoonlit());
        // Cleared after AddMoonlit so the list holds only what ConfigureServices runs: scanned
        // setups first, then added ones.
        TestModule.Setups.Clear();

        moonlit.AddInstaller(new AddedSetup());
        moonlit.ConfigureServices();

        Assert.Equal(new[] { "scanned", "added" }, TestModule.Setups);
        var application = builder.Services.BuildServiceProvider().GetRequiredService<IMoonlitApplication>();
        // The registered application reports the host's application and environment names in lower
        // case.
        Assert.Equal(builder.Environment.ApplicationName.ToLowerInvariant(), application.ApplicationName);
        Assert.Equal("test", application.EnvironmentName);
    }

    [Fact]
    public void ConfigureContainer_RunsOnlyTheSetupsOfThatBuilderType()
    {
        var builder = NewBuilder();
        var library = typeof(MoonlitBoot).Assembly;
        // The library is added twice, yet the container must receive it once.
        var moonlit = builder.Services.AddMoonlit(builder).AddAssembly(library).AddAssembly(library);
        var container = new ContainerB();

        moonlit.ConfigureContainer(container);

        Assert.Equal(new[] { "B" }, container.Calls);
        Assert.Single(container.Assemblies, library);
    }

    [Fact]
    public void GetDefaultAssemblies_YieldsEachOnce_EntryLast()
    {
        var assemblies = BootUtils.GetDefaultAssemblies().ToList();

        // Comparing with Distinct rules out duplicates; the xunit assembly must be left out and
        // the entry assembly must come last.
        Assert.Equal(assemblies.Distinct(), assemblies);
        Assert.Contains(typeof(BootTests).Assembly, assemblies);
        Assert.DoesNotContain(typeof(Xunit.FactAttribute).Assembly, assemblies);
        Assert.Same(System.Reflection.Assembly.GetEntryAssembly(), assemblies.Last());
    }
}

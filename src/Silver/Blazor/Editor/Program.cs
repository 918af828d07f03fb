/*
 * Starts the editor: it reads the solution named by the SolutionFile setting, registers it with
 * the search services, and serves the App shell with interactive server components. Static files
 * come from two places: the build's web assets, and the node_modules folder under the /lib path.
 */
using System.Text.Json;
using Microsoft.Extensions.FileProviders;
using Silver.Application;
using Silver.Blazor.Editor.Components;
using Silver.Blazor.Editor.Components.Actions.ActionServices;
using Silver.Blazor.Editor.Data;
using Silver.Blazor.Editor.Services;
using Silver.Blazor.ExtendedServices;
using Silver.Services;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor;

public class Program
{
    public static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        // blazor.web.js is a static web asset of the build, served in every environment.
        builder.WebHost.UseStaticWebAssets();
        // The solution is read once at startup, so a missing setting or file stops the app before
        // it serves anything.
        var solution = JsonSerializer.Deserialize<SilverSolution>(File.ReadAllText(builder.Configuration["SolutionFile"]));
        AddServices(builder.Services, solution);
        builder.Services.AddRazorComponents().AddInteractiveServerComponents();

        var app = builder.Build();
        // Bootstrap and Font Awesome, as npm installed them.
        app.UseStaticFiles(new StaticFileOptions
        {
            FileProvider = new PhysicalFileProvider(Path.Combine(builder.Environment.ContentRootPath, "node_modules")),
            RequestPath = "/lib"
        });
        // Razor component endpoints require antiforgery middleware; it comes after static files,
        // so requests for those files end before it runs.
        app.UseAntiforgery();
        app.MapStaticAssets();
        app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
        app.Run();
    }

    /// <summary>
    /// The opened solution and the services of the search.
    /// </summary>
    public static void AddServices(IServiceCollection services, SilverSolution solution)
    {
        services.AddSingleton(solution);
        services.AddSingleton<ISolutionService, SolutionService>();
        // Each interface of SolutionEditService gets its own registration, so each interface
        // resolves to a separate singleton instance.
        foreach (var editService in typeof(SolutionEditService).GetInterfaces())
            services.AddSingleton(editService, typeof(SolutionEditService));
        services.AddSingleton<ISearchEditService, SearchEditServiceDev>();
        services.AddSingleton<IActionSearchService, ActionSearchService>();
        services.AddSingleton<IUISearchService, UISearchService>();
        // Scoped, so each circuit keeps its own list of search result ids.
        services.AddScoped<IEditorAppState, EditorAppState>();
        services.AddSingleton<ISilverJsHandler, SilverJsHandler>();
        services.AddSingleton<IActionTemplateService, ActionTemplateService>();
    }
}

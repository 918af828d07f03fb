/*
 * Loads a solution, either from the example JSON found by searching upward from the test output
 * directory or from an inline configuration. It registers that solution through the program's own
 * service setup and renders the search page. It then types a term, clicks, and collects the result
 * link targets.
 */
using System.Text.Json;
using Bunit;
using Silver.Application;
using Silver.Blazor.Editor.Components.Solution.SearchComponents;

namespace Silver.Blazor.Editor.Tests;

/// <summary>
/// Reads solutions as the program does and searches them through the search page.
/// </summary>
public static class Searching
{
    /// <summary>
    /// Computed once, when the class is first used, so the directory search runs only once per test
    /// run.
    /// </summary>
    public static string Root { get; } = FindRoot();

    public static SilverSolution Example() =>
        JsonSerializer.Deserialize<SilverSolution>(File.ReadAllText(Path.Combine(Root, "example", "solution.json")));

    public static SilverSolution Solution(string configuration) =>
        JsonSerializer.Deserialize<SilverSolution>($$"""{ "Configuration": {{configuration}} }""");

    public static IRenderedComponent<SearchPage> Open(this BunitContext context, SilverSolution solution)
    {
        Program.AddServices(context.Services, solution);
        return context.Render<SearchPage>();
    }

    public static IRenderedComponent<SearchPage> Search(this IRenderedComponent<SearchPage> page, string term)
    {
        page.Find("input[placeholder=Search]").Change(term);
        // Clicks the first button on the page.
        page.Find("button").Click();
        return page;
    }

    public static IRenderedComponent<SearchPage> Search(this BunitContext context, SilverSolution solution, string term) =>
        context.Open(solution).Search(term);

    public static List<string> Links(this IRenderedComponent<SearchPage> page) =>
        page.FindAll("a").Select(link => link.GetAttribute("href")).ToList();

    private static string FindRoot()
    {
        var directory = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(directory, "example", "solution.json")))
            directory = Path.GetDirectoryName(directory.TrimEnd(Path.DirectorySeparatorChar));
        return directory;
    }
}

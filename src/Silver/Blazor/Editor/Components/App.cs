/*
 * Renders the whole HTML document. The head loads Bootstrap and Font Awesome from the lib path
 * that Program maps to node_modules, and the body hosts the search page, followed by the framework
 * script.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Components.Solution.SearchComponents;

namespace Silver.Blazor.Editor.Components;

/// <summary>
/// The HTML shell: Bootstrap 4 and Font Awesome 5 for the results' markup, then the search page in
/// interactive server mode.
/// </summary>
public class App : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<!DOCTYPE html>\n");
        builder.OpenElement(1, "html");
        builder.AddAttribute(2, "lang", "en");
        builder.OpenElement(3, "head");
        // The base href of / makes the relative lib/ and _framework/ paths resolve from the site
        // root.
        builder.AddMarkupContent(4, "<meta charset=\"utf-8\">\n"
            + "<meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\">\n"
            + "<base href=\"/\">\n"
            + "<title>Search</title>\n"
            + "<link rel=\"stylesheet\" href=\"lib/bootstrap/dist/css/bootstrap.min.css\">\n"
            + "<link rel=\"stylesheet\" href=\"lib/@fortawesome/fontawesome-free/css/all.min.css\">\n");
        builder.CloseElement();
        builder.OpenElement(5, "body");
        builder.OpenComponent<SearchPage>(6);
        // Without this mode the page would render once as static HTML, and its inputs and button
        // would not respond.
        builder.AddComponentRenderMode(RenderMode.InteractiveServer);
        builder.CloseComponent();
        builder.AddMarkupContent(7, "<script src=\"_framework/blazor.web.js\"></script>\n");
        builder.CloseElement();
        builder.CloseElement();
    }
}

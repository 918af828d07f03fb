/*
 * Renders a heading and an indented search-group container for dynamic parameter metadata, both
 * wrapped in a div that is hidden when HasParameter is false.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Models.Actions;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents;

public class SilverDynamicParameterMetaSearchResult : SilverSolutionComponentBase
{
    [CascadingParameter(Name = "SearchTerm")]
    public string SearchTerm { get; set; }
    [CascadingParameter(Name = "SearchViewModel")]
    public SearchViewModel SearchViewModel { get; set; }

    [Parameter]
    public List<ActionVariableDynamicMeta> DynamicMeta { get; set; }
    [Parameter]
    public string[] UrlSegments { get; set; }
    [Parameter]
    public string SearchTitleText { get; set; }
    [Parameter]
    public Action<bool> ComponentHasLink { get; set; }
    [Parameter]
    public bool IsVisible { get; set; }
    [Parameter]
    public int Depth { get; set; }
    [Parameter]
    public bool HasParameter { get; set; }
    [Parameter]
    public bool IsAction { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The indent is 15 pixels per depth level, so Depth 3 gives 45px on both the heading
        // padding and the group margin.
        var indent = Depth * 15;

        builder.OpenElement(0, "div");
        // With HasParameter false the markup is still rendered but carries Bootstrap's d-none
        // class, so it stays in the DOM without being displayed.
        builder.AddAttribute(1, "class", HasParameter ? "" : "d-none");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "style", $"padding-left:{indent}px;margin-top:.5rem;");
        builder.AddContent(4, SearchTitleText);
        builder.CloseElement();
        builder.AddMarkupContent(5, "\n        ");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "search-group");
        builder.AddAttribute(8, "style", $"margin-left:{indent}px;");
        builder.CloseElement();

        builder.CloseElement();
    }
}

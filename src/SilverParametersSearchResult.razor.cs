/*
 * Lists every parameter in a SilverParameters collection as a GenericL1SearchResultComponent under
 * an indented heading. Each child gets the same Depth, UrlSegments and IsAction, and its
 * ComponentHasLink reports are forwarded to this component's callback. No match check happens
 * here, so every parameter in the collection gets a child.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Models.SilverModels;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents;

public class SilverParametersSearchResult : SilverSolutionComponentBase
{
    [CascadingParameter(Name = "SearchTerm")]
    public string SearchTerm { get; set; }
    [CascadingParameter(Name = "SearchViewModel")]
    public SearchViewModel SearchViewModel { get; set; }

    [Parameter]
    public string[] UrlSegments { get; set; }
    [Parameter]
    public SilverParameters Parameters { get; set; }
    [Parameter]
    public int Depth { get; set; }
    [Parameter]
    public Action<bool> ComponentHasLink { get; set; }
    [Parameter]
    public string SearchTitleText { get; set; }
    [Parameter]
    public bool HasParameter { get; set; }
    [Parameter]
    public bool IsAction { get; set; } = false;
    [Inject]
    private IUISearchService uiSearchService { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The indent is Depth × 15 pixels; for example, Depth 1 gives 15px of padding on the
        // heading and 15px of margin on the group.
        var indent = Depth * 15;

        builder.OpenElement(0, "div");
        // With HasParameter false the block is hidden with d-none, but the children below are
        // still created.
        builder.AddAttribute(1, "class", HasParameter ? "" : "d-none");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "style", $"padding-left:{indent}px;margin-top:.5rem;");
        builder.AddContent(4, SearchTitleText);
        builder.CloseElement();
        builder.AddMarkupContent(5, "\n        ");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "search-group");
        builder.AddAttribute(8, "style", $"margin-left:{indent}px;");
        foreach (SilverParameter parameter in Parameters.Parameters)
        {
            // Each loop pass reuses sequence numbers 9–14, as Blazor expects for content emitted
            // inside a loop.
            builder.OpenComponent<GenericL1SearchResultComponent>(9);
            builder.AddComponentParameter(10, "ComponentHasLink", new Action<bool>(variable => ComponentHasLink.Invoke(variable)));
            builder.AddComponentParameter(11, "IsAction", IsAction);
            builder.AddComponentParameter(12, "BaseEditModel", parameter);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.CloseElement();
    }
}

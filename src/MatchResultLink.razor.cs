/*
 * Renders one search-result anchor with the given href and text, bold when IsBold is set. Each
 * instance draws a random ComponentId once, when it is first initialized. Every time parameters
 * arrive with IsBold true, that ID is registered with the editor app state as a search result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Data;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents;

public class MatchResultLink : SilverSolutionComponentBase
{
    [Parameter]
    public string Href { get; set; }
    [Parameter]
    public string Text { get; set; }
    [Parameter]
    public bool IsBold { get; set; }
    [Inject]
    private IEditorAppState editorAppState { get; set; }
    private Guid ComponentId;
    protected override void OnInitialized()
    {
        ComponentId = Guid.NewGuid();
    }
    protected override void OnParametersSet()
    {
        if (IsBold)
            editorAppState.AddSearchResult(ComponentId);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "href", Href);
        builder.AddAttribute(2, "class", "align-self-center text-decoration-none text-dark " + (IsBold ? "font-weight-bold" : ""));
        builder.AddContent(3, Text);
        builder.CloseElement();
    }
}

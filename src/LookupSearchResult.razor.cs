/*
 * Renders one lookup's search hit. A header row holds an expand/collapse icon and a link to the
 * lookup's editor page, and below it a collapsible block passes the lookup to
 * LookupPropertiesSearchResult through a cascading value named "Lookup". The toggle icon stays
 * invisible until the child reports a link through its ComponentHasLink callback. Clicking the
 * icon flips isVisible, which hides the property block with d-none and is also passed down as
 * IsVisible. The UI search service decides whether the name link is bold, using the cascaded
 * search term and view model.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.LookupSearchResults;
using Silver.Blazor.Editor.Models;
using Silver.Models.EditModel.Lookup;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents;

public class LookupSearchResult : SilverSolutionComponentBase
{
    [Parameter]
    public LookUpEditModel LookUpEditModel { get; set; }
    [CascadingParameter(Name = "SearchTerm")]
    public string SearchTerm { get; set; }
    [CascadingParameter(Name = "SearchViewModel")]
    public SearchViewModel SearchViewModel { get; set; }
    [Inject]
    private Services.IUISearchService uiSearchService { get; set; }
    [Inject]
    private ISearchEditService searchService { get; set; }

    /// <summary>
    /// Builds the editor route from the solution configuration ID and the lookup name; for example,
    /// a name of Orders gives /Editor/{ID}/Lookups/Orders. A null or empty name leaves the string
    /// empty, so the link gets an empty href.
    /// </summary>
    private string GetLookupLink(string name, string propertyName = "", string accordionName = "")
    {
        var linkstring = "";

        if (!string.IsNullOrEmpty(name))
            linkstring += $"/Editor/{Solution.Configuration.ID}/Lookups/{name}";

        return linkstring;
    }
    /// <summary>
    /// isVisible starts true, so the property block is expanded on first render; showToggle starts
    /// false and only the child's callback switches it.
    /// </summary>
    private bool isVisible = true;
    private bool showToggle = false;
    /// <summary>
    /// depth is 1 by the time the child content delegate runs after this method returns, so the
    /// properties child always receives Depth 1.
    /// </summary>
    private int depth;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "search-result");
        depth = 0;

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "d-flex ");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "style", "cursor: pointer;");
        builder.AddAttribute(6, "class", "m-0 p-0 mr-1 " + (showToggle ? "visible" : "invisible"));
        // The lambda only flips the flag; the event callback then re-renders this component, which
        // swaps the icon class and the d-none class below.
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => isVisible = !isVisible));
        builder.OpenElement(8, "i");
        builder.AddAttribute(9, "class", "far " + (isVisible ? "fa-minus-square" : "fa-plus-square"));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(10, "\n            ");
        builder.OpenComponent<MatchResultLink>(11);
        builder.AddComponentParameter(12, "Href", GetLookupLink(LookUpEditModel.Name));
        builder.AddComponentParameter(13, "IsBold", uiSearchService.IsBold(LookUpEditModel.Name, SearchViewModel, SearchTerm));
        builder.AddComponentParameter(14, "Text", LookUpEditModel.Name);
        builder.CloseComponent();
        builder.CloseElement();

        depth = 1;
        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", (isVisible ? "" : "d-none") + " search-property");
        builder.OpenComponent<CascadingValue<LookUpEditModel>>(17);
        builder.AddComponentParameter(18, "Name", "Lookup");
        builder.AddComponentParameter(19, "Value", LookUpEditModel);
        builder.AddComponentParameter(20, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenComponent<LookupPropertiesSearchResult>(21);
            childBuilder.AddComponentParameter(22, "Depth", depth);
            childBuilder.AddComponentParameter(23, "IsVisible", isVisible);
            // The child sets showToggle through this callback, which renders this component
            // again when the flag changes, so the icon appears at once.
            childBuilder.AddComponentParameter(24, "ComponentHasLink", new Action<bool>(val => SetAndRender(ref showToggle, val)));
            childBuilder.AddComponentParameter(25, "LookUpEditModel", LookUpEditModel);
            childBuilder.AddComponentParameter(26, "SearchTitleText", "Properties:");
            // The ?? "" keeps the segment array free of nulls when the lookup has no name.
            childBuilder.AddComponentParameter(27, "UrlSegments", new[] { "Lookups", LookUpEditModel.Name ?? "", "Properties" });
            childBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }
}

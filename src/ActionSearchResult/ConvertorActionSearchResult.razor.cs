/*
 * Renders a convertor action as a search hit: a bold link to the action plus one general-field
 * result beneath it. It renders only when the search service finds the cascaded term in the
 * action, and it reports that match to the parent first.
 */
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult;

public class ConvertorActionSearchResult : SilverSolutionComponentBase
{

    [Parameter]
    public ConvertorAction? ConvertorAction { get; set; }

    [Parameter]
    public string[]? UrlSegments { get; set; }

    [Parameter]
    public string? SearchTitleText { get; set; }

    /// <summary>
    /// Invoked directly on a match, so the parent must set it.
    /// </summary>
    [Parameter]
    public Action<bool>? ComponentHasLink { get; set; }

    [CascadingParameter(Name = "SearchTerm")]
    public string? SearchTerm { get; set; }

    [CascadingParameter(Name = "SearchViewModel")]
    public SearchViewModel? SearchViewModel { get; set; }

    [Parameter]
    public bool IsVisible  { get; set; }

    [Parameter]
    public int Depth { get; set; }

    [Inject]
    private IUISearchService uiSearchService { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // With no match, nothing is emitted at all, not even a hidden div.
        if (ShouldRenderComponent())
        {
            builder.OpenElement(0, "div");
            // IsVisible changes only the CSS class, so hidden matches still report through
            // ComponentHasLink.
            builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));
            builder.OpenElement(2, "div");
            builder.OpenComponent<MatchResultLink>(3);
            builder.AddComponentParameter(4, "IsBold", true);
            builder.AddComponentParameter(5, "Href", GenerateLink());
            builder.AddComponentParameter(6, "Text", SearchTitleText);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(7, "\n        ");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "search-group");

            builder.OpenComponent<GenericL1SearchResultComponent>(10);
            // Child matches are forwarded to the parent's callback when they fire, not when this
            // line runs.
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "BaseEditModel", ConvertorAction);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "IsAction", true);
            builder.AddComponentParameter(15, "Depth", Depth);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// A null action or an empty term yields false. Otherwise CheckModel decides, and only a true
    /// result is pushed to ComponentHasLink.
    /// </summary>
    private bool ShouldRenderComponent()
    {
        if (ConvertorAction != null)
        {
            var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(ConvertorAction, SearchViewModel, SearchTerm, true);
            if (result)
            {
                ComponentHasLink(result);
            }
            return result;
        }
        return false;

    }

    /// <summary>
    /// Example: ID segment "/grapheditor/{ID}" plus ["flows", "2"] yields
    /// "/grapheditor/{ID}/flows/2". A null UrlSegments makes the loop throw.
    /// </summary>
    private string GenerateLink()
    {
        var baseLink = "";
        baseLink += $"/grapheditor/{Solution.Configuration.ID.ToString()}";

        foreach (var urlSegment in UrlSegments)
        {
            baseLink += $"/{urlSegment}";
        }
        return baseLink;
    }
}

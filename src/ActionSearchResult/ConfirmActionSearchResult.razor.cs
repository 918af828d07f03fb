/*
 * Shows one confirm action as a search hit, under a bold link and above nested results for its
 * general fields, its confirm and discard button styles and its parameter. Each render first asks
 * the injected search service whether the action matches the cascaded search term. On a match, it
 * tells the parent through ComponentHasLink before any markup is built; without a match it renders
 * nothing. Every child receives a forwarding callback, the same UrlSegments and the same Depth.
 */
using Silver.Blazor.Editor.Components.Actions.ActionServices;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult;

public class ConfirmActionSearchResult : SilverSolutionComponentBase
{

    [Parameter]
    public ConfirmAction? ConfirmAction { get; set; }

    [Parameter]
    public string[]? UrlSegments { get; set; }

    [Parameter]
    public string? SearchTitleText { get; set; }

    /// <summary>
    /// Must be supplied by the parent, because it is invoked directly on a match. This component
    /// only ever passes true; nested results may pass whatever they report.
    /// </summary>
    [Parameter]
    public Action<bool>? ComponentHasLink { get; set; }

    /// <summary>
    /// Comes from an ancestor cascading value named SearchTerm. A null or empty term makes the
    /// component render nothing, without calling the search service.
    /// </summary>
    [CascadingParameter(Name = "SearchTerm")]
    public string? SearchTerm { get; set; }

    [CascadingParameter(Name = "SearchViewModel")]
    public SearchViewModel? SearchViewModel { get; set; }

    /// <summary>
    /// Only switches the outer div between the d-flex and d-none classes, so a hidden hit is still
    /// built and still reports its match.
    /// </summary>
    [Parameter]
    public bool IsVisible  { get; set; }

    [Parameter]
    public int Depth { get; set; }

    [Inject]
    private IActionTemplateService? actionTemplateService { get; set; }

    [Inject]
    IUISearchService uiSearchService { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The match test runs on every render and may call ComponentHasLink as a side effect.
        if (ShouldRenderComponent())
        {
            builder.OpenElement(0, "div");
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
            // The wrapper reads ComponentHasLink only when a child fires it, so a match found
            // deeper in the tree reaches the same parent callback.
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "BaseEditModel", ConfirmAction);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.AddComponentParameter(15, "IsAction", true);
            builder.CloseComponent();
            builder.AddMarkupContent(16, "\n            ");

            // The two ButtonStyleSearchResultComponent entries share a type but sit at separate
            // sequence positions (17 and 26), and their titles tell them apart in the output.
            builder.OpenComponent<ButtonStyleSearchResultComponent>(17);
            // The confirm button style is the one ConfirmAction inherits from AlertAction.
            builder.AddComponentParameter(18, "ButtonStyle", ConfirmAction.ConfirmButtonStyle);
            builder.AddComponentParameter(19, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(20, "Depth", Depth);
            builder.AddComponentParameter(21, "IsVisible", IsVisible);
            builder.AddComponentParameter(22, "IsAction", true);
            builder.AddComponentParameter(23, "SearchTitleText", "Confirm ButtonStyle:");
            builder.AddComponentParameter(24, "UrlSegments", UrlSegments);
            builder.CloseComponent();
            builder.AddMarkupContent(25, "\n            ");

            builder.OpenComponent<ButtonStyleSearchResultComponent>(26);
            builder.AddComponentParameter(27, "ButtonStyle", ConfirmAction.DiscardButtonStyle);
            builder.AddComponentParameter(28, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(29, "Depth", Depth);
            builder.AddComponentParameter(30, "IsVisible", IsVisible);
            builder.AddComponentParameter(31, "IsAction", true);
            builder.AddComponentParameter(32, "SearchTitleText", "Discard ButtonStyle:");
            builder.AddComponentParameter(33, "UrlSegments", UrlSegments);
            builder.CloseComponent();
            builder.AddMarkupContent(34, "\n            ");

            builder.OpenComponent<SilverParameterSearchResult>(35);
            builder.AddComponentParameter(36, "BaseEditModel", ConfirmAction);
            builder.AddComponentParameter(37, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(38, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(39, "IsAction", true);
            builder.AddComponentParameter(40, "Depth", Depth);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Example: an empty SearchTerm returns false without calling CheckModel, while "save" on a
    /// matching action calls ComponentHasLink(true) and returns true.
    /// </summary>
    private bool ShouldRenderComponent()
    {
        if (ConfirmAction != null)
        {
            var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(ConfirmAction, SearchViewModel, SearchTerm, true);
            if (result)
            {
                ComponentHasLink(result);
            }
            return result;
        }
        return false;

    }

    /// <summary>
    /// Example: segments ["actions", "7"] give "/grapheditor/{ID}/actions/7", and an empty array
    /// gives "/grapheditor/{ID}". UrlSegments must not be null here.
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

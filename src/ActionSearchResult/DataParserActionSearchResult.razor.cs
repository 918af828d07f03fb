/*
 * Renders a data parser action as a search hit: a bold link, the action's general-field result,
 * its input parameter result and one result per parse parameter. Rendering depends on the search
 * service matching the cascaded term in the action, and a match is reported to the parent before
 * any markup. Each child forwards its own matches through the same ComponentHasLink callback, and
 * each gets the same UrlSegments and Depth, so every nested link points at the action's path.
 */
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult;

public class DataParserActionSearchResult : SilverSolutionComponentBase
{

    [Parameter]
    public DataParserAction? DataParserAction { get; set; }

    [Parameter]
    public string[]? UrlSegments { get; set; }

    [Parameter]
    public string? SearchTitleText { get; set; }

    /// <summary>
    /// Must be set by the parent, because it is invoked directly on a match and by the children's
    /// forwarding wrappers.
    /// </summary>
    [Parameter]
    public Action<bool>? ComponentHasLink { get; set; }

    [CascadingParameter(Name = "SearchTerm")]
    public string? SearchTerm { get; set; }

    [CascadingParameter(Name = "SearchViewModel")]
    public SearchViewModel? SearchViewModel { get; set; }

    /// <summary>
    /// Only picks between the d-flex and d-none classes, so hidden hits are still rendered and
    /// still report matches.
    /// </summary>
    [Parameter]
    public bool IsVisible  { get; set; }

    [Parameter]
    public int Depth { get; set; }

    [Inject]
    IUISearchService uiSearchService { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The check runs on each render and may notify the parent while rendering.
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
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "BaseEditModel", DataParserAction);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "IsAction", true);
            builder.AddComponentParameter(15, "Depth", Depth);
            builder.CloseComponent();

            // The input parameter result is shown only when InputParameter is set, but it receives
            // the whole action as BaseEditModel.
            if (DataParserAction.InputParameter != null)
            {
                builder.OpenComponent<SilverParameterSearchResult>(16);
                builder.AddComponentParameter(17, "BaseEditModel", DataParserAction);
                builder.AddComponentParameter(18, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(19, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(20, "IsAction", true);
                builder.AddComponentParameter(21, "Depth", Depth);
                builder.CloseComponent();
            }

            if (DataParserAction.ParseParameters != null)
            {
                // Each parse parameter reuses sequence numbers 22 to 29. Because no key is set,
                // the renderer matches these children by position, so reordering the list rebinds
                // existing child instances to different parameters.
                foreach (ParserParameter parseParameter in DataParserAction.ParseParameters)
                {
                    builder.OpenComponent<ParseParameterSearchResult>(22);
                    builder.AddComponentParameter(23, "SearchTitleText", "Parse Parameter :");
                    builder.AddComponentParameter(24, "ComponentHasLink", new Action<bool>(variable => ComponentHasLink(variable)));
                    builder.AddComponentParameter(25, "IsAction", true);
                    // The same parseParameter object is passed both as BaseEditModel and as
                    // ParserParameter.
                    builder.AddComponentParameter(26, "BaseEditModel", parseParameter);
                    builder.AddComponentParameter(27, "UrlSegments", UrlSegments);
                    builder.AddComponentParameter(28, "Depth", Depth);
                    builder.AddComponentParameter(29, "ParserParameter", parseParameter);
                    builder.CloseComponent();
                }
            }

            builder.CloseElement();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Null action or empty term gives false without consulting the service. Otherwise CheckModel
    /// decides, and a true result is also pushed to ComponentHasLink.
    /// </summary>
    private bool ShouldRenderComponent()
    {
        if (DataParserAction != null)
        {
            var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(DataParserAction, SearchViewModel, SearchTerm, true);
            if (result)
            {
                ComponentHasLink(result);
            }
            return result;
        }
        return false;

    }

    /// <summary>
    /// Example: "/grapheditor/{ID}" plus ["parsers", "1"] yields "/grapheditor/{ID}/parsers/1", and
    /// no segments yields "/grapheditor/{ID}". UrlSegments must be non-null.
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

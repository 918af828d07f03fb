/*
 * Renders a search result for a set-variable action, but only when uiSearchService.CheckModel
 * matches the action against the cascaded search term. Each match is reported upward by calling
 * ComponentHasLink with true. A match produces a bold link built from the solution's configuration
 * ID and UrlSegments. Below the link it shows a generic result for the whole action and one typed
 * child result for each supported variable item. The generic child and every typed child get a
 * forwarder to the same ComponentHasLink, plus UrlSegments and Depth, so matches found deeper in
 * the tree reach the same parent callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult;

/// <summary>
/// SearchTerm and SearchViewModel are filled from cascading values named "SearchTerm" and
/// "SearchViewModel"; the other inputs are plain parameters set by the parent.
/// </summary>
public class SetVariableActionSearchResult : SilverSolutionComponentBase
{
    [Parameter]
    public SetVariableAction SetVariableAction
    {
        get;
        set;
    }
    
    [Parameter]
    public string[] UrlSegments
    {
        get;
        set;
    }

    [Parameter]
    public string SearchTitleText
    {
        get;
        set;
    }

    [Parameter]
    public Action<bool> ComponentHasLink
    {
        get;
        set;
    }

    [CascadingParameter(Name = "SearchTerm")]
    public string? SearchTerm
    {
        get;
        set;
    }

    [CascadingParameter(Name = "SearchViewModel")]
    public SearchViewModel? SearchViewModel
    {
        get;
        set;
    }

    [Parameter]
    public bool IsVisible
    {
        get;
        set;
    }

    [Parameter]
    public int Depth { get; set; }

    [Inject]
    private IUISearchService uiSearchService
    {
        get;
        set;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // With no match nothing is emitted, not even the outer div, so none of the child results
        // below get rendered or run their own checks.
        if (!ShouldRenderComponent())
        {
            return;
        }

        builder.OpenElement(0, "div");
        // A hidden result is still built and sent to the DOM. Only the display class changes, from
        // d-flex when IsVisible is true to d-none when it is false.
        builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

        builder.OpenElement(2, "div");
        builder.OpenComponent<MatchResultLink>(3);
        builder.AddComponentParameter(4, "IsBold", true);
        builder.AddComponentParameter(5, "Href", GenerateLink());
        builder.AddComponentParameter(6, "Text", SearchTitleText);
        builder.CloseComponent();
        builder.CloseElement();

        // Adds a whitespace text node between the link div and the group div.
        builder.AddMarkupContent(7, "\n        ");

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "search-group");

        // The generic child gets the whole action as BaseEditModel with IsAction true. Unlike the
        // typed children below, it is given no IsVisible or SearchTitleText.
        builder.OpenComponent<GenericL1SearchResultComponent>(10);
        // The lambda reads the ComponentHasLink property each time it is invoked, so a child
        // always calls the delegate the parent currently holds.
        builder.AddComponentParameter(11, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink(val)));
        builder.AddComponentParameter(12, "BaseEditModel", SetVariableAction);
        builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
        builder.AddComponentParameter(14, "IsAction", true);
        builder.AddComponentParameter(15, "Depth", Depth);
        builder.CloseComponent();

        // With null or empty Items, only the generic result appears inside the group.
        if (SetVariableAction.Items != null && SetVariableAction.Items.Count > 0)
        {
            // Each case uses its own fixed sequence numbers. Items of the same type therefore
            // reuse the same numbers on every pass of the loop, which Blazor's render tree allows.
            foreach (ISetVariableItem item in SetVariableAction.Items)
            {
                // An item of any ISetVariableItem type not listed here matches no case and renders
                // nothing.
                switch (item)
                {
                    case SetTextVariableItem textItem:
                        builder.OpenComponent<TextVariableSearchResult>(16);
                        builder.AddComponentParameter(17, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink(val)));
                        builder.AddComponentParameter(18, "IsVisible", IsVisible);
                        builder.AddComponentParameter(19, "SearchTitleText", "Text Variable:");
                        builder.AddComponentParameter(20, "SetTextVariableItem", textItem);
                        builder.AddComponentParameter(21, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(22, "Depth", Depth);
                        builder.CloseComponent();
                        break;
                    case SetNumberVaribaleItem numberItem:
                        builder.OpenComponent<NumberVariableSerachResult>(23);
                        builder.AddComponentParameter(24, "SetNumberVaribaleItem", numberItem);
                        builder.AddComponentParameter(25, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink(val)));
                        builder.AddComponentParameter(26, "IsVisible", IsVisible);
                        builder.AddComponentParameter(27, "SearchTitleText", "Number Variable:");
                        builder.AddComponentParameter(28, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(29, "Depth", Depth);
                        builder.CloseComponent();
                        break;
                    case SetDateTimeVariableItem dateTimeItem:
                        builder.OpenComponent<DateTimeVariableSerachResult>(30);
                        builder.AddComponentParameter(31, "SetDateTimeVariableItem", dateTimeItem);
                        builder.AddComponentParameter(32, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink(val)));
                        builder.AddComponentParameter(33, "IsVisible", IsVisible);
                        builder.AddComponentParameter(34, "SearchTitleText", "DateTime Variable:");
                        builder.AddComponentParameter(35, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(36, "Depth", Depth);
                        builder.CloseComponent();
                        break;
                    case SetBooleanVariableItem booleanItem:
                        builder.OpenComponent<BooleanVariableSerachResult>(37);
                        builder.AddComponentParameter(38, "SetBooleanVariableItem", booleanItem);
                        builder.AddComponentParameter(39, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink(val)));
                        builder.AddComponentParameter(40, "IsVisible", IsVisible);
                        builder.AddComponentParameter(41, "SearchTitleText", "Boolean Variable:");
                        builder.AddComponentParameter(42, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(43, "Depth", Depth);
                        builder.CloseComponent();
                        break;
                }
            }
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    private bool ShouldRenderComponent()
    {
        // A null action returns false without calling ComponentHasLink.
        if (SetVariableAction != null)
        {
            // Because of the short-circuit, a null or empty SearchTerm never reaches CheckModel,
            // and the component renders nothing.
            var hasMatches = !string.IsNullOrEmpty(SearchTerm) &&
                             uiSearchService.CheckModel(SetVariableAction, SearchViewModel, SearchTerm, true);

            if (hasMatches)
            {
                // The parent is notified from inside BuildRenderTree, and only with true; a miss
                // sends no notification.
                ComponentHasLink(hasMatches);
            }

            return hasMatches;
        }

        return false;
    }

    string GenerateLink()
    {
        // For example, an ID whose ToString gives X and UrlSegments ["a", "b"] produce
        // "/grapheditor/X/a/b". An empty UrlSegments array gives "/grapheditor/X".
        var link = "";
        link += $"/grapheditor/{Solution.Configuration.ID.ToString()}";
        foreach (var segment in UrlSegments)
        {
            link += $"/{segment}";
        }

        return link;
    }
}

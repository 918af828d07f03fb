/*
 * Renders a search result for four kinds of set-variable operator lists, shown only when an
 * operator in one chosen list matches the cascaded search term. On a match it reports upward
 * through ComponentHasLink and renders a bold link built from the solution's configuration ID and
 * UrlSegments. It then walks the operators of one list and renders each SilverParameter-valued
 * property of their AdditionalInputs as a generic child result. The list tested for a match and
 * the list rendered are picked separately. Matching takes the first non-null list in the order
 * date-time, number, text, array. Rendering takes the first non-empty list in the order date-time,
 * text, number, array.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.SilverModels;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult;

public class SetVariableOperatorListSearchResult : SilverSolutionComponentBase
{
    [Parameter]
    public List<SetDateTimeVariableOperator> SetDateTimeVariableOperators
    {
        get;
        set;
    }

    [Parameter]
    public List<SetNumberVariableOperator> SetNumberVariableOperators
    {
        get;
        set;
    }

    [Parameter]
    public List<SetTextVariableOperator> SetTextVariableOperators
    {
        get;
        set;
    }

    [Parameter]
    public List<SetArrayVariableOperator> SetArrayVariableOperators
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
    
    [Parameter]
    public int Depth { get; set; }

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

    [Inject]
    private IUISearchService uiSearchService
    {
        get;
        set;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Without a match the whole entry, including its link and group div, is left out of the
        // tree.
        if (!ShouldRenderComponent())
        {
            return;
        }

        builder.OpenElement(0, "div");
        // When IsVisible is false the markup is still emitted, carrying the d-none class instead
        // of d-flex.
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

        // Only one list is rendered: the first branch whose list is non-null and non-empty wins,
        // and the lists after it are skipped even if they hold items. If all four are null or
        // empty, the group div stays empty.
        if (SetDateTimeVariableOperators != null && SetDateTimeVariableOperators.Count > 0)
        {
            foreach (var variableOperator in SetDateTimeVariableOperators)
            {
                RenderAdditionalInputs(builder, variableOperator.AdditionalInputs);
            }
        }
        else if (SetTextVariableOperators != null && SetTextVariableOperators.Count > 0)
        {
            foreach (var variableOperator in SetTextVariableOperators)
            {
                RenderAdditionalInputs(builder, variableOperator.AdditionalInputs);
            }
        }
        else if (SetNumberVariableOperators != null && SetNumberVariableOperators.Count > 0)
        {
            foreach (var variableOperator in SetNumberVariableOperators)
            {
                RenderAdditionalInputs(builder, variableOperator.AdditionalInputs);
            }
        }
        else if (SetArrayVariableOperators != null && SetArrayVariableOperators.Count > 0)
        {
            foreach (var variableOperator in SetArrayVariableOperators)
            {
                RenderAdditionalInputs(builder, variableOperator.AdditionalInputs);
            }
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderAdditionalInputs(RenderTreeBuilder builder, IEnumerable<SilverParameter> additionalInputs)
    {
        // The input objects are never rendered directly; only SilverParameter values found on
        // their properties are.
        foreach (SilverParameter input in additionalInputs)
        {
            // Reflection reads every public property of the input's runtime type. Properties
            // holding another type, or null, fail the pattern test below and are skipped.
            foreach (var property in input.GetType().GetProperties())
            {
                // The walk goes one level deep. For example, an input with a property named Value
                // that holds a SilverParameter yields one child titled "Value", and any parameters
                // nested inside it are handed to that child rather than walked here.
                if (property.GetValue(input) is SilverParameter parameter)
                {
                    // Sequence numbers 10 to 17 continue after the 0 to 9 used in BuildRenderTree.
                    // Every child reuses them across all loop passes.
                    builder.OpenComponent<GenericL1SearchResultComponent>(10);
                    builder.AddComponentParameter(11, "SearchTitleText", property.Name);
                    builder.AddComponentParameter(12, "ComponentHasLink", (Action<bool>)(variable => ComponentHasLink(variable)));
                    builder.AddComponentParameter(13, "IsAction", true);
                    // Each found parameter is passed as BaseEditModel with both IsAction and
                    // IsBaseEditModel set to true, and the property name serves as its title.
                    builder.AddComponentParameter(14, "IsBaseEditModel", true);
                    builder.AddComponentParameter(15, "BaseEditModel", parameter);
                    builder.AddComponentParameter(16, "UrlSegments", UrlSegments);
                    builder.AddComponentParameter(17, "Depth", Depth);
                    builder.CloseComponent();
                }
            }
        }
    }

    /// <summary>
    /// Chooses the first non-null list in this order: date-time, number, text, array. The test runs
    /// over that list only, and any matching operator counts. An empty or all-null set of lists returns
    /// false.
    /// </summary>
    private bool ShouldRenderComponent()
    {
        if (SetDateTimeVariableOperators != null)
        {
            foreach (var variable in SetDateTimeVariableOperators)
            {
                // A null or empty SearchTerm makes every pass false without calling CheckModel, so
                // the method falls through to return false.
                var hasMatches = !string.IsNullOrEmpty(SearchTerm) &&
                                 uiSearchService.CheckModel(variable, SearchViewModel, SearchTerm, true);
                if (hasMatches)
                {
                    // The first matching operator notifies the parent once and ends the search, so
                    // later operators in the list are never checked.
                    ComponentHasLink(hasMatches);
                    return true;
                }
            }
        }
        else if (SetNumberVariableOperators != null)
        {
            foreach (var variable in SetNumberVariableOperators)
            {
                var hasMatches = !string.IsNullOrEmpty(SearchTerm) &&
                                 uiSearchService.CheckModel(variable, SearchViewModel, SearchTerm, true);
                if (hasMatches)
                {
                    ComponentHasLink(hasMatches);
                    return true;
                }
            }
        }
        else if (SetTextVariableOperators != null)
        {
            foreach (var variable in SetTextVariableOperators)
            {
                var hasMatches = !string.IsNullOrEmpty(SearchTerm) &&
                                 uiSearchService.CheckModel(variable, SearchViewModel, SearchTerm, true);
                if (hasMatches)
                {
                    ComponentHasLink(hasMatches);
                    return true;
                }
            }
        }
        else if (SetArrayVariableOperators != null)
        {
            foreach (var variable in SetArrayVariableOperators)
            {
                var hasMatches = !string.IsNullOrEmpty(SearchTerm) &&
                                 uiSearchService.CheckModel(variable, SearchViewModel, SearchTerm, true);
                if (hasMatches)
                {
                    ComponentHasLink(hasMatches);
                    return true;
                }
            }
        }
        

        // This is also reached when the chosen list exists but is empty, even if a later list
        // would have matched.
        return false;
    }
    
    string GenerateLink()
    {
        // Same shape as the link in the set-variable action result: with an ID whose ToString
        // gives X and UrlSegments ["p"], the result is "/grapheditor/X/p".
        var link = "";
        link += $"/grapheditor/{Solution.Configuration.ID.ToString()}";
        foreach (var segment in UrlSegments)
        {
            link += $"/{segment}";
        }

        return link;
    }
}

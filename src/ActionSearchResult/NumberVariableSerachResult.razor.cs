/*
 * Shows a SetNumberVaribaleItem as a search hit when the cascaded term matches it, and renders
 * nothing otherwise. ShouldRenderComponent checks the item through the injected search service and
 * reports a match via ComponentHasLink. On a match, the body lists a generic result and a
 * parameter result, both given the item as ObjectModel. It adds an operator list result only when
 * the item has operators. Every child reports through wrappers around the same callback and shares
 * UrlSegments and Depth, so their links all lead under the path built by GenerateLink.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Models.Actions;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult;

/// <summary>
/// Represents the result of a search for a specific action.
/// </summary>
public class NumberVariableSerachResult : SilverSolutionComponentBase
{
    #region Parameters
    /// <summary>
    /// When this is null, ShouldRenderComponent returns false, so nothing renders and the later
    /// reads of Operators are never reached.
    /// </summary>
    [Parameter]
    public SetNumberVaribaleItem? SetNumberVaribaleItem { get; set; }
    [Parameter]
    public string[] UrlSegments { get; set; }
    /// <summary>
    /// Gets or sets the search title text for the action search result.
    /// </summary>
    [Parameter]
    public string SearchTitleText { get; set; }
    [Parameter]
    public Action<bool> ComponentHasLink { get; set; }
    [CascadingParameter(Name = "SearchTerm")]
    public string SearchTerm { get; set; }
    [CascadingParameter(Name = "SearchViewModel")]
    public SearchViewModel SearchViewModel { get; set; }
    /// <summary>
    /// Also forwarded to the operator list child, the only child here that receives it.
    /// </summary>
    [Parameter]
    public bool IsVisible { get; set; }
    [Parameter]
    public int Depth { get; set; }
    #endregion

    #region Rendering
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!ShouldRenderComponent())
        {
            return;
        }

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
        builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(hasLink => ComponentHasLink(hasLink)));
        // The item is not passed as a BaseEditModel, so it goes in through IsBaseEditModel false
        // with the item as ObjectModel.
        builder.AddComponentParameter(12, "IsBaseEditModel", false);
        builder.AddComponentParameter(13, "ObjectModel", SetNumberVaribaleItem);
        builder.AddComponentParameter(14, "UrlSegments", UrlSegments);
        builder.AddComponentParameter(15, "IsAction", true);
        builder.AddComponentParameter(16, "Depth", Depth);
        builder.CloseComponent();

        builder.AddMarkupContent(17, "\n            ");

        // Gets the same item, in the same ObjectModel mode, as the generic child above.
        builder.OpenComponent<SilverParameterSearchResult>(18);
        builder.AddComponentParameter(19, "ComponentHasLink", new Action<bool>(hasLink => ComponentHasLink(hasLink)));
        builder.AddComponentParameter(20, "IsBaseEditModel", false);
        builder.AddComponentParameter(21, "ObjectModel", SetNumberVaribaleItem);
        builder.AddComponentParameter(22, "UrlSegments", UrlSegments);
        builder.AddComponentParameter(23, "IsAction", true);
        builder.AddComponentParameter(24, "Depth", Depth);
        builder.CloseComponent();

        // A null or empty Operators list skips this child, so Count 0 leaves only the two results
        // above. Its sequence numbers are fixed, which lets Blazor's diff add or drop this block
        // across renders without disturbing its siblings.
        if (SetNumberVaribaleItem.Operators != null && SetNumberVaribaleItem.Operators.Count > 0)
        {
            builder.OpenComponent<SetVariableOperatorListSearchResult>(25);
            builder.AddComponentParameter(26, "ComponentHasLink", new Action<bool>(hasLink => ComponentHasLink(hasLink)));
            builder.AddComponentParameter(27, "SetNumberVariableOperators", SetNumberVaribaleItem.Operators);
            builder.AddComponentParameter(28, "SearchTitleText", "Operators:");
            builder.AddComponentParameter(29, "IsVisible", IsVisible);
            builder.AddComponentParameter(30, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(31, "Depth", Depth);
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();
    }
    #endregion

    #region Methods
    private bool ShouldRenderComponent()
    {
        if (SetNumberVaribaleItem is not null)
        {
            // The term is checked before the service call, so an empty term yields false without
            // calling CheckModel or ComponentHasLink.
            var match = !string.IsNullOrEmpty(this.SearchTerm) && this.uiSearchService.CheckModel(SetNumberVaribaleItem, this.SearchViewModel, this.SearchTerm, searchClass: true);
            if (match)
            {
                this.ComponentHasLink(match);
            }
            return match;
        }
        return false;
    }

    private string GenerateLink()
    {
        // Example: segments ["vars", "n1"] give /grapheditor/{ID}/vars/n1; no trailing separator
        // is added.
        var link = "";
        link += $"/grapheditor/{base.Solution.Configuration.ID.ToString()}";
        foreach (var url in UrlSegments)
        {
            link += $"/{url}";
        }
        return link;
    }
    #endregion
    #region Injects
    [Inject]
    private Silver.Blazor.Editor.Services.IUISearchService uiSearchService { get; set; }
    #endregion
}

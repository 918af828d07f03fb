/*
 * Renders a create-entity action as a search hit: a bold link, the action's base-model result and,
 * when the action has create parameters, a parameters result. Rendering is gated on the search
 * service matching the cascaded term, and a match is reported upward before the markup is built.
 * The hasParameter field is written by the parameters child's callback and read back on later
 * renders.
 */
using Silver.Blazor.Editor.Components.Actions.ActionServices;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.SilverModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult;

public class CreateEntityActionSearchResult : SilverSolutionComponentBase
{

    [Parameter]
    public CreateEntityAction? CreateEntityAction { get; set; }

    [Parameter]
    public string[]? UrlSegments { get; set; }

    [Parameter]
    public string? SearchTitleText { get; set; }

    /// <summary>
    /// Invoked directly whenever this action or a child reports, so the parent must provide it.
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
    private IActionTemplateService? actionTemplateService { get; set; }

    [Inject]
    IUISearchService uiSearchService { get; set; }

    /// <summary>
    /// Written by the parameters child's callback and passed back to that child as HasParameter. It
    /// starts false, so the first render always passes false.
    /// </summary>
    private bool hasParameter = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Calling ShouldRenderComponent inside the render can notify the parent during rendering.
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

            // This child takes the action through a parameter named Action rather than
            // BaseEditModel.
            builder.OpenComponent<ActionBaseModelSerachResult>(10);
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "Action", CreateEntityAction);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.CloseComponent();

            // When CreateParameters is null, the parameters result is left out and hasParameter
            // keeps its last value.
            if (CreateEntityAction.CreateParameters != null)
            {
                builder.OpenComponent<SilverParametersSearchResult>(15);
                // Forwards the child's report to the parent, then stores it. The HasParameter
                // value sent at sequence 18 therefore reflects the report from an earlier render
                // or event, not this one.
                builder.AddComponentParameter(16, "ComponentHasLink", new Action<bool>(val =>
                {
                    ComponentHasLink(val);
                    hasParameter = val;
                }));
                builder.AddComponentParameter(17, "Depth", Depth);
                builder.AddComponentParameter(18, "HasParameter", hasParameter);
                builder.AddComponentParameter(19, "IsAction", true);
                builder.AddComponentParameter(20, "Parameters", CreateEntityAction.CreateParameters);
                builder.AddComponentParameter(21, "SearchTitleText", "CreateParameters:");
                builder.AddComponentParameter(22, "UrlSegments", UrlSegments);
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Returns false when the action is null or the term is empty. Otherwise it returns
    /// CheckModel's answer, and calls ComponentHasLink(true) only when that answer is true.
    /// </summary>
    private bool ShouldRenderComponent()
    {
        if (CreateEntityAction != null)
        {
            var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(CreateEntityAction, SearchViewModel, SearchTerm, true);
            if (result)
            {
                ComponentHasLink(result);
            }
            return result;
        }
        return false;

    }

    /// <summary>
    /// Example: "/grapheditor/{ID}" plus ["entities", "4"] gives "/grapheditor/{ID}/entities/4".
    /// UrlSegments must be non-null.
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

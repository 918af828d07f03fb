/*
 * Shows search matches inside a where-constraints collection. The component renders only when at
 * least one constraint passes the UI search check; it then writes an indented Title and two
 * children for each constraint. SilverParameterSearchResult reflects over the constraint for
 * SilverParameter properties, and GenericL1SearchResultComponent shows the constraint itself. Both
 * children get the same Depth, UrlSegments and IsAction, and both forward their link reports to
 * ComponentHasLink.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Models.EditModel.CopyAction;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents;

public class WhereConstraintsSearchResult : SilverSolutionComponentBase
{
    [Parameter]
    public string Title { get; set; }
    [Parameter]
    public ConstraintsEditModel Constraints { get; set; }

    [CascadingParameter(Name = "SearchTerm")]
    public string SearchTerm { get; set; }
    [CascadingParameter(Name = "SearchViewModel")]
    public SearchViewModel SearchViewModel { get; set; }

    [Parameter]
    public string[] UrlSegments { get; set; }
    [Parameter]
    public Silver.Models.EditModel.IBaseEditModel BaseEditModel { get; set; }
    [Parameter]
    public int Depth { get; set; }
    [Parameter]
    public Action<bool> ComponentHasLink { get; set; }
    [Parameter]
    public bool IsAction { get; set; } = false;
    [Inject]
    private Services.IUISearchService uiSearchService { get; set; }

    /// <summary>
    /// Stops at the first constraint that CheckModel matches. A null model, a null list or an empty
    /// list returns false, and in every false case BuildRenderTree emits nothing.
    /// </summary>
    private bool ShouldRenderComponent()
    {
        if (Constraints is not null && Constraints.Constraint is not null && Constraints.Constraint.Count > 0)
        {
            foreach (var constraint in Constraints.Constraint)
            {
                if (uiSearchService.CheckModel<Silver.Models.EditModel.CopyAction.ConstraintEditModel>(constraint, SearchViewModel, SearchTerm, true))
                {
                    return true;
                }
            }
        }
        return false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!ShouldRenderComponent())
            return;

        // Uses the same 15-pixels-per-level indent as the sibling result components; for example,
        // Depth 2 gives 30px.
        var indent = Depth * 15;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", $"padding-left:{indent}px;margin-top:.5rem;");
        builder.AddContent(2, Title);
        builder.CloseElement();
        builder.AddMarkupContent(3, "\n    ");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "search-group");
        builder.AddAttribute(6, "style", $"margin-left:{indent}px;");
        // Once the check passes, every constraint is rendered, including those that did not match
        // on their own.
        foreach (ConstraintEditModel constraint in Constraints.Constraint)
        {
            // The constraint is passed as BaseEditModel, so the reflection child scans the
            // constraint's own properties.
            builder.OpenComponent<SilverParameterSearchResult>(7);
            builder.AddComponentParameter(8, "BaseEditModel", constraint);
            builder.AddComponentParameter(9, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(10, "ComponentHasLink", new Action<bool>(variable => ComponentHasLink.Invoke(variable)));
            builder.AddComponentParameter(11, "Depth", Depth);
            builder.AddComponentParameter(12, "IsAction", IsAction);
            builder.CloseComponent();

            builder.OpenComponent<GenericL1SearchResultComponent>(13);
            builder.AddComponentParameter(14, "ComponentHasLink", new Action<bool>(variable => ComponentHasLink.Invoke(variable)));
            builder.AddComponentParameter(15, "BaseEditModel", constraint);
            builder.AddComponentParameter(16, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(17, "Depth", Depth);
            builder.AddComponentParameter(18, "IsAction", IsAction);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}

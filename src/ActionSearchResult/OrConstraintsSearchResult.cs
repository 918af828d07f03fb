/*
 * Renders one search result group for a list of constraint groups, and renders nothing unless at
 * least one constraint in them matches the current search. The search term and view model come
 * from cascading parameters, and the injected search service decides whether each constraint
 * matches. When something matches, it writes an indented title followed by a "search-group" block.
 * For each constraint of each non-null group, that block holds a parameter result view and a
 * generic result view. Both child views receive the caller's URL segments, depth and IsAction
 * flag, and report links back through ComponentHasLink.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Models.EditModel.CopyAction;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class OrConstraintsSearchResult : SilverSolutionComponentBase
    {
        [Parameter] public string Title { get; set; }
        [Inject] private IUISearchService uiSearchService { get; set; }
        /// <summary>
        /// Each entry holds its constraints in its Constraint collection. Null entries are skipped
        /// both when deciding whether to render and when rendering.
        /// </summary>
        [Parameter] public List<ConstraintsEditModel> OrConstraints { get; set; }
        [CascadingParameter(Name = "SearchTerm")] public string SearchTerm { get; set; }
        [CascadingParameter(Name = "SearchViewModel")] public SearchViewModel SearchViewModel { get; set; }
        [Parameter] public string[] UrlSegments { get; set; }
        [Parameter] public IBaseEditModel BaseEditModel { get; set; }
        /// <summary>
        /// Nesting level. Each level adds 15 pixels of indent, so Depth 2 gives 30px to both the
        /// title padding and the group margin.
        /// </summary>
        [Parameter] public int Depth { get; set; }
        [Parameter] public bool IsAction { get; set; } = false;
        [Parameter] public Action<bool> ComponentHasLink { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This check runs first, so a null OrConstraints never reaches the loop below, because
            // the check returns false for it.
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "style", $"padding-left:{Depth * 15}px;margin-top:.5rem;");
                builder.AddContent(2, Title);
                builder.CloseElement();

                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "search-group");
                builder.AddAttribute(5, "style", $"margin-left:{Depth * 15}px;");
                // Sequence numbers 6 to 17 repeat for every constraint. No keys are set, so Blazor
                // matches these children by sequence number and position between renders.
                foreach (var andConstraint in OrConstraints)
                {
                    if (andConstraint != null)
                    {
                        foreach (var constraint in andConstraint.Constraint)
                        {
                            // Each constraint gets two child views in a fixed order: parameter
                            // matches first, then the generic result view.
                            builder.OpenComponent<SilverParameterSearchResult>(6);
                            builder.AddComponentParameter(7, "BaseEditModel", constraint);
                            builder.AddComponentParameter(8, "UrlSegments", UrlSegments);
                            // The lambda reads the ComponentHasLink property when a child calls
                            // it, not when this render runs.
                            builder.AddComponentParameter(9, "ComponentHasLink", new Action<bool>((bool variable) => ComponentHasLink.Invoke(variable)));
                            builder.AddComponentParameter(10, "Depth", Depth);
                            builder.AddComponentParameter(11, "IsAction", IsAction);
                            builder.CloseComponent();

                            builder.OpenComponent<GenericL1SearchResultComponent>(12);
                            builder.AddComponentParameter(13, "ComponentHasLink", new Action<bool>((bool variable) => ComponentHasLink.Invoke(variable)));
                            builder.AddComponentParameter(14, "BaseEditModel", constraint);
                            builder.AddComponentParameter(15, "UrlSegments", UrlSegments);
                            builder.AddComponentParameter(16, "Depth", Depth);
                            builder.AddComponentParameter(17, "IsAction", IsAction);
                            builder.CloseComponent();
                        }
                    }
                }
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Returns true at the first constraint that CheckModel accepts, so later constraints are
        /// not checked. It returns false for a null list, a list of only null entries or a list of
        /// empty groups.
        /// </summary>
        private bool ShouldRenderComponent()
        {
            if (OrConstraints != null)
            {
                foreach (var andConstraint in OrConstraints)
                {
                    if (andConstraint != null && andConstraint.Constraint.Count > 0)
                    {
                        foreach (var constraint in andConstraint.Constraint)
                        {
                            if (uiSearchService.CheckModel(constraint, SearchViewModel, SearchTerm, true))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}

/*
 * Renders one search result for a get-entity action, but only when the injected search service
 * matches the action against the cascaded search term. Otherwise it renders nothing. On a match it
 * first reports true through ComponentHasLink. It then builds a bold link into the graph editor
 * and a group of child results: the action's base fields, its target parameter when a target is
 * set, and its where constraints. Every child gets the same URL segments, the same depth and a
 * wrapper around the parent's callback.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.EditModel;
using System.Collections.Immutable;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class GetEntityActionSearchResult : SilverSolutionComponentBase
    {
        [Inject]
        private IUISearchService uiSearchService { get; set; }

        [Parameter]
        public GetEntityAction GetEntityAction { get; set; }

        [Parameter]
        public string[] UrlSegments { get; set; }

        [Parameter]
        public string SearchTitleText { get; set; }

        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }

        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }

        [Parameter]
        public bool IsVisible { get; set; }

        [Parameter]
        public int Depth { get; set; }

        /// <summary>
        /// Each frame has a fixed sequence literal, which Blazor's diffing relies on. The optional
        /// block below keeps its numbers 15 to 20 even when it is skipped, so the frames after it
        /// keep stable numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returning before opening any frame gives an empty render, so a non-matching action
            // takes no space in the DOM, unlike the IsVisible toggle below.
            if (!ShouldRenderComponent())
            {
                return;
            }

            builder.OpenElement(0, "div");
            // IsVisible only swaps the Bootstrap display class. For example, false gives
            // "search-property d-none", and the match stays in the DOM but is hidden.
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

            builder.OpenComponent<ActionBaseModelSerachResult>(10);
            // The lambda reads ComponentHasLink only when a child invokes it. If the parent later
            // supplies a new callback, that new one is the one called.
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "Action", GetEntityAction);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            // Depth is passed on unchanged, not incremented.
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.CloseComponent();

            // Only actions with a TargetIdentifier get the parameter result.
            if (GetEntityAction.TargetIdentifier != null)
            {
                builder.OpenComponent<SilverParameterSearchResult>(15);
                builder.AddComponentParameter(16, "BaseEditModel", GetEntityAction);
                builder.AddComponentParameter(17, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(18, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(19, "IsAction", true);
                builder.AddComponentParameter(20, "Depth", Depth);
                builder.CloseComponent();
            }

            builder.OpenComponent<WhereConstraintsSearchResult>(21);
            builder.AddComponentParameter(22, "BaseEditModel", GetEntityAction);
            builder.AddComponentParameter(23, "Constraints", GetEntityAction.WhereConstraints);
            builder.AddComponentParameter(24, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(25, "Depth", Depth);
            builder.AddComponentParameter(26, "IsAction", true);
            builder.AddComponentParameter(27, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(28, "Title", "Where Constraints:");
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        private bool ShouldRenderComponent()
        {
            if (GetEntityAction != null)
            {
                // The && short-circuits, so a null or empty SearchTerm is a non-match and the
                // search service is not called.
                var match = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(GetEntityAction, SearchViewModel, SearchTerm, true);
                if (match)
                {
                    // This runs during rendering, so the parent hears true on every matching
                    // render and never hears false.
                    ComponentHasLink(match);
                }
                return match;
            }
            else
            {
                return false;
            }
        }

        private string GenerateLink()
        {
            // For example, segments ["actions", "2"] give "/grapheditor/" plus the configuration
            // ID, then "/actions/2". An empty array leaves only the editor path and ID.
            var link = "";
            link = link + "/grapheditor/" + Solution.Configuration.ID.ToString();
            foreach (var seg in UrlSegments)
            {
                link = link + "/" + seg;
            }
            return link;
        }
    }
}

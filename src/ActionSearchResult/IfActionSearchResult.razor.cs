/*
 * Renders a search result for an if action, and only when the injected search service reports a
 * match against the cascaded search term. That match is also passed to the parent through
 * ComponentHasLink. The rendered block is a bold graph-editor link, made from the solution
 * configuration ID and the URL segments, over a group of two child results. The first covers the
 * action's general fields. The second covers its OR constraints under a "Conditions:" heading.
 * Both children receive the same segments, depth and parent-forwarding callback.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.EditModel;
using System.Collections.Immutable;
using System.Linq;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class IfActionSearchResult : SilverSolutionComponentBase
    {
        [Inject]
        private IUISearchService uiSearchService { get; set; }

        [Parameter]
        public IfAction IfAction { get; set; }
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

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A non-match returns before any frame, so the component contributes no markup at all.
            if (!ShouldRenderComponent())
            {
                return;
            }

            builder.OpenElement(0, "div");
            // The visibility flag only toggles d-flex and d-none. Hidden matches stay in the DOM.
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
            // The lambda defers the lookup of ComponentHasLink to the moment a child calls it, so
            // the parent's current callback is used.
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "BaseEditModel", IfAction);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.AddComponentParameter(15, "IsAction", true);
            builder.CloseComponent();
            builder.AddMarkupContent(16, "\n            ");

            builder.OpenComponent<OrConstraintsSearchResult>(17);
            builder.AddComponentParameter(18, "BaseEditModel", IfAction);
            // ToList materializes OrConstraint into a list for the OrConstraints parameter, on
            // every render.
            builder.AddComponentParameter(19, "OrConstraints", IfAction.OrConstraint.ToList());
            builder.AddComponentParameter(20, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(21, "Depth", Depth);
            builder.AddComponentParameter(22, "IsAction", true);
            builder.AddComponentParameter(23, "UrlSegments", UrlSegments);
            // The heading is "Conditions:" rather than a where-constraints title, because these
            // are the action's OR constraints.
            builder.AddComponentParameter(24, "Title", "Conditions:");
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        private bool ShouldRenderComponent()
        {
            if (IfAction != null)
            {
                // Short-circuit evaluation skips the service when SearchTerm is null or empty, so
                // the result is false.
                var match = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(IfAction, SearchViewModel, SearchTerm, true);
                if (match)
                {
                    // Called while rendering, so each matching render reports true. A non-match
                    // never reports.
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
            var link = "";
            // For example, segments ["ifs", "1"] yield "/grapheditor/" with the configuration ID,
            // followed by "/ifs/1".
            link = link + "/grapheditor/" + Solution.Configuration.ID.ToString();

            foreach (var seg in UrlSegments)
            {
                link = link + "/" + seg;
            }
            return link;
        }
    }
}

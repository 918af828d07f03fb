/*
 * Renders a search result for a get-entity-list action only when the injected search service
 * matches it to the cascaded search term. A match is reported to the parent through
 * ComponentHasLink before any markup is produced. The output is a bold graph-editor link, built
 * from the solution configuration ID and the URL segments, above a group holding two child
 * results. The first searches the action's base fields, the second its where constraints, and both
 * share the segments, depth and a forwarding callback.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.EditModel;
using System.Collections.Immutable;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class GetEntityListActionSearchResult : SilverSolutionComponentBase
    {
        [Inject]
        private IUISearchService uiSearchService { get; set; }

        [Parameter]
        public GetEntityListAction GetEntityListAction { get; set; }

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
        /// Nothing is emitted for a non-match. Because of this, the parent's count of visible
        /// results depends on ShouldRenderComponent reporting matches itself.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!ShouldRenderComponent())
            {
                return;
            }

            builder.OpenElement(0, "div");
            // With IsVisible true the class is "search-property d-flex". A hidden result keeps its
            // markup and only gets d-none.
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
            // The wrapper looks up ComponentHasLink when called, not when this frame is built, so
            // children always reach the parent's current callback.
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "Action", GetEntityListAction);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.CloseComponent();
            // Whitespace markup between the two children only affects the rendered text spacing.
            builder.AddMarkupContent(15, "\n\n            ");

            builder.OpenComponent<WhereConstraintsSearchResult>(16);
            builder.AddComponentParameter(17, "BaseEditModel", GetEntityListAction);
            builder.AddComponentParameter(18, "Constraints", GetEntityListAction.WhereConstraints);
            builder.AddComponentParameter(19, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(20, "Depth", Depth);
            // IsAction true is passed so the constraints child treats this model as an action. Its
            // Title is the fixed heading shown above the constraints.
            builder.AddComponentParameter(21, "IsAction", true);
            builder.AddComponentParameter(22, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(23, "Title", "Where Constraints:");
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        private bool ShouldRenderComponent()
        {
            if (GetEntityListAction != null)
            {
                // An empty or null SearchTerm short-circuits to false without a service call.
                var match = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(GetEntityListAction, SearchViewModel, SearchTerm, true);
                if (match)
                {
                    // Only true is ever reported. A non-match leaves the parent's state untouched.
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
            // The link starts at "/grapheditor/" plus the configuration ID, and each segment adds
            // "/segment". For example, ["a", "b"] ends in "/a/b".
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

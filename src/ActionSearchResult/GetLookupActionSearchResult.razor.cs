/*
 * Renders a search result for a lookup action when the injected search service says the cascaded
 * search term matches it, and renders nothing otherwise. On a match it first reports true to the
 * parent through ComponentHasLink. It then emits a bold link into the graph editor, built from the
 * solution configuration ID and the URL segments. Below that sits a group with a generic child
 * result for the action's fields and a where-constraints result fed from the action's Constraints
 * collection. Both children share the segments, depth and a callback that forwards to the parent.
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
    public class GetLookupActionSearchResult : SilverSolutionComponentBase
    {
        [Inject]
        private IUISearchService uiSearchService { get; set; }

        [Parameter]
        public GetLookupAction GetLookupAction { get; set; }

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
            // The match check runs before any frame is opened, so a non-match yields an empty
            // render rather than hidden markup.
            if (!ShouldRenderComponent())
            {
                return;
            }

            builder.OpenElement(0, "div");
            // IsVisible picks d-flex or d-none, so a match can be hidden without being removed
            // from the DOM.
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
            // Forwarding through a lambda makes children call whichever ComponentHasLink the
            // parent has set at that moment.
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "BaseEditModel", GetLookupAction);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            // The generic child is told this model is an action, and it gets the same Depth value,
            // not an incremented one.
            builder.AddComponentParameter(14, "IsAction", true);
            builder.AddComponentParameter(15, "Depth", Depth);
            builder.CloseComponent();
            builder.AddMarkupContent(16, "\n\n            ");

            builder.OpenComponent<WhereConstraintsSearchResult>(17);
            builder.AddComponentParameter(18, "BaseEditModel", GetLookupAction);
            // This action supplies its Constraints collection, shown under the "Where
            // Constraints:" heading.
            builder.AddComponentParameter(19, "Constraints", GetLookupAction.Constraints);
            builder.AddComponentParameter(20, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(21, "Depth", Depth);
            builder.AddComponentParameter(22, "IsAction", true);
            builder.AddComponentParameter(23, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(24, "Title", "Where Constraints:");
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        private bool ShouldRenderComponent()
        {
            if (GetLookupAction != null)
            {
                // Null or empty SearchTerm ends the check before the service is consulted.
                var match = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(GetLookupAction, SearchViewModel, SearchTerm, true);
                if (match)
                {
                    // This is a side effect of rendering: the parent is told true on every render
                    // that matches.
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
            // For example, segments ["lookups", "5"] produce "/grapheditor/" then the
            // configuration ID, then "/lookups/5". With no segments, only the ID path remains.
            link = link + "/grapheditor/" + Solution.Configuration.ID.ToString();

            foreach (var seg in UrlSegments)
            {
                link = link + "/" + seg;
            }
            return link;
        }
    }
}

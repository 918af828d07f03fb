/*
 * Renders one background action as a search result. If the search service matches it for the
 * current term, a bold link titled SearchTitleText is drawn above a single nested
 * ActionBaseModelSerachResult that searches the action's details. The component's own match and
 * any match found by the child go to the parent through ComponentHasLink.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using System;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class BackgroundActionSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public BackgroundAction BackgroundAction { get; set; }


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

        [Inject]
        private IUISearchService uiSearchService { get; set; }

        [Parameter]
        public bool IsVisible { get; set; }

        [Parameter]
        public int Depth { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // All markup below, including the child, exists only after a match.
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                // A hidden result keeps its markup and child component, and only the CSS class
                // changes with IsVisible.
                builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));
                builder.OpenElement(2, "div");
                builder.OpenComponent<MatchResultLink>(3);
                builder.AddComponentParameter(4, "IsBold", true);
                builder.AddComponentParameter(5, "Href", GenerateLink());
                builder.AddComponentParameter(6, "Text", SearchTitleText);
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "search-group");
                builder.OpenComponent<ActionBaseModelSerachResult>(10);
                // The child reports through this lambda, which forwards to whatever
                // ComponentHasLink holds at call time.
                builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                // The action is passed as the child's Action parameter, and unlike the alert and
                // boolean results no IsAction flag is given.
                builder.AddComponentParameter(12, "Action", BackgroundAction);
                builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (BackgroundAction is not null)
            {
                // The short-circuit skips CheckModel entirely for an empty SearchTerm, and only
                // true is ever passed to ComponentHasLink.
                var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(BackgroundAction, SearchViewModel, SearchTerm);
                if (result)
                {
                    ComponentHasLink(result);
                }
                return result;

            }
            else
                return false;
        }

        private string GenerateLink()
        {
            var path = "";
            // For example, configuration ID 7 with segments ["x"] yields /grapheditor/7/x.
            path += "/grapheditor/" + this.Solution.Configuration.ID;
            foreach (string segment in UrlSegments)
            {
                path += "/" + segment;
            }
            return path;
        }
    }
}

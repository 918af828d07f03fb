/*
 * Renders one alert action as a search result. When the search service matches the action, it
 * shows a bold link titled SearchTitleText with two nested result components beneath it that
 * search the same action in detail. The match is reported upward through ComponentHasLink, and the
 * children receive a callback that forwards their own reports to the same delegate.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using System;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class AlertActionSerachResult : SilverSolutionComponentBase
    {
        [Parameter]
        public AlertAction AlertAction { get; set; }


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
            // With no action or an empty SearchTerm nothing is rendered and no children are
            // created, so no child matches are reported either.
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                // IsVisible only toggles d-flex against d-none, so a hidden result still builds
                // its children and they still run their searches.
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
                builder.OpenComponent<GenericL1SearchResultComponent>(10);
                // The lambda reads ComponentHasLink when a child calls it, so children always
                // reach the delegate this component currently holds.
                builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(12, "BaseEditModel", AlertAction);
                // Both children get the same UrlSegments and Depth as this component, with
                // IsAction set to true.
                builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.AddComponentParameter(15, "IsAction", true);
                builder.CloseComponent();
                builder.OpenComponent<SilverParameterSearchResult>(17);
                builder.AddComponentParameter(18, "BaseEditModel", AlertAction);
                builder.AddComponentParameter(19, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(20, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(21, "IsAction", true);
                builder.AddComponentParameter(22, "Depth", Depth);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (AlertAction is not null)
            {
                // Only a positive result is reported. A miss sends nothing to the parent rather
                // than sending false.
                var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(AlertAction, SearchViewModel, SearchTerm);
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
            // The path is /grapheditor/ plus the configuration ID, then each segment after a
            // slash, e.g. segments ["a","b"] append /a/b.
            var path = "";
            path += "/grapheditor/" + this.Solution.Configuration.ID;
            foreach (string segment in UrlSegments)
            {
                path += "/" + segment;
            }
            return path;
        }

    }
}

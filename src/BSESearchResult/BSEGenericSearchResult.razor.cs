/*
 * Renders a search hit for any IBaseEditModel handed in as a parameter. The injected search
 * service checks it against the cascaded term and view model. A match is reported upward through
 * ComponentHasLink. The component then writes a bold link built from the solution ID and
 * UrlSegments, plus a nested GenericL1SearchResultComponent that receives the same model, segments
 * and depth.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.EditModel.Lookup;
using System;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.BSESearchResult
{
    public class BSEGenericSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public string SearchTitleText { get; set; }

        [Parameter]
        public string[] UrlSegments { get; set; }

        /// <summary>
        /// Null here means nothing is rendered and the parent is never notified.
        /// </summary>
        [Parameter]
        public IBaseEditModel BaseEditModel { get; set; }

        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }

        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }

        [Parameter]
        public bool IsVisible { get; set; }

        [Inject]
        private IUISearchService uiSearchService { get; set; }

        [Parameter]
        public int Depth { get; set; }
        
        private bool ShouldRenderComponent()
        {
            if (BaseEditModel != null)
            {
                // The term check comes first, so CheckModel runs only for a non-empty term.
                bool state = !String.IsNullOrEmpty(SearchTerm) && (uiSearchService.CheckModel(BaseEditModel, SearchViewModel, SearchTerm, false));
                if (state)
                {
                    // This runs during rendering, so the parent is told of the match on every
                    // render where the check passes.
                    ComponentHasLink(state);
                }
                return state;
            }
            return false;
        }
        /// <summary>
        /// Each segment is appended after a slash, in array order. For example, solution ID 3 with
        /// ["Lookups", "Country"] yields /Editor/3/Lookups/Country.
        /// </summary>
        private string GenerateLink()
        {
            string link = "";

            link += "/Editor/" + Solution.Configuration.ID.ToString();


            foreach (var item in UrlSegments)
            {
                link += "/" + item;
            }

            return link;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!ShouldRenderComponent())
            {
                return;
            }

            builder.OpenElement(0, "div");
            // Both classes keep search-property, so only the display utility changes between
            // visible and hidden.
            builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

            builder.OpenElement(2, "div");
            builder.OpenComponent<MatchResultLink>(3);
            builder.AddComponentParameter(4, "IsBold", true);
            builder.AddComponentParameter(5, "Href", GenerateLink());
            builder.AddComponentParameter(6, "Text", SearchTitleText);
            builder.CloseComponent();
            builder.CloseElement();

            // Whitespace between the two inner divs, written as raw markup with its own sequence
            // number.
            builder.AddMarkupContent(7, "\n        ");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "search-group");

            builder.OpenComponent<GenericL1SearchResultComponent>(10);
            // A fresh delegate is passed on each render. It forwards to whatever ComponentHasLink
            // holds when the child calls it.
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "BaseEditModel", BaseEditModel);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            // Depth is passed through unchanged; this component does not increment it.
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}

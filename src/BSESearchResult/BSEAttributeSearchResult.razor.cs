/*
 * Renders one search hit for a business entity. It asks the injected search service whether the
 * cascaded search term matches the cascaded entity. On a match it draws a bold link to the
 * entity's editor route above a nested GenericL1SearchResultComponent for the same entity. The
 * match test runs inside BuildRenderTree, so each matching render reports to the parent before any
 * markup is built.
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
    public class BSEAttributeSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public string SearchTitleText { get; set; }

        [Parameter]
        public string[] UrlSegments { get; set; }
        [Inject]
        private IUISearchService uiSearchService { get; set; }
        /// <summary>
        /// Called with true on each render that finds a match; a miss never calls it, so this
        /// component never reports false.
        /// </summary>
        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }

        [CascadingParameter(Name = "BSE")]
        public BusinessEntityEditModel BSE { get; set; }

        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }
        [Parameter]
        public bool IsVisible { get; set; }

        [Parameter]
        public int Depth { get; set; }
       

        private bool ShouldRenderComponent()
        {
            if (BSE != null)
            {
                // A null or empty SearchTerm gives false before the search service is asked.
                bool state = !String.IsNullOrEmpty(SearchTerm) && (uiSearchService.CheckModel(BSE, SearchViewModel, SearchTerm, false));
                if (state)
                {
                    ComponentHasLink(state);
                }
                return state;
            }
            return false;
        }
        /// <summary>
        /// Builds the href by plain concatenation. With solution ID 7 and segments ["Entities",
        /// "Order"] the result is /Editor/7/Entities/Order, and an empty array gives /Editor/7.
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
            // A non-match writes nothing, so the component leaves no element in the page.
            if (!ShouldRenderComponent())
            {
                return;
            }

            builder.OpenElement(0, "div");
            // A hidden hit stays in the tree with d-none, so changing IsVisible swaps one class
            // instead of adding or removing the subtree.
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
            // The lambda reads ComponentHasLink only when the child invokes it, so matches found
            // at deeper levels also reach this component's parent.
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "BaseEditModel", BSE);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}

/*
 * Shows a business controller's subcontrollers in search results when the search term matches at
 * least one of them. ShouldRenderComponent gates the whole output. After a bold title link, each
 * subcontroller gets a GenericL1SearchResultComponent and a WhereConstraintsSearchResult, both
 * addressed by the parent's UrlSegments plus the subcontroller's Id. The ComponentHasLink callback
 * is only forwarded to these children; this component never calls it itself.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Services.EditorServices;
using Silver.Blazor.Editor.Services;
using Silver.Blazor.Editor.Models;
using Silver.Models.EditModel.Controller;


namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.BSESearchResult
{
    public class SBCSubcontrollerSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public string SearchTitleText { get; set; }
        [Parameter]
        public string[] UrlSegments { get; set; }
        [Parameter]
        public BusinessControllerEditModel SBC { get; set; }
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

        [Inject]
        private IUISearchService uiSearchService { get; set; }
        [Inject]
        private ISearchEditService searchService { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!ShouldRenderComponent())
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

            builder.OpenElement(2, "div");
            builder.OpenComponent<MatchResultLink>(3);
            builder.AddComponentParameter(4, "IsBold", true);
            builder.AddComponentParameter(5, "Href", GenerateLink());
            builder.AddComponentParameter(6, "Text", SearchTitleText);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(7, " ");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "search-group");
            // Every subcontroller is rendered, not only those that matched; sequence numbers 10–22
            // repeat per iteration, so children are matched by position.
            foreach (var subController in SBC.SubControllers)
            {
                builder.OpenComponent<GenericL1SearchResultComponent>(10);
                // Example: UrlSegments {"Controllers","Orders"} and Id "Sub1" give
                // {"Controllers","Orders","Sub1"}, and Concat leaves the parent's array untouched.
                // Both children of a row get the same segments.
                builder.AddComponentParameter(11, "UrlSegments", UrlSegments.Concat(new[] { subController.Id }).ToArray());
                builder.AddComponentParameter(12, "BaseEditModel", subController);
                builder.AddComponentParameter(13, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.CloseComponent();
                builder.AddMarkupContent(15, " ");

                builder.OpenComponent<WhereConstraintsSearchResult>(16);
                builder.AddComponentParameter(17, "BaseEditModel", subController);
                builder.AddComponentParameter(18, "Constraints", subController.WhereConstraints);
                builder.AddComponentParameter(19, "Depth", Depth);
                builder.AddComponentParameter(20, "Title", "Where Constraint:");
                builder.AddComponentParameter(21, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(22, "UrlSegments", UrlSegments.Concat(new[] { subController.Id }).ToArray());
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Joins segments after "/Editor/{id}" with slashes; the title link uses UrlSegments
        /// without any subcontroller Id, unlike the children.
        /// </summary>
        private string GenerateLink()
        {
            string link = $"/Editor/{Solution.Configuration.ID.ToString()}";

            foreach (var urlSegment in UrlSegments)
            {
                link = link + "/" + urlSegment;
            }
            return link;
        }

        /// <summary>
        /// Checks the term, SBC and its SubControllers for null or empty before iterating, so a
        /// missing controller renders nothing instead of throwing; the first subcontroller accepted
        /// with searchClass: true ends the scan.
        /// </summary>
        private bool ShouldRenderComponent()
        {
            if (!string.IsNullOrEmpty(SearchTerm) && SBC != null && SBC.SubControllers != null && SBC.SubControllers.Count > 0)
            {
                foreach (var item in SBC.SubControllers)
                {
                    if (uiSearchService.CheckModel(item, SearchViewModel, SearchTerm, searchClass: true))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

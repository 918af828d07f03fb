/*
 * Renders a search hit for a business controller's own attributes. When the cascaded search term
 * is non-empty and the search service matches SBC, it draws a bold header link to the controller's
 * editor page, followed by a generic level-one result panel for the same model.
 * ShouldRenderComponent makes this decision on every render and, on a match, reports true to the
 * parent through ComponentHasLink before any markup is emitted. GenerateLink builds the header
 * route from the solution ID and UrlSegments, and the child panel receives the same segments and
 * Depth.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Models.EditModel.Controller;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.SBCSearchResult
{
    public class SBCAttributeSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public string SearchTitleText { get; set; }

        [Parameter]
        public string[] UrlSegments { get; set; }

        [Parameter]
        public BusinessControllerEditModel SBC { get; set; }

        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }

        [Inject]
        private IUISearchService uiSearchService { get; set; }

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
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                // IsVisible only swaps the CSS class between d-flex and d-none, so a hidden match
                // stays in the render tree along with its child panel.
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
                // The callback is wrapped in a fresh delegate that reads ComponentHasLink when
                // invoked, so the child reports through whatever callback this component holds at
                // that moment.
                builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(12, "BaseEditModel", SBC);
                builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Should Render the SBC Attribute Result
        /// </summary>
        private bool ShouldRenderComponent()
        {
            if (SBC != null)
            {
                // The empty-term test comes first, so CheckModel is never called for a null or
                // blank term and the result is simply false.
                var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(SBC, SearchViewModel, SearchTerm);

                if (result)
                {
                    // This runs inside BuildRenderTree, so the parent is told again on every
                    // matching render pass; ComponentHasLink must be assigned or this call throws.
                    ComponentHasLink(result);
                }
                return result;
            }

            return false;
        }

        /// <summary>
        /// Based on the given UrlSegments, create a valid link for the GenericLink
        /// </summary>
        private string GenerateLink()
        {
            // With a solution ID of 7 and UrlSegments of ["BusinessControllers", "Orders"], this
            // yields /Editor/7/BusinessControllers/Orders. Segments are appended as given, and
            // UrlSegments must not be null because the foreach would throw.
            string link = "";
            link += $@"/Editor/{Solution.Configuration.ID}";
            foreach (var segment in UrlSegments)
            {
                link += $@"/{segment}";
            }

            return link;
        }
    }
}

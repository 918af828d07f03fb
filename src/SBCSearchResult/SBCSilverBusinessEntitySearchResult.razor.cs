/*
 * Renders a search hit for a business controller's entity definition, made up of the SBE model,
 * its edit model SilverBe and SilverBe's main list. ShouldRenderComponent requires both models and
 * a non-empty cascaded term, asks the search service to match SBE or SilverBe, and on a match
 * reports true through ComponentHasLink. BuildRenderTree then emits a bold header link built by
 * GenerateLink, followed by three generic level-one panels for SBE, SilverBe and the main list.
 * Each panel gets the same UrlSegments, Depth and a forwarding link callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Models.EditModel.Controller;
using Silver.Models.EditModel.SilverBusinessEntity;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.SBCSearchResult
{
    public class SBCSilverBusinessEntitySearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public string SearchTitleText { get; set; }

        [Parameter]
        public SilverBusinessEntity SBE { get; set; }

        [Parameter]
        public SilverBusinessEntityEditModel SilverBe { get; set; }

        [Parameter]
        public string[] UrlSegments { get; set; }

        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }

        [Inject]
        private IUISearchService uiSearchService { get; set; }

        [Inject]
        private ISearchEditService searchService { get; set; }

        private int depth = 0;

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
                // MainList is dereferenced here without a check, so it must be set whenever SBE
                // and SilverBe are; ShouldRenderComponent doesn't test it.
                var mainList = SilverBe.MainList.BusinessEntityList;
                builder.OpenElement(0, "div");
                // A hidden result keeps its markup and only switches to the d-none class.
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
                // All three panels are emitted together whenever either model matched, so a hit in
                // SBE alone still shows the SilverBe and main-list panels.
                builder.OpenComponent<GenericL1SearchResultComponent>(10);
                builder.AddComponentParameter(11, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(12, "BaseEditModel", SBE);
                builder.AddComponentParameter(13, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.CloseComponent();
                // These markup frames add only whitespace between the panels, each with its own
                // fixed sequence number.
                builder.AddMarkupContent(15, "\n            ");
                builder.OpenComponent<GenericL1SearchResultComponent>(16);
                builder.AddComponentParameter(17, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(18, "BaseEditModel", SilverBe);
                builder.AddComponentParameter(19, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(20, "Depth", Depth);
                builder.CloseComponent();
                builder.AddMarkupContent(21, "\n            ");
                // The main-list panel receives the BusinessEntityList read above, not the MainList
                // wrapper.
                builder.OpenComponent<GenericL1SearchResultComponent>(22);
                builder.AddComponentParameter(23, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(24, "BaseEditModel", mainList);
                builder.AddComponentParameter(25, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(26, "Depth", Depth);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Check if the component should be rendered
        /// </summary>
        private bool ShouldRenderComponent()
        {
            // A missing SBE or SilverBe renders nothing and skips the callback.
            if (SBE != null && SilverBe != null)
            {
                // Only SBE and SilverBe decide whether the panel appears; SilverBe is walked with
                // its nested models, so a match found only in the main list makes it render too.
                var result = !string.IsNullOrEmpty(SearchTerm) && (uiSearchService.CheckModel(SBE, SearchViewModel, SearchTerm, true) || uiSearchService.CheckModel(SilverBe, SearchViewModel, SearchTerm, true));

                if (result)
                {
                    // This runs inside BuildRenderTree, so every matching render pass calls the
                    // parent again; ComponentHasLink must be assigned.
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
            // For a solution ID of 12 and segments ["BusinessControllers", "Invoices"], this
            // yields /Editor/12/BusinessControllers/Invoices; UrlSegments must be non-null for the
            // loop.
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

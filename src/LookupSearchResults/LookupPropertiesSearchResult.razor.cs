/*
 * Renders a search hit for a lookup and, when present, for the lookup's OLE DB domain. The
 * injected search service checks the lookup against the cascaded term. In this file the final
 * argument to CheckModel is true. After a match is reported through ComponentHasLink, a bold link
 * to the lookup's editor route is drawn. Under the link, a search-group holds a
 * GenericL1SearchResultComponent for the lookup. A LookupDomainSearchResult is added only when the
 * lookup has a domain with OLE DB settings.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Models.EditModel.Lookup;
using System;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.LookupSearchResults
{
    public class LookupPropertiesSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public string SearchTitleText { get; set; }

        [Parameter]
        public string[] UrlSegments { get; set; }

        /// <summary>
        /// Null suppresses the whole result, including the domain section below.
        /// </summary>
        [Parameter]
        public LookUpEditModel LookUpEditModel { get; set; }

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
        private bool ShouldRenderComponent()
        {
            if (LookUpEditModel != null)
            {
                // Unlike the generic result components, this call passes true as the last
                // CheckModel argument.
                bool state = !String.IsNullOrEmpty(SearchTerm) && (uiSearchService.CheckModel(LookUpEditModel, SearchViewModel, SearchTerm, true));
                if (state)
                {
                    // Each render that passes the check tells the parent about the match before
                    // any markup is written.
                    ComponentHasLink(state);
                }
                return state;
            }
            return false;
        }
        /// <summary>
        /// The result is /Editor/ plus the solution ID, then one /segment per entry. For example,
        /// ID 2 with ["Lookup", "Status"] gives /Editor/2/Lookup/Status.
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
            // Hidden hits keep their markup and only switch to d-none.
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
            // The forwarding lambda lets matches found inside the nested component bubble up
            // through this component's own callback.
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "BaseEditModel", LookUpEditModel);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.CloseComponent();

            // Both Domain and its OleDB part must be non-null. A lookup without a domain shows
            // only the generic nested result.
            if (LookUpEditModel.Domain != null && LookUpEditModel.Domain.OleDB != null)
            {
                // The domain result sits inside the same search-group div, after the generic
                // component. Sequence numbers 15 to 21 belong only to this conditional block, so
                // the renderer can diff it whether or not it appears.
                builder.OpenComponent<LookupDomainSearchResult>(15);
                builder.AddComponentParameter(16, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(17, "Depth", Depth);
                // The domain result receives this component's IsVisible, so it is shown or hidden
                // together with the lookup hit.
                builder.AddComponentParameter(18, "IsVisible", IsVisible);
                builder.AddComponentParameter(19, "LookupOLEDb", LookUpEditModel.Domain.OleDB);
                // The domain result uses a fixed label instead of this component's
                // SearchTitleText. It shares the lookup's UrlSegments, so it links to the same
                // editor route.
                builder.AddComponentParameter(20, "SearchTitleText", "Domain:");
                builder.AddComponentParameter(21, "UrlSegments", UrlSegments);
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}

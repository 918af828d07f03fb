/*
 * Renders the security part of a business entity's search result. HasSecurity gates the whole
 * panel and, as a side effect during rendering, calls BSEHasSecurity(true) so the parent learns of
 * the match. Below a bold title link, up to four groups follow (attribute, prechecks, filters and
 * exceptions), each drawn only when its own check matches and each extending UrlSegments with its
 * own segment. Every child gets a callback that forwards to BSEHasSecurity, so matches found by
 * children reach the same parent.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Services.EditorServices;
using Silver.Blazor.Editor.Services;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Components.Solution.SearchComponents;



namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.BSESearchResult
{
    public class BSESecuritySearchResult : SilverSolutionComponentBase
    {
        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }
        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }
        [CascadingParameter(Name = "BSE")]
        public BusinessEntityEditModel BusinessEntityEditModel { get; set; }
        /// <summary>
        /// Called with true from HasSecurity and forwarded to every child; it must be non-null
        /// whenever the Security subtree matches, or rendering throws.
        /// </summary>
        [Parameter]
        public Action<bool> BSEHasSecurity { get; set; }
        [Parameter]
		public string SearchTitleText { get; set; }
        [Parameter]
        public string[] UrlSegments { get; set; }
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
            // || skips HasSecurity for an empty term, so the parent callback is not fired in that
            // case.
            if (string.IsNullOrEmpty(SearchTerm) || !HasSecurity())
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

            if (IsAttribute())
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "search-group");
                builder.OpenComponent<GenericL1SearchResultComponent>(9);
                builder.AddComponentParameter(10, "ComponentHasLink", new Action<bool>(val => BSEHasSecurity(val)));
                builder.AddComponentParameter(11, "SearchTitleText", "Attribute:");
                builder.AddComponentParameter(12, "BaseEditModel", BusinessEntityEditModel.Security);
                // Concat builds a new array and leaves the parent's UrlSegments unchanged;
                // {"BusinessEntities","Customer","Security"} becomes
                // {"BusinessEntities","Customer","Security","Attribute"}.
                builder.AddComponentParameter(13, "UrlSegments", UrlSegments.Concat(new[] { "Attribute" }).ToArray());
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.CloseComponent();
                builder.CloseElement();
            }

            if (IsPrecheck())
            {
                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "search-group");
                // Every precheck gets a child, not only the matching ones; IsPrecheck only decides
                // whether the group appears. Repeated iterations share sequence numbers 17–22, so
                // Blazor matches these children by position.
                foreach (var preCheck in BusinessEntityEditModel.Security.PreChecks.PreCheck)
                {
                    builder.OpenComponent<GenericL1SearchResultComponent>(17);
                    builder.AddComponentParameter(18, "ComponentHasLink", new Action<bool>(val => BSEHasSecurity(val)));
                    builder.AddComponentParameter(19, "BaseEditModel", preCheck);
                    builder.AddComponentParameter(20, "SearchTitleText", "Precheck:");
                    builder.AddComponentParameter(21, "UrlSegments", UrlSegments.Concat(new[] { "Prechecks" }).ToArray());
                    builder.AddComponentParameter(22, "Depth", Depth);
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }

            // Filter children get the "Filters" URL segment, so filter links open the filters page.
            if (IsFilter())
            {
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "search-group");
                // As with prechecks, every filter is rendered, and the repeated children are
                // matched by position.
                foreach (var filter in BusinessEntityEditModel.Security.Filters.Filter)
                {
                    builder.OpenComponent<GenericL1SearchResultComponent>(25);
                    builder.AddComponentParameter(26, "ComponentHasLink", new Action<bool>(val => BSEHasSecurity(val)));
                    builder.AddComponentParameter(27, "BaseEditModel", filter);
                    builder.AddComponentParameter(28, "SearchTitleText", "Filter:");
                    builder.AddComponentParameter(29, "UrlSegments", UrlSegments.Concat(new[] { "Filters" }).ToArray());
                    builder.AddComponentParameter(30, "Depth", Depth);
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }

            if (IsException())
            {
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "search-group");
                // Each exception gets a child under the "Exceptions" segment, including those that
                // did not match.
                foreach (var exception in BusinessEntityEditModel.Security.Exceptions.Exception)
                {
                    builder.OpenComponent<GenericL1SearchResultComponent>(33);
                    builder.AddComponentParameter(34, "ComponentHasLink", new Action<bool>(val => BSEHasSecurity(val)));
                    builder.AddComponentParameter(35, "BaseEditModel", exception);
                    builder.AddComponentParameter(36, "SearchTitleText", "Exception:");
                    builder.AddComponentParameter(37, "UrlSegments", UrlSegments.Concat(new[] { "Exceptions" }).ToArray());
                    builder.AddComponentParameter(38, "Depth", Depth);
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Joins UrlSegments after the solution id with slashes: {"BusinessEntities","Customer"}
        /// gives "/Editor/{id}/BusinessEntities/Customer"; a null UrlSegments throws in the
        /// foreach.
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
        /// Returns whether the panel should render and reports a match upward. It never calls
        /// BSEHasSecurity(false), so a parent flag set to true here is never cleared by this
        /// component, and the call repeats on every render that reaches it.
        /// </summary>
        private bool HasSecurity()
        {
            // searchClass: true searches the whole Security subtree. It is the gate for the
            // whole panel, while the Is* checks below decide which groups appear.
            var hasSecurity = uiSearchService.CheckModel(BusinessEntityEditModel.Security, SearchViewModel, SearchTerm, searchClass: true);
            if (hasSecurity)
            {
                BSEHasSecurity(true);
                return true;
            }else{
                return false;
            }
        }

        /// <summary>
        /// The only check that tests Security for null; the group checks below read
        /// Security.PreChecks and its siblings directly and so rely on Security being non-null.
        /// </summary>
        private bool IsAttribute()
        {
            // searchClass: false matches only Security's own values, so a match that lives
            // only inside a precheck, filter or exception does not show the attribute group.
            return BusinessEntityEditModel.Security != null &&
                    uiSearchService.CheckModel(BusinessEntityEditModel.Security, SearchViewModel, SearchTerm, searchClass: false);
        }

        /// <summary>
        /// Returns true at the first precheck the service accepts with searchClass: true. A null
        /// PreChecks yields false; when PreChecks is set, its PreCheck collection must be non-null.
        /// </summary>
        private bool IsPrecheck()
        {
            if (BusinessEntityEditModel.Security.PreChecks != null)
            {
                foreach (var item in BusinessEntityEditModel.Security.PreChecks.PreCheck)
                {
                    if (uiSearchService.CheckModel(item, SearchViewModel, SearchTerm, searchClass: true))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same shape as IsPrecheck over Filters.Filter: a null Filters gives false, otherwise the
        /// first accepted filter ends the scan.
        /// </summary>
        private bool IsFilter()
        {
            if (BusinessEntityEditModel.Security.Filters != null)
            {
                foreach (var item in BusinessEntityEditModel.Security.Filters.Filter)
                {
                    if (uiSearchService.CheckModel(item, SearchViewModel, SearchTerm, searchClass: true))
                    {
                        return true;
                    }
                }
            }


            return false;
        }

        /// <summary>
        /// Same shape over Exceptions.Exception; with no exceptions container or no match it
        /// returns false and the exception group is left out.
        /// </summary>
        private bool IsException()
        {
            if (BusinessEntityEditModel.Security.Exceptions != null)
            {
                foreach (var item in BusinessEntityEditModel.Security.Exceptions.Exception)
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

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Models.EditModel.Lookup;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    /// <summary>
    /// Search result for one lookup domain: a bold title link, then the OleDB model's own matching
    /// fields, then its Where, OrderBy and Select clauses as separate sections.
    /// </summary>
    public class LookupDomainSearchResult : SilverSolutionComponentBase
    {
        #region INJECT SERVICES
        [Inject] private IUISearchService uiSearchService { get; set; }
        #endregion

        #region Cascading value, centralized between parent and child. Used to send over search term and search view model
        [CascadingParameter(Name = "SearchTerm")] public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")] public SearchViewModel SearchViewModel { get; set; }
        #endregion

        #region Binding model
        /// <summary>
        /// used for binding and calling back
        /// </summary>
        [Parameter] public Action<bool> ComponentHasLink { get; set; }

        /// <summary>
        /// used for binding and get url segments
        /// </summary>
        [Parameter] public string[] UrlSegments { get; set; }

        /// <summary>
        /// used for binding and getting OLEDb
        /// </summary>
        [Parameter] public OleDB LookupOLEDb { get; set; }

        /// <summary>
        /// gets the title from entire lookup domain
        /// </summary>
        [Parameter] public string SearchTitleText { get; set; }

        /// <summary>
        /// controls whether <div> is visible or not
        /// </summary>
        [Parameter] public bool IsVisible { get; set; }

        /// <summary>
        /// serves a purpuse to append setting the space between tag convension and child, in order to geenrate appealing view in search page
        /// </summary>
        [Parameter] public int Depth { get; set; }

        #endregion

        #region Rendering

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // When nothing matches, the whole block, including the clause sections, is skipped.
            if(ShouldRenderComponent()) {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

                builder.OpenElement(2, "div");
                builder.OpenComponent<MatchResultLink>(3);
                // Always bold, because the block renders only after a match has been confirmed.
                builder.AddComponentParameter(4, "IsBold", true);
                builder.AddComponentParameter(5, "Href", GenerateLink());
                builder.AddComponentParameter(6, "Text", SearchTitleText);
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(7, "\n        ");

                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "search-group");
                builder.OpenComponent<GenericL1SearchResultComponent>(10);
                // Matches found by the children are passed up through this component's own
                // callback.
                builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
                builder.AddComponentParameter(12, "BaseEditModel", LookupOLEDb);
                builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.CloseComponent();

                // Each clause check also invokes ComponentHasLink on its first match, before its
                // sections are rendered.
                if(HasWhereResult()) {
                    // Every item in the list is rendered, matching or not; a child that finds no
                    // match renders nothing.
                    foreach(var item in LookupOLEDb.QueryExtensions.Where.Append) {
                        builder.OpenComponent<GenericL1SearchResultComponent>(15);
                        builder.AddComponentParameter(16, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
                        builder.AddComponentParameter(17, "SearchTitleText", "Where:");
                        builder.AddComponentParameter(18, "BaseEditModel", item);
                        builder.AddComponentParameter(19, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(20, "Depth", Depth);
                        builder.CloseComponent();
                    }
                }
                if(HasOrderedByResult()) {
                    foreach(var item in LookupOLEDb.QueryExtensions.OrderBy.Append) {
                        builder.OpenComponent<GenericL1SearchResultComponent>(21);
                        builder.AddComponentParameter(22, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
                        builder.AddComponentParameter(23, "SearchTitleText", "OrderedBy:");
                        builder.AddComponentParameter(24, "BaseEditModel", item);
                        builder.AddComponentParameter(25, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(26, "Depth", Depth);
                        builder.CloseComponent();
                    }
                }
                if(HasSelectResult()) {
                    foreach(var item in LookupOLEDb.QueryExtensions.Select.Append) {
                        builder.OpenComponent<GenericL1SearchResultComponent>(27);
                        builder.AddComponentParameter(28, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
                        builder.AddComponentParameter(29, "SearchTitleText", "Select:");
                        builder.AddComponentParameter(30, "BaseEditModel", item);
                        builder.AddComponentParameter(31, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(32, "Depth", Depth);
                        builder.CloseComponent();
                    }
                }
                builder.CloseElement();

                builder.CloseElement();
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// generates a link that needs to be call after clicking on action to move into a page
        /// </summary>
        /// <param name="urlSegements"></param>
        /// <returns></returns>
        private string GenerateLink(string[] urlSegments)
        {
            var result = "";
            result += "/Solution/" + Solution.Configuration.ID.ToString() + "/Lookups";
            foreach(var urlSegment in urlSegments) {
                result += $"/{urlSegment}";
            }
            return result;
        }

        /// <summary>
        /// generates an editor router link from the url segments parameter
        /// </summary>
        /// <returns></returns>
        private string GenerateLink()
        {
            var result = "";
            result += "/Editor/" + Solution.Configuration.ID.ToString();

            foreach(var urlSegment in UrlSegments) {
                result += $"/{urlSegment}";
            }
            return result;
        }

        /// <summary>
        /// check whether to show entire parent or not. Uses lookup base edit model for checks
        /// </summary>
        /// <returns>bool</returns>
        private bool ShouldRenderComponent()
        {
            if(!string.IsNullOrEmpty(SearchTerm) && LookupOLEDb != null) {
                // Passes true for SearchClass, unlike the generic section's default of false.
                var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel<OleDB>(LookupOLEDb, SearchViewModel, SearchTerm, true);
                if(result) { ComponentHasLink.Invoke(result); }
                return result;
            }
            return false;
        }

        /// <summary>
        /// Checks wether WHERE dictionary(properties with annoations) in database has string values. This returns true or false
        /// </summary>
        /// <returns></returns>
        private bool HasWhereResult()
        {
            if(LookupOLEDb.QueryExtensions != null && LookupOLEDb.QueryExtensions.Where != null && LookupOLEDb.QueryExtensions.Where.Append != null) {
                foreach(var item in LookupOLEDb.QueryExtensions.Where.Append) {
                    if(uiSearchService.CheckModel<IBaseEditModel>(item, SearchViewModel, SearchTerm, true)) {
                        ComponentHasLink.Invoke(true);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks wether ORDEREDBY  dictionary(properties with annoations) in database has string values. This returns true or false
        /// </summary>
        /// <returns></returns>
        private bool HasOrderedByResult()
        {
            if(LookupOLEDb.QueryExtensions != null && LookupOLEDb.QueryExtensions.OrderBy != null && LookupOLEDb.QueryExtensions.OrderBy.Append != null) {
                foreach(var item in LookupOLEDb.QueryExtensions.OrderBy.Append) {
                    if(uiSearchService.CheckModel<IBaseEditModel>(item, SearchViewModel, SearchTerm, true)) {
                        ComponentHasLink.Invoke(true);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks wether SELECT dictionary(properties with annoations) in database has string values. This returns true or false
        /// </summary>
        /// <returns></returns>
        private bool HasSelectResult()
        {
            if(LookupOLEDb.QueryExtensions != null && LookupOLEDb.QueryExtensions.Select != null && LookupOLEDb.QueryExtensions.Select.Append != null) {
                foreach(var item in LookupOLEDb.QueryExtensions.Select.Append) {
                    if(uiSearchService.CheckModel<IBaseEditModel>(item, SearchViewModel, SearchTerm, true)) {
                        ComponentHasLink.Invoke(true);
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
    }
}

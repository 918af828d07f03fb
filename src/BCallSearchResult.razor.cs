/*
 * Holds the parameters, cascading search state and injected services for a search-result entry
 * about one basement call edit model, and builds the editor link for a basement call by name.
 */
using Microsoft.AspNetCore.Components;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel.BasementCalls;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public partial class BCallSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public BasementCallEditModel BasementCallEditModel { get; set; }

        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }
        private bool isVisible = true;
        private bool showToggle = false;
        private int depth;
        [Inject]
        private IUISearchService uiSearchService { get; set; }
        [Inject]
        private ISearchEditService searchService { get; set; }

        /// <summary>
        /// Returns an empty string when name is null or empty; otherwise the link is the solution's
        /// editor route plus the name, e.g. name "Load" gives "/Editor/{solution
        /// ID}/BasementCalls/Load".
        /// </summary>
        private string GetBCallLink(string name, string propertyName = "", string accordionName = "")
        {
            var link = "";
            if (!String.IsNullOrEmpty(name))
            {
                link += $"/Editor/{Solution.Configuration.ID.ToString()}/BasementCalls/{name}";

            }

            return link;
        }
    }
}

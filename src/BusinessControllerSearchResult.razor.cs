/*
 * Holds the parameters, cascading search state and injected services for a search-result entry
 * about one business controller model (SBC), and builds links under that solution's
 * business-controller editor route.
 */
using Microsoft.AspNetCore.Components;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BSEListSearchResult;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BSESearchResult;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.SBCSearchResult;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel.BasementCalls;
using Silver.Models.EditModel.Controller;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public partial class BusinessControllerSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public BusinessControllerEditModel SBC { get; set; }
        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }

        /// <summary>
        /// isVisible starts expanded and showToggle starts hidden, the same defaults as the other
        /// search-result components.
        /// </summary>
        private bool isVisible = true;
        private bool showToggle = false;
        private int depth;
        [Inject]
        private IUISearchService uiSearchService { get; set; }
        [Inject]
        private ISearchEditService searchService { get; set; }
        /// <summary>
        /// Appends each segment in array order with a leading slash, e.g. {"Main", "Actions"} gives
        /// "/Editor/{solution ID}/BusinessControllers/Main/Actions". An empty array returns the
        /// bare BusinessControllers route.
        /// </summary>
        private string GenerateLink(string[] urlSegments)
        {
            var link = "";
            link += $"/Editor/{Solution.Configuration.ID.ToString()}/BusinessControllers";
            foreach (var segment in urlSegments)
            {
                link += $"/{segment}";
            }

            return link;
        }

    }
}

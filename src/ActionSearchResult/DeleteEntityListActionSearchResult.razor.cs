/*
 * Renders a delete-entity-list action as a search hit when the action exists and matches the
 * cascaded search term, and renders nothing otherwise. ShouldRenderComponent is evaluated on each
 * render; a match is reported upward through ComponentHasLink before any markup is built. A
 * matched result shows a bold link from GenerateLink, then the shared action result and a
 * where-constraints result. Unlike the delete-entity variant, both children are always emitted
 * once the action matches.
 */
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class DeleteEntityListActionSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public DeleteEntityListAction DeleteEntityListAction { get; set; }
        [Parameter]
        public string[] UrlSegments { get; set; }
        [Parameter]
        public string SearchTitleText { get; set; }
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

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                // Hidden results stay in the tree: IsVisible false only swaps the class to
                // "search-property d-none".
                builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

                builder.OpenElement(2, "div");
                builder.OpenComponent<MatchResultLink>(3);
                builder.AddComponentParameter(4, "IsBold", true);
                builder.AddComponentParameter(5, "Href", GenerateLink());
                builder.AddComponentParameter(6, "Text", SearchTitleText);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "search-group");

                builder.OpenComponent<ActionBaseModelSerachResult>(9);
                // The wrapper defers to ComponentHasLink at call time, so a child's value goes
                // straight to the current parent callback.
                builder.AddComponentParameter(10, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(11, "Action", DeleteEntityListAction);
                builder.AddComponentParameter(12, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(13, "Depth", Depth);
                builder.CloseComponent();

                // WhereConstraints is passed as is, with no null or empty check here, along with
                // the whole action as BaseEditModel and the fixed title "Where Constraints:".
                builder.OpenComponent<WhereConstraintsSearchResult>(14);
                builder.AddComponentParameter(15, "BaseEditModel", DeleteEntityListAction);
                builder.AddComponentParameter(16, "Constraints", DeleteEntityListAction.WhereConstraints);
                builder.AddComponentParameter(17, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(18, "Depth", Depth);
                builder.AddComponentParameter(19, "IsAction", true);
                builder.AddComponentParameter(20, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(21, "Title", "Where Constraints:");
                builder.CloseComponent();

                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (DeleteEntityListAction != null)
            {
                // CheckModel runs only for a non-empty term; otherwise the && yields false and
                // nothing is reported.
                var componentHasText = !String.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(DeleteEntityListAction, SearchViewModel, SearchTerm, true);

                if (componentHasText)
                {
                    // Only a positive match is pushed to the parent; a miss leaves the parent
                    // untouched.
                    ComponentHasLink(componentHasText);
                }

                return componentHasText;
            }
            return false;
        }

        /// <summary>
        /// Example: ID 7 with UrlSegments ["flows", "2", "actions"] gives
        /// "/grapheditor/7/flows/2/actions". An empty array leaves just "/grapheditor/7".
        /// </summary>
        private string GenerateLink()
        {
            var link = "";

            link = link + "/grapheditor/" +  Solution.Configuration.ID.ToString();
            foreach (string segment in UrlSegments)
            {
                link = link + "/" + segment;
            }

            return link;
        }
    }
}

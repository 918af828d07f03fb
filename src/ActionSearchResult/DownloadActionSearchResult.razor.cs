/*
 * Renders a download action as a search hit when the action exists and the cascaded search term
 * matches it. ShouldRenderComponent is checked first on every render and signals a match to the
 * parent via ComponentHasLink. The matched output is a bold link built by GenerateLink, then two
 * nested results that both take the action as BaseEditModel. Neither child is conditional, and
 * both share this component's UrlSegments and Depth.
 */
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class DownloadActionSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public DownloadAction DownloadAction { get; set; }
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
                // The wrapper is always emitted on a match; IsVisible only picks between the
                // d-flex and d-none classes.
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

                builder.OpenComponent<GenericL1SearchResultComponent>(9);
                // The lambda forwards each child's value to the ComponentHasLink current at call
                // time.
                builder.AddComponentParameter(10, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(11, "BaseEditModel", DownloadAction);
                builder.AddComponentParameter(12, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(13, "Depth", Depth);
                builder.AddComponentParameter(14, "IsAction", true);
                builder.CloseComponent();

                // Unlike the delete-entity variant, the parameter result is rendered whatever the
                // action's contents; its sequence numbers 15 to 20 follow on from the first child.
                builder.OpenComponent<SilverParameterSearchResult>(15);
                builder.AddComponentParameter(16, "BaseEditModel", DownloadAction);
                builder.AddComponentParameter(17, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(18, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(19, "IsAction", true);
                builder.AddComponentParameter(20, "Depth", Depth);
                builder.CloseComponent();

                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (DownloadAction != null)
            {
                // With a null or empty term the && skips CheckModel and the component renders
                // nothing.
                var componentHasText = !String.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(DownloadAction, SearchViewModel, SearchTerm, true);

                if (componentHasText)
                {
                    // Called only on a match, so the parent sees true from here and never false.
                    ComponentHasLink(componentHasText);
                }

                return componentHasText;
            }
            return false;
        }

        /// <summary>
        /// Example: ID 12 with UrlSegments ["download"] gives "/grapheditor/12/download".
        /// UrlSegments must be non-null for the loop.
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

/*
 * Renders a delete-entity action as a search hit only when the action exists and matches the
 * cascaded search term. ShouldRenderComponent decides this first on each render and, on a match,
 * reports true to the parent through ComponentHasLink. The output is a bold link from
 * GenerateLink, then the shared action result and, when a target identifier is set, a parameter
 * result. Children receive UrlSegments and Depth unchanged, so depth is not increased at this
 * level.
 */
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class DeleteEntityActionSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public DeleteEntityAction DeleteEntityAction { get; set; }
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
                // The markup is emitted either way; IsVisible only chooses between
                // "search-property d-flex" and "search-property d-none".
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
                // Child values are forwarded to whatever ComponentHasLink holds when the child
                // invokes the wrapper.
                builder.AddComponentParameter(10, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(11, "Action", DeleteEntityAction);
                builder.AddComponentParameter(12, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(13, "Depth", Depth);
                builder.CloseComponent();

                // A null TargetIdentifier skips the parameter result. Its frames keep sequence
                // numbers 14 to 19 so diffs stay aligned either way.
                if (DeleteEntityAction.TargetIdentifier != null)
                {
                    builder.OpenComponent<SilverParameterSearchResult>(14);
                    // The action is passed as BaseEditModel here, while the action result above
                    // takes it as Action.
                    builder.AddComponentParameter(15, "BaseEditModel", DeleteEntityAction);
                    builder.AddComponentParameter(16, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                    builder.AddComponentParameter(17, "UrlSegments", UrlSegments);
                    builder.AddComponentParameter(18, "IsAction", true);
                    builder.AddComponentParameter(19, "Depth", Depth);
                    builder.CloseComponent();
                }

                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (DeleteEntityAction != null)
            {
                // A null or empty term short-circuits to false without calling CheckModel, so the
                // parent is never called with false from here.
                var componentHasText = !String.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(DeleteEntityAction, SearchViewModel, SearchTerm, true);

                if (componentHasText)
                {
                    ComponentHasLink(componentHasText);
                }

                return componentHasText;
            }
            return false;
        }

        /// <summary>
        /// Example: ID 42 with UrlSegments ["actions", "5"] gives "/grapheditor/42/actions/5". A
        /// non-null UrlSegments is required for the loop.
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

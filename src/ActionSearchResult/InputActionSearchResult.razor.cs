/*
 * Renders one search hit for an input action. It renders nothing unless the search service matches
 * the action against the cascaded search term, and it reports each match to the parent through
 * ComponentHasLink. A matching action shows a bold graph-editor link, then generic and parameter
 * results over the action itself, then separate results for its confirm and discard button styles.
 * Every child shares UrlSegments, Depth and a callback that forwards to ComponentHasLink.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class InputActionSearchResult : SilverSolutionComponentBase
    {
        [Inject] private IUISearchService uiSearchService { get; set; }

        [Parameter]
        public InputAction InputAction { get; set; }

        [Parameter]
        public string[] UrlSegments { get; set; }

        [Parameter]
        public string SearchTitleText { get; set; }

        /// <summary>
        /// Invoked here only with true, when a match is found during render. Children receive a
        /// wrapper that reads this property at call time.
        /// </summary>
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

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diffing can line up each position across
        /// renders. A new child needs numbers not used elsewhere in this method.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!ShouldRenderComponent())
            {
                return;
            }

            // The action is handed to both children through their BaseEditModel parameter as this
            // same reference. No IsBaseEditModel flag is set here.
            IBaseEditModel editModel = InputAction;

            builder.OpenElement(0, "div");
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
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "BaseEditModel", editModel);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "IsAction", true);
            builder.AddComponentParameter(15, "Depth", Depth);
            builder.CloseComponent();
            builder.AddMarkupContent(16, "\n            ");

            builder.OpenComponent<SilverParameterSearchResult>(17);
            builder.AddComponentParameter(18, "BaseEditModel", editModel);
            builder.AddComponentParameter(19, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(20, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(21, "IsAction", true);
            builder.AddComponentParameter(22, "Depth", Depth);
            builder.CloseComponent();
            builder.AddMarkupContent(23, "\n\n            ");

            // The confirm and discard styles each get their own result component, labelled by
            // SearchTitleText. Unlike the two children above, these also receive IsVisible.
            builder.OpenComponent<ButtonStyleSearchResultComponent>(24);
            builder.AddComponentParameter(25, "ButtonStyle", InputAction.ConfirmButtonStyle);
            builder.AddComponentParameter(26, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(27, "Depth", Depth);
            builder.AddComponentParameter(28, "IsVisible", IsVisible);
            builder.AddComponentParameter(29, "IsAction", true);
            builder.AddComponentParameter(30, "SearchTitleText", "ConfirmButtonStyle:");
            builder.AddComponentParameter(31, "UrlSegments", UrlSegments);
            builder.CloseComponent();
            builder.AddMarkupContent(32, "\n\n            ");

            builder.OpenComponent<ButtonStyleSearchResultComponent>(33);
            builder.AddComponentParameter(34, "ButtonStyle", InputAction.DiscardButtonStyle);
            builder.AddComponentParameter(35, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(36, "Depth", Depth);
            builder.AddComponentParameter(37, "IsVisible", IsVisible);
            builder.AddComponentParameter(38, "IsAction", true);
            builder.AddComponentParameter(39, "SearchTitleText", "DiscardButtonStyle:");
            builder.AddComponentParameter(40, "UrlSegments", UrlSegments);
            builder.CloseComponent();

            // Closes the search-group div and the outer div opened on this path.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// A null action or an empty search term gives false, and the service is not called for
        /// either. Only a true result reaches ComponentHasLink, and it does so during render,
        /// before any markup is built.
        /// </summary>
        private bool ShouldRenderComponent()
        {
            if (InputAction != null)
            {
                var searchTermfound = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(InputAction, SearchViewModel, SearchTerm, true);

                if (searchTermfound)
                {
                    ComponentHasLink(searchTermfound);
                }

                return searchTermfound;
            }

            return false;
        }

        /// <summary>
        /// Example: ID 7 with segments ["x"] gives "/grapheditor/7/x". No segments gives
        /// "/grapheditor/7".
        /// </summary>
        private string GenerateLink()
        {
            var href = "";

            href += "/grapheditor/" + Solution.Configuration.ID;
            foreach (var segment in UrlSegments)
            {
                href += "/" + segment;
            }

            return href;
        }
    }
}

/*
 * Renders one search hit for a UserAction: a bold link to the action in the graph editor, then
 * nested results for its base action fields, its display label, its button style, and its
 * visibility and enable constraints. BuildRenderTree emits nothing unless ShouldRenderComponent
 * finds that the action matches the cascaded search term. A match is reported to the parent
 * through ComponentHasLink, and every child receives a callback that forwards its own flag to the
 * same delegate. UrlSegments and Depth go unchanged to every child, so their links and nesting
 * share this hit's path.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.EditModel;
using Silver.Services;
using System;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class UserActionSearchResult : SilverSolutionComponentBase
    {
        [Inject]
        private IUISearchService uiSearchService { get; set; }

        #region Parameters

        [Parameter]
        public UserAction UserAction { get; set; }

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

        #endregion Parameters

        #region Rendering

        /// <summary>
        /// Sequence numbers are fixed literals that Blazor uses to match frames across renders;
        /// each must stay unique within this method, and gaps such as 7 or 29 are harmless.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!ShouldRenderComponent())
                return;

            builder.OpenElement(0, "div");
            // A hidden hit is still built in full and only switched between the d-flex and d-none
            // classes.
            builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

            builder.OpenElement(2, "div");
            builder.OpenComponent<MatchResultLink>(3);
            builder.AddComponentParameter(4, "IsBold", true);
            builder.AddComponentParameter(5, "Href", GenerateLink());
            builder.AddComponentParameter(6, "Text", SearchTitleText);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "search-group");

            builder.OpenComponent<ActionBaseModelSerachResult>(10);
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "Action", UserAction);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.CloseComponent();

            // The label result is emitted only when DisplayLabel is set. Its sequence numbers stay
            // reserved, so the later children keep the same numbers whether or not it appears.
            if (UserAction.DisplayLabel != null)
            {
                builder.OpenComponent<SilverParameterSearchResult>(15);
                builder.AddComponentParameter(16, "BaseEditModel", UserAction);
                builder.AddComponentParameter(17, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(18, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(19, "IsAction", true);
                builder.AddComponentParameter(20, "Depth", Depth);
                builder.CloseComponent();
            }

            // Unlike the other children, the button style result also receives IsVisible, so it
            // follows this hit's shown or hidden state.
            builder.OpenComponent<ButtonStyleSearchResultComponent>(21);
            builder.AddComponentParameter(22, "ButtonStyle", UserAction.ButtonStyle);
            builder.AddComponentParameter(23, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(24, "Depth", Depth);
            builder.AddComponentParameter(25, "IsVisible", IsVisible);
            builder.AddComponentParameter(26, "IsAction", true);
            builder.AddComponentParameter(27, "SearchTitleText", "ButtonStyle:");
            builder.AddComponentParameter(28, "UrlSegments", UrlSegments);
            builder.CloseComponent();

            // Visibility and enable constraints use the same component, differing only in the
            // constraint list, the sequence numbers and the title. Both pass this action as
            // BaseEditModel.
            builder.OpenComponent<WhereConstraintsSearchResult>(30);
            builder.AddComponentParameter(31, "BaseEditModel", UserAction);
            builder.AddComponentParameter(32, "Constraints", UserAction.VisibleConstraints);
            builder.AddComponentParameter(33, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(34, "Depth", Depth);
            builder.AddComponentParameter(35, "IsAction", true);
            builder.AddComponentParameter(36, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(37, "Title", "Visibility Constraints:");
            builder.CloseComponent();

            builder.OpenComponent<WhereConstraintsSearchResult>(39);
            builder.AddComponentParameter(40, "BaseEditModel", UserAction);
            builder.AddComponentParameter(41, "Constraints", UserAction.EnableConstraints);
            builder.AddComponentParameter(42, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(43, "Depth", Depth);
            builder.AddComponentParameter(44, "IsAction", true);
            builder.AddComponentParameter(45, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(46, "Title", "Enable Constraints:");
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        #endregion Rendering

        #region Methods

        /// <summary>
        /// Returns false for a null action or an empty search term without calling the search
        /// service; otherwise CheckModel decides. A match calls ComponentHasLink(true) during
        /// rendering, so the parent learns of the hit before the children report theirs.
        /// </summary>
        private bool ShouldRenderComponent()
        {
            if (UserAction is null)
                return false;

            var result = (!string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(UserAction, SearchViewModel, SearchTerm, true));
            if (result)
            {
                ComponentHasLink(result);
            }
            return result;
        }

        /// <summary>
        /// Builds "/grapheditor/{ID}" from the solution configuration and appends each segment with
        /// a slash. For example, ["actions", "u7"] yields "/grapheditor/{ID}/actions/u7".
        /// </summary>
        private string GenerateLink()
        {
            var href = "";

            href += $"/grapheditor/{Solution.Configuration.ID}";

            foreach (var item in UrlSegments)
            {
                href += $"/{item}";
            }
            return href;
        }

        #endregion Methods
    }
}

/*
 * Renders one search hit for an UpdateEntityListAction: a bold link to the action in the graph
 * editor, followed by nested results for its base action fields, its where constraints and its
 * update parameters. BuildRenderTree first asks ShouldRenderComponent whether the action matches
 * the cascaded search term, and emits nothing if it does not. A match is reported upward through
 * ComponentHasLink, and each child gets a callback that reports its own match flag the same way.
 * UrlSegments and Depth are passed unchanged to every child, so all of them build links and nest
 * from the same path.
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
    public class UpdateEntityListActionSearchComponent : SilverSolutionComponentBase
    {
        [Inject]
        private IUISearchService uiSearchService { get; set; }

        #region Parameters

        [Parameter]
        public UpdateEntityListAction UpdateEntityListAction { get; set; }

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
        /// Sequence numbers are fixed literals so Blazor can match frames between renders; keep
        /// each one unique within this method when adding elements, gaps being allowed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!ShouldRenderComponent())
                return;

            builder.OpenElement(0, "div");
            // A hidden hit is still rendered in full and only switched between the d-flex and
            // d-none classes.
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
            builder.AddComponentParameter(12, "Action", UpdateEntityListAction);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.CloseComponent();

            builder.OpenComponent<WhereConstraintsSearchResult>(16);
            builder.AddComponentParameter(17, "BaseEditModel", UpdateEntityListAction);
            builder.AddComponentParameter(18, "Constraints", UpdateEntityListAction.WhereConstraints);
            builder.AddComponentParameter(19, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(20, "Depth", Depth);
            builder.AddComponentParameter(21, "IsAction", true);
            builder.AddComponentParameter(22, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(23, "Title", "Where Constraints:");
            builder.CloseComponent();

            builder.OpenComponent<SilverParametersSearchResult>(25);
            // Besides forwarding the flag, this callback stores it in hasParameter, which is read
            // as HasParameter on the following render rather than the current one.
            builder.AddComponentParameter(26, "ComponentHasLink", new Action<bool>(val =>
            {
                ComponentHasLink(val);
                hasParameter = val;
            }));
            builder.AddComponentParameter(27, "Depth", Depth);
            builder.AddComponentParameter(28, "HasParameter", hasParameter);
            builder.AddComponentParameter(29, "IsAction", true);
            builder.AddComponentParameter(30, "Parameters", UpdateEntityListAction.UpdateParameters);
            builder.AddComponentParameter(31, "SearchTitleText", "UpdateList Parameters:");
            builder.AddComponentParameter(32, "UrlSegments", UrlSegments);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        #endregion Rendering

        #region Methods

        /// <summary>
        /// Starts false and is changed only by the parameters child's callback, so the first render
        /// passes false as HasParameter.
        /// </summary>
        private bool hasParameter = false;

        /// <summary>
        /// Returns false for a null action or an empty search term without calling the search
        /// service; otherwise CheckModel decides. On a match it calls ComponentHasLink(true), so
        /// the parent is told of the hit from inside this render.
        /// </summary>
        private bool ShouldRenderComponent()
        {
            if (UpdateEntityListAction is null)
                return false;

            var result = (!string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(UpdateEntityListAction, SearchViewModel, SearchTerm, true));
            if (result)
            {
                ComponentHasLink(result);
            }
            return result;
        }

        /// <summary>
        /// Joins the solution configuration ID and each URL segment under /grapheditor. For
        /// example, segments ["actions", "a1"] give "/grapheditor/{ID}/actions/a1", and an empty
        /// array gives just the prefix with the ID.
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

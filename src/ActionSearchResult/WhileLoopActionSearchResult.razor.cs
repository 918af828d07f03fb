/*
 * Renders one search hit for a WhileLoopAction: a bold link to the action in the graph editor,
 * followed by a generic result for its own fields and a result for its loop conditions.
 * BuildRenderTree emits nothing unless ShouldRenderComponent finds that the action matches the
 * cascaded search term. A match, and any match reported by a child through its callback, is passed
 * to the parent via ComponentHasLink. UrlSegments and Depth are given unchanged to both children.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.EditModel;
using Silver.Services;
using System;
using System.Linq;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class WhileLoopActionSearchResult : SilverSolutionComponentBase
    {
        [Inject]
        private IUISearchService uiSearchService { get; set; }

        #region Parameters

        [Parameter]
        public WhileLoopAction WhileLoopAction { get; set; }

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
        /// Sequence numbers are fixed literals used by Blazor's diff; keep them unique in this
        /// method when adding markup.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!ShouldRenderComponent())
                return;

            builder.OpenElement(0, "div");
            // A hidden hit stays in the markup and is only toggled between the d-flex and d-none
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

            // The generic result gets the action as BaseEditModel with IsAction true, in place of
            // the base action result used by the other action hits.
            builder.OpenComponent<GenericL1SearchResultComponent>(10);
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "BaseEditModel", WhileLoopAction);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.AddComponentParameter(15, "IsAction", true);
            builder.CloseComponent();

            builder.OpenComponent<OrConstraintsSearchResult>(17);
            builder.AddComponentParameter(18, "BaseEditModel", WhileLoopAction);
            // OrConstraint is turned into a new List with ToList on every render before it is
            // handed to the constraints result.
            builder.AddComponentParameter(19, "OrConstraints", WhileLoopAction.OrConstraint.ToList());
            builder.AddComponentParameter(20, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(21, "Depth", Depth);
            builder.AddComponentParameter(22, "IsAction", true);
            builder.AddComponentParameter(23, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(24, "Title", "Conditions:");
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        #endregion Rendering

        #region Methods

        /// <summary>
        /// Returns false for a null action or an empty search term without calling the search
        /// service; otherwise CheckModel decides. On a match, ComponentHasLink(true) is called
        /// during rendering so the parent is told of the hit.
        /// </summary>
        private bool ShouldRenderComponent()
        {
            if (WhileLoopAction is null)
                return false;

            var result = (!string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(WhileLoopAction, SearchViewModel, SearchTerm, true));
            if (result)
            {
                ComponentHasLink(result);
            }
            return result;
        }

        /// <summary>
        /// Builds "/grapheditor/{ID}" and appends every segment with a slash. For example,
        /// ["actions", "w2"] gives "/grapheditor/{ID}/actions/w2".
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

/*
 * Shows a save-file action as a search hit when the current search term matches it. A match is
 * decided once per render by the injected search service. The match is also reported upward
 * through ComponentHasLink before any markup is written. On a match, it renders a bold link into
 * the graph editor and then a "search-group" block with a generic result view and a parameter
 * result view for the action. Both child views are marked as actions and share the caller's depth
 * and URL segments.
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
    public class SaveFileActionSearchResult : SilverSolutionComponentBase
    {
        [Parameter] public SaveFileAction SaveFileAction { get; set; }
        [Parameter] public string[] UrlSegments { get; set; }
        [Inject] private IUISearchService uiSearchService { get; set; }
        [Parameter] public string SearchTitleText { get; set; }
        /// <summary>
        /// Invoked without a null check when the action matches, so it must be set whenever a match
        /// is possible.
        /// </summary>
        [Parameter] public Action<bool> ComponentHasLink { get; set; }

        [CascadingParameter(Name = "SearchTerm")] public string SearchTerm { get; set; }
        [CascadingParameter(Name = "SearchViewModel")] public SearchViewModel SearchViewModel { get; set; }
        /// <summary>
        /// When false, the markup is still built but gets the d-none class, so it stays hidden
        /// instead of being removed.
        /// </summary>
        [Parameter] public bool IsVisible { get; set; }
        [Parameter] public int Depth { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

                builder.OpenElement(2, "div");
                // The link text is the caller's SearchTitleText, and its target comes from
                // GenerateLink.
                builder.OpenComponent<MatchResultLink>(3);
                builder.AddComponentParameter(4, "IsBold", true);
                builder.AddComponentParameter(5, "Href", GenerateLink());
                builder.AddComponentParameter(6, "Text", SearchTitleText);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "search-group");

                // The generic view comes before the parameter view, and both get IsAction true
                // whatever the caller passes.
                builder.OpenComponent<GenericL1SearchResultComponent>(9);
                builder.AddComponentParameter(10, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
                builder.AddComponentParameter(11, "BaseEditModel", SaveFileAction);
                builder.AddComponentParameter(12, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(13, "Depth", Depth);
                builder.AddComponentParameter(14, "IsAction", true);
                builder.CloseComponent();

                builder.OpenComponent<SilverParameterSearchResult>(15);
                builder.AddComponentParameter(16, "BaseEditModel", SaveFileAction);
                builder.AddComponentParameter(17, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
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
            if (SaveFileAction is not null)
            {
                // A null or empty SearchTerm never matches, and CheckModel is not called in that
                // case.
                bool result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(SaveFileAction, SearchViewModel, SearchTerm, true);
                if (result)
                {
                    // Reports the match to the parent during rendering, before any child view has
                    // run.
                    ComponentHasLink.Invoke(result);
                }

                return result;
            }
            return false;
        }

        /// <summary>
        /// Joins the solution's configuration ID and each URL segment under "/grapheditor". For
        /// example, ID 7 with segments ["a", "b"] gives "/grapheditor/7/a/b", and an empty segment
        /// array gives "/grapheditor/7".
        /// </summary>
        private string GenerateLink()
        {
            string result = "";
            result += "/grapheditor/" + Solution.Configuration.ID;
            foreach (var segment in UrlSegments)
            {
                result += "/" + segment;
            }

            return result;
        }
    }
}

/*
 * Presents an update-entity action as a search hit. It renders only when the action is non-null,
 * the cascaded search term is non-empty and the search service's CheckModel accepts the action for
 * that term. On a match it calls ComponentHasLink with true, then emits a bold graph-editor link
 * followed by a group of child results. These are the base action result, a target parameter
 * result when TargetIdentifier is set, and a list result titled "Update Parameters:" over
 * UpdateParameters. The list result's reports are forwarded upward and also kept in hasParameter,
 * whose stored value is fed back to that child as HasParameter.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Services;
using Silver.Blazor.Editor.Models;
using Silver.Models.Actions;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class UpdateEntityActionSearchResult : SilverSolutionComponentBase
    {
        /// <summary>
        /// A null action short-circuits rendering to nothing.
        /// </summary>
        [Parameter] public UpdateEntityAction UpdateEntityAction { get; set; } = default!;
        [Parameter] public string[] UrlSegments { get; set; } = default!;
        [Parameter] public string SearchTitleText { get; set; } = default!;
        [Parameter] public Action<bool> ComponentHasLink { get; set; } = default!;
        [CascadingParameter(Name = "SearchTerm")] public string SearchTerm { get; set; } = default!;
        [CascadingParameter(Name = "SearchViewModel")] public SearchViewModel SearchViewModel { get; set; } = default!;
        [Parameter] public bool IsVisible { get; set; }
        [Parameter] public int Depth { get; set; }
        /// <summary>
        /// Provides the single match test; its result alone decides whether any markup is produced.
        /// </summary>
        [Inject] private IUISearchService uiSearchService { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Runs on each render, so the parent callback fires again on every render that still
            // matches.
            if (ShouldRenderComponent())
            {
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

                // Child results get a new forwarding lambda on each render, each passing its bool
                // straight to this component's parent.
                builder.OpenComponent<ActionBaseModelSerachResult>(10);
                builder.AddComponentParameter(11, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink.Invoke(val)));
                builder.AddComponentParameter(12, "Action", UpdateEntityAction);
                builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.CloseComponent();

                // Without a target identifier there is no target parameter to search, so that
                // child is omitted entirely.
                if (UpdateEntityAction.TargetIdentifier is not null)
                {
                    builder.OpenComponent<SilverParameterSearchResult>(15);
                    builder.AddComponentParameter(16, "BaseEditModel", UpdateEntityAction);
                    builder.AddComponentParameter(17, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink.Invoke(val)));
                    builder.AddComponentParameter(18, "UrlSegments", UrlSegments);
                    builder.AddComponentParameter(19, "IsAction", true);
                    builder.AddComponentParameter(20, "Depth", Depth);
                    builder.CloseComponent();
                }

                builder.OpenComponent<SilverParametersSearchResult>(21);
                // Forwards to the parent and remembers the value; a later false report resets the
                // flag.
                builder.AddComponentParameter(22, "ComponentHasLink", (Action<bool>)(val => { ComponentHasLink.Invoke(val); hasParameter = val; }));
                builder.AddComponentParameter(23, "Depth", Depth);
                // Holds the field's value at build time, meaning the report from an earlier
                // render, not one made during this one.
                builder.AddComponentParameter(24, "HasParameter", hasParameter);
                builder.AddComponentParameter(25, "IsAction", true);
                builder.AddComponentParameter(26, "Parameters", UpdateEntityAction.UpdateParameters);
                builder.AddComponentParameter(27, "SearchTitleText", "Update Parameters:");
                builder.AddComponentParameter(28, "UrlSegments", UrlSegments);
                builder.CloseComponent();

                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (UpdateEntityAction is null)
            {
                return false;
            }

            // string.IsNullOrEmpty guards the service call: a blank term means no match and no
            // callback.
            var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(UpdateEntityAction, SearchViewModel, SearchTerm, true);
            if (result)
            {
                ComponentHasLink.Invoke(result);
            }
            return result;
        }

        /// <summary>
        /// Joins "/grapheditor/", the solution ID and each segment with slashes. For example, ID 12
        /// and ["a", "b"] gives "/grapheditor/12/a/b". A null UrlSegments throws a
        /// NullReferenceException in the loop.
        /// </summary>
        private string GenerateLink()
        {
            var link = "";
            link += "/grapheditor/" + Solution.Configuration.ID.ToString();
            //Open submenus
            foreach (var segment in UrlSegments)
            {
                link += $"/{segment}";
            }
            return link;
        }

        /// <summary>
        /// Last value seen from the parameter list result's callback; false before any report.
        /// </summary>
        private bool hasParameter = false;
    }
}

/*
 * Renders one search hit for a set-text-variable item, but only when the item is non-null, the
 * cascaded search term is non-empty and the search service's CheckModel matches the item for that
 * term. On a match it first reports true through ComponentHasLink. It then draws a bold link into
 * the graph editor, built from the solution ID and UrlSegments. Below the link is a group of child
 * results that search the same item's fields, its parameter and, when any exist, its operators.
 * Every child gets the same forwarding callback, UrlSegments and Depth, so a child that reports a
 * match reaches this component's parent.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Services;
using Silver.Blazor.Editor.Models;
using Silver.Models.Actions;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class TextVariableSearchResult : SilverSolutionComponentBase
    {
        /// <summary>
        /// Required; when it is null the component renders nothing instead of failing.
        /// </summary>
        [Parameter] public SetTextVariableItem SetTextVariableItem { get; set; } = default!;
        [Parameter] public string[] UrlSegments { get; set; } = default!;
        [Parameter] public string SearchTitleText { get; set; } = default!;
        /// <summary>
        /// Called with true when this item or a child result reports a match, so the parent learns
        /// that something below it produced a link.
        /// </summary>
        [Parameter] public Action<bool> ComponentHasLink { get; set; } = default!;
        [CascadingParameter(Name = "SearchTerm")] public string SearchTerm { get; set; } = default!;
        [CascadingParameter(Name = "SearchViewModel")] public SearchViewModel SearchViewModel { get; set; } = default!;
        [Parameter] public bool IsVisible { get; set; }
        [Parameter] public int Depth { get; set; }
        [Inject] private IUISearchService uiSearchService { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The check runs on every render, so the match callback can fire again each time the
            // component re-renders while still matching.
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                // Hidden results stay in the render tree and only the class changes; for example,
                // IsVisible false gives "search-property d-none".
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
                // A fresh lambda on each render forwards the child's report to this component's
                // own parent callback, reading the ComponentHasLink property when it is called.
                builder.AddComponentParameter(11, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink.Invoke(val)));
                // The item goes in as ObjectModel with IsBaseEditModel false, whereas the other
                // action results pass their action through BaseEditModel or Action.
                builder.AddComponentParameter(12, "IsBaseEditModel", false);
                builder.AddComponentParameter(13, "ObjectModel", SetTextVariableItem);
                builder.AddComponentParameter(14, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(15, "IsAction", true);
                builder.AddComponentParameter(16, "Depth", Depth);
                builder.CloseComponent();

                builder.AddMarkupContent(17, "\n            ");
                builder.OpenComponent<SilverParameterSearchResult>(18);
                builder.AddComponentParameter(19, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink.Invoke(val)));
                builder.AddComponentParameter(20, "IsBaseEditModel", false);
                builder.AddComponentParameter(21, "ObjectModel", SetTextVariableItem);
                builder.AddComponentParameter(22, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(23, "IsAction", true);
                builder.AddComponentParameter(24, "Depth", Depth);
                builder.CloseComponent();

                // The operator result is built only when there is at least one operator; a null
                // list and an empty list both skip it. Its sequence numbers are fixed, so Blazor's
                // diffing still lines up when the block appears or disappears.
                if (SetTextVariableItem.Operators is not null && SetTextVariableItem.Operators.Count > 0)
                {
                    builder.OpenComponent<SetVariableOperatorListSearchResult>(25);
                    builder.AddComponentParameter(26, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink.Invoke(val)));
                    builder.AddComponentParameter(27, "SetTextVariableOperators", SetTextVariableItem.Operators);
                    builder.AddComponentParameter(28, "SearchTitleText", "Operators:");
                    builder.AddComponentParameter(29, "IsVisible", IsVisible);
                    builder.AddComponentParameter(30, "UrlSegments", UrlSegments);
                    builder.AddComponentParameter(31, "Depth", Depth);
                    builder.CloseComponent();
                }

                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (SetTextVariableItem is null)
            {
                return false;
            }

            // Short-circuits: a null or empty search term returns false without calling the search
            // service, and no callback fires.
            var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(SetTextVariableItem, SearchViewModel, SearchTerm, true);
            if (result)
            {
                ComponentHasLink.Invoke(result);
            }
            return result;
        }

        /// <summary>
        /// Builds the editor route by appending each URL segment. For example, ID 42 with segments
        /// ["actions", "3"] gives "/grapheditor/42/actions/3", and an empty array gives just
        /// "/grapheditor/42". A null UrlSegments throws in the foreach.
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
    }
}

/*
 * Shows a toast action as a search hit when the cascaded search term is non-empty and the search
 * service matches it against the action, reporting the match upward through ComponentHasLink
 * before drawing anything. The output is a bold link into the graph editor at the solution ID plus
 * UrlSegments. Under it is a group holding a generic field result and a parameter result. Both
 * children receive the action as BaseEditModel along with the same forwarding callback, segments
 * and depth.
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
    public class ToastActionSearchResult : SilverSolutionComponentBase
    {
        /// <summary>
        /// A null action makes the component render nothing.
        /// </summary>
        [Parameter] public ToastAction ToastAction { get; set; } = default!;
        [Parameter] public string[] UrlSegments { get; set; } = default!;
        [Parameter] public string SearchTitleText { get; set; } = default!;
        [Parameter] public Action<bool> ComponentHasLink { get; set; } = default!;
        [CascadingParameter(Name = "SearchTerm")] public string SearchTerm { get; set; } = default!;
        [CascadingParameter(Name = "SearchViewModel")] public SearchViewModel SearchViewModel { get; set; } = default!;
        [Parameter] public bool IsVisible { get; set; }
        [Parameter] public int Depth { get; set; }
        /// <summary>
        /// Supplies CheckModel, the only match test used to decide whether anything renders.
        /// </summary>
        [Inject] private IUISearchService uiSearchService { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Evaluated on every render, so a match invokes the parent callback each time, not
            // once.
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                // Visibility is class-only: the markup is built either way, and IsVisible just
                // picks d-flex or d-none.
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
                // Wraps the parent callback so that a child's true or false reaches this
                // component's parent unchanged.
                builder.AddComponentParameter(11, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink.Invoke(val)));
                builder.AddComponentParameter(12, "BaseEditModel", ToastAction);
                builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.AddComponentParameter(15, "IsAction", true);
                builder.CloseComponent();

                builder.AddMarkupContent(16, "\n            ");
                builder.OpenComponent<SilverParameterSearchResult>(17);
                builder.AddComponentParameter(18, "BaseEditModel", ToastAction);
                builder.AddComponentParameter(19, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink.Invoke(val)));
                builder.AddComponentParameter(20, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(21, "IsAction", true);
                builder.AddComponentParameter(22, "Depth", Depth);
                builder.CloseComponent();

                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (ToastAction is null)
            {
                return false;
            }

            // A null or empty search term returns false before the service is called.
            var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(ToastAction, SearchViewModel, SearchTerm, true);
            if (result)
            {
                ComponentHasLink.Invoke(result);
            }
            return result;
        }

        /// <summary>
        /// Concatenates "/grapheditor/", the solution ID and each segment with a leading slash. For
        /// example, ID 7 and ["nodes", "toast"] gives "/grapheditor/7/nodes/toast". UrlSegments
        /// must not be null.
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

/*
 * Renders one search hit for a load-file action. It checks the action against the cascaded search
 * term through the injected service, and renders nothing and reports nothing when the action does
 * not match. On a match it calls ComponentHasLink with true and renders a bold graph-editor link.
 * Below the link come a generic result and a parameter result, both over the same action, which
 * share UrlSegments, Depth and a forwarding callback.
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
    public class LoadFileActionSearchResult : SilverSolutionComponentBase
    {
        [Inject] private IUISearchService uiSearchService { get; set; }

        [Parameter]
        public LoadFileAction LoadFileAction { get; set; }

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

        /// <summary>
        /// The sequence numbers are fixed per code position, as Blazor's diffing requires, so they
        /// must stay unique within this method.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!ShouldRenderComponent())
            {
                return;
            }

            // Both children get this same reference through BaseEditModel.
            IBaseEditModel editModel = LoadFileAction;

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
            // Component parameters are matched by name, so setting Depth before IsAction here only
            // differs from the sibling components in order.
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.AddComponentParameter(15, "IsAction", true);
            builder.CloseComponent();
            builder.AddMarkupContent(16, "\n            ");

            builder.OpenComponent<SilverParameterSearchResult>(17);
            builder.AddComponentParameter(18, "BaseEditModel", editModel);
            builder.AddComponentParameter(19, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(20, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(21, "IsAction", true);
            builder.AddComponentParameter(22, "Depth", Depth);
            builder.CloseComponent();

            // Both CloseElement calls pair with the search-group div and the outer div opened
            // above.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Returns false for a null action or an empty term without calling the service. Otherwise
        /// CheckModel decides, and a match is reported to the parent before rendering continues.
        /// </summary>
        private bool ShouldRenderComponent()
        {
            if (LoadFileAction != null)
            {
                var searchTermfound = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(LoadFileAction, SearchViewModel, SearchTerm, true);

                if (searchTermfound)
                {
                    ComponentHasLink(searchTermfound);
                }

                return searchTermfound;
            }

            return false;
        }

        /// <summary>
        /// Example: ID 7 with segments ["a", "b"] gives "/grapheditor/7/a/b".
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

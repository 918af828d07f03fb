/*
 * Renders the search hits inside one button style. When the search service matches the style, it
 * draws an optional indented title and a group with one row per matching string property, each
 * showing the property name, an arrow and a link to the graph editor. The decision to render goes
 * through CheckModel and is reported to the parent through ComponentHasLink. Rows are chosen per
 * property by DoesValueExist and ShowValue.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.SilverModels;
using System;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class ButtonStyleSearchResultComponent : SilverSolutionComponentBase
    {
        [Parameter]
        public string SearchTitleText { get; set; }

        [Parameter]
        public SilverButtonStyle ButtonStyle { get; set; }

        [Parameter]
        public string[] UrlSegments { get; set; }

        [Parameter]
        public bool IsAction { get; set; } = false;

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
                // The indent is Depth times 15 pixels, e.g. Depth 3 gives 45px, used as padding
                // here and as margin on the group.
                builder.AddAttribute(1, "style", "padding-left:" + (Depth * 15) + "px");
                // An empty SearchTitleText hides the title div with d-none and leaves the group
                // without a border.
                builder.AddAttribute(2, "class", string.IsNullOrEmpty(SearchTitleText) ? "d-none" : "");
                builder.AddContent(3, SearchTitleText);
                builder.CloseElement();
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "search-label " + (string.IsNullOrEmpty(SearchTitleText) ? "" : "border"));
                builder.AddAttribute(7, "style", "margin-left:" + (Depth * 15) + "px");
                // ButtonStyle is non-null here, because ShouldRenderComponent returns true only
                // after checking it.
                foreach (System.Reflection.PropertyInfo info in ButtonStyle.GetType().GetProperties())
                {
                    // Only string properties are compared, so properties of any other type never
                    // produce a row.
                    if (info.PropertyType != typeof(string))
                        continue;
                    var value = info.GetValue(ButtonStyle);
                    if (value != null && uiSearchService.DoesValueExist(value.ToString(), SearchViewModel, SearchTerm) && ShowValue(info))
                    {
                        // Row sequence numbers repeat on each loop pass, which Blazor expects for
                        // code inside loops.
                        builder.OpenElement(8, "div");
                        builder.AddAttribute(9, "style", "padding-left:10px;");
                        builder.AddContent(10, info.Name);
                        builder.AddMarkupContent(12, "<span>&#8594;</span>\n");
                        builder.OpenComponent<MatchResultLink>(13);
                        // Bold styling is requested from the service per value, while the
                        // single-action results here pass true outright.
                        builder.AddComponentParameter(14, "IsBold", uiSearchService.IsBold(value.ToString(), SearchViewModel, SearchTerm));
                        builder.AddComponentParameter(15, "Href", GenerateLink());
                        builder.AddComponentParameter(16, "Text", value.ToString());
                        builder.CloseComponent();
                        builder.CloseElement();
                    }
                }
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (ButtonStyle is not null)
            {
                // This call passes an extra false argument to CheckModel, which the other search
                // results here do not.
                var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(ButtonStyle, SearchViewModel, SearchTerm, false);
                if (result)
                {
                    ComponentHasLink(result);
                }
                return result;
            }
            else return false;
        }

        private string GenerateLink()
        {
            var path = "";
            path += "/grapheditor/" + this.Solution.Configuration.ID;
            foreach (string segment in UrlSegments)
            {
                path += "/" + segment;
            }
            return path;
        }

        private bool ShowValue(System.Reflection.PropertyInfo info)
        {
            // Functional search narrows rows to the single property named by
            // FunctionalSearchFieldName. A normal search shows every matching string property.
            if (SearchViewModel.IsFunctional)
            {
                return SearchViewModel.FunctionalSearchFieldName == info.Name;
            }
            else return true;
        }

    }
}

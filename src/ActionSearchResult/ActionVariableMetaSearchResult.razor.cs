/*
 * Renders the search hits inside a list of action variable entries. If the search service matches
 * any entry, it draws an optional indented title, then one row for each matching string property
 * of each entry. CheckModel decides per entry whether to render at all, while DoesValueExist and
 * ShowValue pick the rows per property value. A positive decision is reported to the parent
 * through ComponentHasLink during rendering.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.EditModel.CopyAction;
using Silver.Services;
using System;
using System.Collections.Generic;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class ActionVariableMetaSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public string SearchTitleText { get; set; }

        [Parameter]
        public List<ActionVariableMeta> ActionVariableMetas { get; set; }

        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }

        [Parameter]
        public string[] UrlSegments { get; set; }

        [Parameter]
        public int Depth { get; set; }

        [Parameter]
        public bool IsAction { get; set; } = false;

        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }

        [Inject]
        private IUISearchService uiSearchService { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // ShouldRenderComponent runs on every render and calls ComponentHasLink on a match, so
            // the parent hears of the hit each time this component renders.
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                // The indent grows by 15 pixels per level, e.g. Depth 2 gives padding-left:30px.
                // The group below uses the same amount as margin.
                builder.AddAttribute(1, "style", "padding-left:" + (Depth * 15) + "px");
                // The title div stays in the tree even without text and is only hidden by d-none.
                // The group gets a border only when a title exists.
                builder.AddAttribute(2, "class", string.IsNullOrEmpty(SearchTitleText) ? "d-none" : "");
                builder.AddContent(3, SearchTitleText);
                builder.CloseElement();
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "search-label " + (string.IsNullOrEmpty(SearchTitleText) ? "" : "border"));
                builder.AddAttribute(7, "style", "margin-left:" + (Depth * 15) + "px");
                foreach (ActionVariableMeta actionVar in ActionVariableMetas)
                {
                    // Reflection lists the public properties of the entry's runtime type, and only
                    // string-typed ones can produce a row.
                    foreach (System.Reflection.PropertyInfo info in actionVar.GetType().GetProperties())
                    {
                        if (info.PropertyType != typeof(string))
                            continue;
                        var value = info.GetValue(actionVar);
                        if (value != null && uiSearchService.DoesValueExist(value.ToString(), SearchViewModel, SearchTerm) && ShowValue(info))
                        {
                            // Blazor sequence numbers are fixed by source position, so reusing 8
                            // to 16 for every row in the loop is expected. Keep them increasing in
                            // source order when adding lines.
                            builder.OpenElement(8, "div");
                            builder.AddAttribute(9, "style", "padding-left:10px;");
                            builder.AddContent(10, info.Name);
                            builder.AddMarkupContent(12, "<span>&#8594;</span>\n");
                            builder.OpenComponent<MatchResultLink>(13);
                            builder.AddComponentParameter(14, "IsBold", uiSearchService.IsBold(value.ToString(), SearchViewModel, SearchTerm));
                            // Every row gets the same link, because GenerateLink depends only on
                            // the solution and UrlSegments, not on the property.
                            builder.AddComponentParameter(15, "Href", GenerateLink());
                            builder.AddComponentParameter(16, "Text", value.ToString());
                            builder.CloseComponent();
                            builder.CloseElement();
                        }
                    }
                }
                builder.CloseElement();
            }
        }

        /// <summary>
        /// True when any entry of ActionVariableMetas matches. A null or empty list returns false,
        /// and so does an empty SearchTerm.
        /// </summary>
        private bool ShouldRenderComponent()
        {
            if (ActionVariableMetas is not null)
            {
                foreach (ActionVariableMeta actionVar in ActionVariableMetas)
                {
                    var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(actionVar, SearchViewModel, SearchTerm);
                    if (result)
                    {
                        ComponentHasLink(result);
                        return true;
                    }
                }
            }
            return false;
        }

        private string GenerateLink()
        {
            // Builds /grapheditor/{configuration ID} followed by each segment, e.g. ID abc with
            // segments ["n1","a2"] gives /grapheditor/abc/n1/a2. An empty array leaves just the ID
            // path, and UrlSegments has to be non-null for the loop.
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
            // In functional search only the property whose name equals FunctionalSearchFieldName
            // is shown, compared ordinally and case-sensitively. Otherwise every matching string
            // property is shown.
            if (SearchViewModel.IsFunctional)
            {
                return SearchViewModel.FunctionalSearchFieldName == info.Name;
            }
            else return true;
        }
    }
}

/*
 * Shows one business entity list's search result. When IsAppend is set it hands everything to
 * AppendSearchResult; otherwise it draws a bold title link and a GenericL1SearchResultComponent
 * for the list's edit model. Nothing renders without a search term. The parent supplies URL
 * segments, depth, visibility and a ComponentHasLink callback, and this component passes them on
 * to whichever child it renders, so match reports flow from that child back to the parent.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Services.EditorServices;
using Silver.Blazor.Editor.Services;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Components.Solution.SearchComponents;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BSESearchResult;
using Silver.Models.EditModel.BusinessEnitytList;
using System;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.BSEListSearchResult
{
    public class BSEListSearchResult: SilverSolutionComponentBase
    {
        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }
        [CascadingParameter(Name = "BSE")]
        public BusinessEntityEditModel BusinessEntityEditModel { get; set; }
        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }
        [Parameter]
        public string[] UrlSegments { get; set; }
        [Parameter]
        public BusinessEntityListEditModel BusinessEntityListEditModel { get; set; }
        [Parameter]
        public bool IsVisible { get; set; } = false;
        [Parameter]
        public string SearchTitleText { get; set; }
        [Parameter]
        public List<Append> Appends { get; set; } = null;
        [Parameter]
        public int Depth { get; set; }
        [Parameter]
        public Action<bool> ComponentHasLink{ get; set; }
        [Parameter]
        public bool IsAppend { get; set; } = false;

        [Inject]
        private IUISearchService uiSearchService { get; set; }
        [Inject]
        private IBusinessEntityListEditService belService { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (string.IsNullOrEmpty(SearchTerm))
            {
                return;
            }

            // The two branches use disjoint sequence numbers, 0–6 and 7–21, so switching IsAppend
            // between renders replaces one subtree with the other instead of patching it.
            if (IsAppend)
            {
                builder.OpenComponent<AppendSearchResult>(0);
                builder.AddComponentParameter(1, "Appends", Appends);
                builder.AddComponentParameter(2, "IsVisible", IsVisible);
                builder.AddComponentParameter(3, "SearchTitleText", SearchTitleText);
                // The lambda reads ComponentHasLink only when a child calls it, so the parent's
                // current callback is used; a null callback at that moment throws
                // NullReferenceException.
                builder.AddComponentParameter(4, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(5, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(6, "Depth", Depth);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(7, "div");
                // IsVisible only switches the CSS class between d-flex and d-none, so when hidden
                // the children are still in the render tree and still run.
                builder.AddAttribute(8, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

                builder.OpenElement(9, "div");
                builder.OpenComponent<MatchResultLink>(10);
                builder.AddComponentParameter(11, "IsBold", true);
                builder.AddComponentParameter(12, "Href", GenerateLink());
                builder.AddComponentParameter(13, "Text", SearchTitleText);
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(14, " ");

                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "search-group");
                builder.OpenComponent<GenericL1SearchResultComponent>(17);
                builder.AddComponentParameter(18, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(19, "BaseEditModel", BusinessEntityListEditModel);
                builder.AddComponentParameter(20, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(21, "Depth", Depth);
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();
            }
        }

        /// <summary>
        /// Unlike BSEListResult, no BusinessEntities segment is added here:
        /// {"BusinessEntities","Customer"} gives "/Editor/{id}/BusinessEntities/Customer".
        /// UrlSegments must be non-null, or the foreach throws.
        /// </summary>
        private string GenerateLink()
        {
            string link = $"/Editor/{Solution.Configuration.ID.ToString()}";

            foreach (var urlSegment in UrlSegments)
            {
                link = link + "/" + urlSegment;
            }
            return link;
        }
    }
}

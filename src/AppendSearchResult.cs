/*
 * Renders Append search hits: for each entry in Appends it emits a row with a bold MatchResultLink
 * and, beneath it, a GenericL1SearchResultComponent showing the entry. UrlSegments, Depth and the
 * ComponentHasLink callback pass to that child unchanged, and every row of one instance links to
 * the same path.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public class AppendSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public List<Append>? Appends { get; set; }
        [Parameter]
        public string? SearchTitleText { get; set; }
        [Parameter]
        public string[]? UrlSegments { get; set; }
        /// <summary>
        /// The child receives a wrapper lambda that reads this property when it is called, so
        /// whatever is assigned at that moment is invoked.
        /// </summary>
        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }
        [Parameter]
        public int Depth { get; set; } = 0;

        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")]
        public Silver.Blazor.Editor.Models.SearchViewModel SearchViewModel { get; set; }


        [Inject]
        private Silver.Blazor.Editor.Services.IUISearchService uiSearchService { get; set; }

        /// <summary>
        /// When false, rows are still rendered but get d-none instead of d-flex, so they stay in
        /// the render tree and are only hidden.
        /// </summary>
        [Parameter]
        public bool IsVisible { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Appends must be set before rendering. Every row reuses the same sequence numbers
            // because they all come from one source position.
            foreach (var item in Appends)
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
                builder.OpenComponent<GenericL1SearchResultComponent>(10);
                builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
                builder.AddComponentParameter(12, "BaseEditModel", item);
                builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Builds "/Editor/{ID}" and adds each segment after a slash. An ID of 7 with segments
        /// ["Orders", "Total"] gives "/Editor/7/Orders/Total", and an empty array gives
        /// "/Editor/7".
        /// </summary>
        private string GenerateLink()
        {
            var link = "";
            link += "/Editor/" + Solution.Configuration.ID;

            foreach (var segment in UrlSegments)
            {
                link += "/" + segment;
            }

            return link;


        }

    }
}

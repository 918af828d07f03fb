/*
 * Renders the search matches in a property's label under a linked header, plus the label's barcode
 * settings when they also match. Rendering depends on PropHasLabel, which asks the injected search
 * service whether the label matches. When it does, PropHasLabel calls the PropertyHasLabel
 * callback with true during the render itself. The label and its barcode settings are each
 * rendered by a GenericL1SearchResultComponent that shares the same URL segments, callback and
 * depth.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BSESearchResult;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.BSESearchResult
{
    public class BSEPropertyLabelSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public Silver.Models.EditModel.BusinessEntity.Property Property { get; set; }
        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }
        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }
        [CascadingParameter(Name = "BSE")]
        public BusinessEntityEditModel BusinessEntityEditModel { get; set; }

        /// <summary>
        /// Called with true on every render where the label matches; PropHasLabel never calls it
        /// with false. In BSEPropertiesSearchResult it forwards to that component's BSEHasProperty.
        /// </summary>
        [Parameter]
        public Action<bool> PropertyHasLabel { get; set; }
        [Parameter]
        public string SearchTitleText { get; set; }
        [Parameter]
        public string[] UrlSegments { get; set; }
        [Parameter]
        public bool IsVisible { get; set; }
        [Parameter]
        public int Depth { get; set; }


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Nothing renders when the label has no match, so this component may produce no markup
            // at all.
            if (PropHasLabel(Property))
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

                // Two elements close at the end: this group div and the outer div opened at
                // sequence 0.
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "search-group");
                builder.OpenComponent<GenericL1SearchResultComponent>(10);
                builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => PropertyHasLabel(val)));
                builder.AddComponentParameter(12, "BaseEditModel", Property.Label);
                builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.CloseComponent();

                // Only reached after the label matched; the barcode block adds a further 10px
                // indent inside the group.
                if (LabelHasBarcodeSetting(Property))
                {
                    builder.OpenElement(15, "div");
                    builder.AddAttribute(16, "style", "margin-left:10px;margin-top:.5rem;");
                    builder.OpenComponent<GenericL1SearchResultComponent>(17);
                    builder.AddComponentParameter(18, "ComponentHasLink", new Action<bool>(val => PropertyHasLabel(val)));
                    builder.AddComponentParameter(19, "BaseEditModel", Property.Label.BarcodeSettings);
                    builder.AddComponentParameter(20, "UrlSegments", UrlSegments);
                    builder.AddComponentParameter(21, "Depth", Depth);
                    builder.AddComponentParameter(22, "SearchTitleText", "Barcode Settings:");
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                builder.CloseElement();
                builder.CloseElement();
            }
        }


        /// <summary>
        /// Follows the same path rule as the parent component: /Editor/{ID} followed by each
        /// segment in order.
        /// </summary>
        private string GenerateLink()
        {
            string link = "";

            link += $"/Editor/{Solution.Configuration.ID}";

            foreach (var segment in UrlSegments)
            {
                link += $"/{segment}";
            }

            return link;
        }
        private string GenerateLink(string[] urlSegments)
        {
            string link = "";
            link += $"/Editor/{Solution.Configuration.ID}/BusinessEntities";
            foreach (var segment in urlSegments)
            {
                link += $"/{segment}";
            }


            return link;
        }

        /// <summary>
        /// The result is returned either way, but only a match triggers the callback, so
        /// PropertyHasLabel must be non-null whenever the label matches.
        /// </summary>
        private bool PropHasLabel(Silver.Models.EditModel.BusinessEntity.Property prop)
        {
            var checkResult = uiSearchService.CheckModel<Silver.Models.EditModel.BusinessEntity.Label>(prop.Label, SearchViewModel, SearchTerm, true);



            if (checkResult)
            {
                PropertyHasLabel(true);
                return checkResult;

            }
            else
            {
                return checkResult;
            }
        }
        /// <summary>
        /// Reads prop.Label directly, so the label must be non-null; missing barcode settings count
        /// as no match without a service call.
        /// </summary>
        private bool LabelHasBarcodeSetting(Silver.Models.EditModel.BusinessEntity.Property prop)
        {
            if (prop.Label.BarcodeSettings != null)
            {
                return uiSearchService.CheckModel<Silver.Models.EditModel.BarcodeSettings>(prop.Label.BarcodeSettings, SearchViewModel, SearchTerm, true);

            }
            return false;
        }
        /// <summary>
        /// Provides CheckModel, the match test for both the label and its barcode settings.
        /// </summary>
        [Inject]
        private IUISearchService uiSearchService { get; set; }
        [Inject] private ISearchEditService searchService { get; set; }
    }
}

/*
 * Renders one business entity's search result: a header with a collapse toggle and a link to the
 * entity's editor page, followed by a collapsible block holding the attribute, properties and
 * security result components. The entity is handed to those three children as a cascading value
 * named "BSE", and each child also receives the current depth, visibility and URL segments that
 * end in its own section name. Each child gets a callback that sets showToggle, so the
 * expand/collapse icon stays hidden until at least one child reports something to show. Clicking
 * the icon flips isVisible, which hides or shows the child block on the next render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BSESearchResult;
using Silver.Blazor.Editor.Data;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public class BusinessEntitySearchResult : SilverSolutionComponentBase
    {
        [Parameter] public BusinessEntityEditModel BusinessEntityEditModel { get; set; }

        [Inject] private IEditorAppState editorState { get; set; }
        [Inject] private IUISearchService uiSearchService { get; set; }
        [Inject] private ISearchEditService searchService { get; set; }

        #region global variables
        /// <summary>
        /// Nesting level handed to the child sections. It is reset to 0 at the start of each render
        /// and set to 1 before the child block is built.
        /// </summary>
        private int depth;
        /// <summary>
        /// Collapse state of the child block. It starts expanded and is flipped only by clicking
        /// the header icon.
        /// </summary>
        private bool isVisible = true;
        /// <summary>
        /// Stays false until a child section calls back with true. While false, the toggle icon is
        /// rendered with the "invisible" class.
        /// </summary>
        private bool showToggle = false;
        #endregion


        [CascadingParameter(Name = "SearchTerm")] public string SearchTerm { get; set; }
        [CascadingParameter(Name = "SearchViewModel")] public SearchViewModel SearchViewModel { get; set; }


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "search-result");
            depth = 0;

            // header with toggle and business entity link
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "style", "cursor: pointer;");
            builder.AddAttribute(6, "class", "m-0 p-0 mr-1 " + (showToggle ? "visible" : "invisible"));
            // The lambda only flips the flag. The re-render that swaps the icon and the "d-none"
            // class comes from the event callback created with this component as its receiver.
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => isVisible = !isVisible));
            builder.OpenElement(8, "i");
            builder.AddAttribute(9, "class", "far " + (isVisible ? "fa-minus-square" : "fa-plus-square"));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(10, "\n            ");
            builder.OpenComponent<MatchResultLink>(11);
            builder.AddComponentParameter(12, "Text", BusinessEntityEditModel.Name);
            // Only the name is passed, so the link stops at the entity page, for example
            // "/Editor/{id}/BusinessEntities/Order".
            builder.AddComponentParameter(13, "Href", GetBEELink(BusinessEntityEditModel.Name));
            // The entity name is bold only when the search service judges it a match for the
            // current term and view model.
            builder.AddComponentParameter(14, "IsBold", uiSearchService.IsBold(BusinessEntityEditModel.Name, SearchViewModel, SearchTerm));
            builder.CloseComponent();
            builder.CloseElement();

            // The child fragment below reads this field when it runs, which is after this method
            // has finished, so the children see depth 1.
            depth = 1;

            // child sections of the business entity
            builder.OpenElement(15, "div");
            // Collapsing adds "d-none" to the whole child block. The children still receive
            // IsVisible on their own as well.
            builder.AddAttribute(16, "class", "search-property " + (isVisible ? "" : "d-none"));
            builder.OpenComponent<CascadingValue<BusinessEntityEditModel>>(17);
            builder.AddComponentParameter(18, "Name", "BSE");
            builder.AddComponentParameter(19, "Value", BusinessEntityEditModel);
            // The three sections use the same pattern and differ only in the callback parameter
            // name, title text and final URL segment. All three callbacks write to the one
            // showToggle flag.
            builder.AddComponentParameter(20, "ChildContent", new RenderFragment(childBuilder => {
                childBuilder.OpenComponent<BSEAttributeSearchResult>(21);
                childBuilder.AddComponentParameter(22, "ComponentHasLink", new Action<bool>(val => SetAndRender(ref showToggle, val)));
                childBuilder.AddComponentParameter(23, "Depth", depth);
                childBuilder.AddComponentParameter(24, "IsVisible", isVisible);
                childBuilder.AddComponentParameter(25, "SearchTitleText", "Attributes & Composition:");
                // A null entity name becomes an empty segment, so the array always has three
                // entries.
                childBuilder.AddComponentParameter(26, "UrlSegments", new string[] { "BusinessEntities", BusinessEntityEditModel.Name ?? "", "Attributes&Composition" });
                childBuilder.CloseComponent();
                childBuilder.AddMarkupContent(27, "\n                ");
                childBuilder.OpenComponent<BSEPropertiesSearchResult>(28);
                childBuilder.AddComponentParameter(29, "BSEHasProperty", new Action<bool>(val => SetAndRender(ref showToggle, val)));
                childBuilder.AddComponentParameter(30, "Depth", depth);
                childBuilder.AddComponentParameter(31, "IsVisible", isVisible);
                childBuilder.AddComponentParameter(32, "SearchTitleText", "Properties:");
                childBuilder.AddComponentParameter(33, "UrlSegments", new string[] { "BusinessEntities", BusinessEntityEditModel.Name ?? "", "Properties" });
                childBuilder.CloseComponent();
                childBuilder.AddMarkupContent(34, "\n                ");
                childBuilder.OpenComponent<BSESecuritySearchResult>(35);
                childBuilder.AddComponentParameter(36, "Depth", depth);
                childBuilder.AddComponentParameter(37, "IsVisible", isVisible);
                childBuilder.AddComponentParameter(38, "SearchTitleText", "Security:");
                childBuilder.AddComponentParameter(39, "BSEHasSecurity", new Action<bool>(val => SetAndRender(ref showToggle, val)));
                childBuilder.AddComponentParameter(40, "UrlSegments", new string[] { "BusinessEntities", BusinessEntityEditModel.Name ?? "", "Security" });
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// This returns the a module template name(router path)
        /// In this particular case, it returns the router path of a business entity to be called when user click on business entity label in search result
        /// </summary>
        /// <param name="name">Business entity name</param>
        /// <param name="accordionName">the name of the accordion that need to be expended from entier BSE page(if it is a business entity)</param>
        /// <param name="propertyName">the name of the property to be highlighted from BSE page(if it is a business entity)</param>
        /// <param name="accordionNameLV2">the name of the second level accordion to be expended from BSE page(if it is a business entity)</param>
        /// <returns></returns>
        private string GetBEELink(string name, string accordionName = "", string propertyName = "", string accordionNameLV2 = "")
        {
            // When name is empty the result stays "", so callers get an empty link rather than a
            // partial path.
            var result = "";
            if(!string.IsNullOrEmpty(name)) {
                result += "/Editor/" + Solution.Configuration.ID.ToString() + $"/BusinessEntities/{name}";
                // Each optional segment is appended only if every earlier one was non-empty. For
                // example, name "Order", accordion "Properties", property "" and LV2 "x" give
                // ".../BusinessEntities/Order/Properties", and "x" is dropped.
                if(!string.IsNullOrEmpty(accordionName)) {
                    result += $"/{accordionName}";
                    if(!string.IsNullOrEmpty(propertyName)) {
                        result += $"/{propertyName}";
                        if(!string.IsNullOrEmpty(accordionNameLV2)) {
                            result += $"/{accordionNameLV2}";
                        }
                    }
                }
            }

            return result;
        }
    }
}

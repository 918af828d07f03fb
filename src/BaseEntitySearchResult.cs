/*
 * Renders the search-result block for one base entity. The block has a header row with a collapse
 * toggle and a link to the entity, followed by a BEPropertiesSearchResult child for the entity's
 * properties. The outer div is hidden when there is no search term or when HasSearchResult finds
 * no match in the entity or its properties. Clicking the toggle flips isVisible, which is passed
 * to the child as IsVisible. The toggle icon stays invisible until the child reports through
 * ComponentHasLink, which routes into showToggle via SetAndRender.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BESearchResult;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public partial class BaseEntitySearchResult : SilverSolutionComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // The || short-circuits, so HasSearchResult and its service calls are skipped when
            // SearchTerm is null or empty, and the block gets d-none.
            builder.AddAttribute(1, "class", "search-result " + (string.IsNullOrEmpty(SearchTerm) || !HasSearchResult()?"d-none":"d-flex") + " ");
            // depth is 0 while the header row is built and 1 when the child is added, so the
            // properties child always receives Depth 1.
            depth = 0;
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "style", "cursor: pointer;");
            builder.AddAttribute(6, "class", "m-0 p-0 mr-1 " + (showToggle? "visible":"invisible"));
            // Creating the callback with this as receiver re-renders the component after the
            // click, so the icon switches between minus and plus and the child gets the new
            // IsVisible.
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => isVisible = !isVisible));
            builder.OpenElement(8, "i");
            builder.AddAttribute(9, "class", "far " + (isVisible?"fa-minus-square":"fa-plus-square"));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(10, "\n            ");
            builder.OpenComponent<MatchResultLink>(11);
            builder.AddComponentParameter(12, "Href", "/Editor/" + Solution.Configuration.ID.ToString() + "/BaseEntities/" + BaseEntityEditModel.Name);
            builder.AddComponentParameter(13, "IsBold", uiSearchService.IsBold(BaseEntityEditModel.Name, SearchViewModel, SearchTerm));
            builder.AddComponentParameter(14, "Text", BaseEntityEditModel.Name);
            builder.CloseComponent();
            builder.CloseElement();
            depth = 1;
            builder.OpenComponent<BEPropertiesSearchResult>(15);
            builder.AddComponentParameter(16, "BaseEntityEditModel", BaseEntityEditModel);
            builder.AddComponentParameter(17, "ComponentHasLink", new Action<bool>(val => SetAndRender(ref showToggle, val)));
            builder.AddComponentParameter(18, "Depth", depth);
            builder.AddComponentParameter(19, "IsVisible", isVisible);
            builder.AddComponentParameter(20, "SearchTitleText", "Property:");
            // A null entity name becomes "", so the segments array never holds null.
            builder.AddComponentParameter(21, "UrlSegments", new string[]{"BaseEntities",BaseEntityEditModel.Name??""});
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}

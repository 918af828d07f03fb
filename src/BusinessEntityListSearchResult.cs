/*
 * Renders the search-result block for one business entity list. A header row holds a collapse
 * toggle and a link to the owning entity's list page. Up to three BSEListSearchResult children
 * follow, for attributes, Query Where appends and Query OrderBy appends, and each is added only
 * when its matching check passes. Unlike the base-entity block, the outer div carries no d-none
 * switch. All three children share isVisible and report through the same ComponentHasLink callback
 * into showToggle.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public partial class BusinessEntityListSearchResult : SilverSolutionComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "search-result");
            depth = 0;
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "style", "cursor: pointer;");
            // The toggle stays invisible until a child reports a link through ComponentHasLink.
            builder.AddAttribute(6, "class", "m-0 p-0 mr-1 " + (showToggle? "visible":"invisible"));
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => isVisible = !isVisible));
            builder.OpenElement(8, "i");
            builder.AddAttribute(9, "class", "far " + (isVisible?"fa-minus-square":"fa-plus-square"));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(10, "\n            ");
            builder.OpenComponent<MatchResultLink>(11);
            // The link text shows the list's own name, but the Href below is built from
            // BusinessEntityName.
            builder.AddComponentParameter(12, "Text", "BusinessEntity List : "+BusinessEntityListEditModel.Name);
            // With empty accordion arguments the link stops at
            // ".../BusinessEntities/{entity}/List". It is an empty string when BusinessEntityName
            // is null or empty.
            builder.AddComponentParameter(13, "Href", GetBEELink(BusinessEntityListEditModel.BusinessEntityName, "", "", ""));
            builder.AddComponentParameter(14, "IsBold", uiSearchService.IsBold(BusinessEntityListEditModel.Name, SearchViewModel, SearchTerm));
            builder.CloseComponent();
            builder.CloseElement();
            // All children added below receive Depth 1.
            depth = 1;
// The attribute child appears only when some non-null string property of the list model matches,
// as checked by reflection in CheckMatchAttribute.
if(CheckMatchAttribute()) {
            // Each conditional child uses its own fixed range of sequence numbers (15–21, 22–30,
            // 31–39). Blazor's diffing needs sequence numbers to stay constant per source position
            // even when a branch is skipped.
            builder.OpenComponent<BSEListSearchResult.BSEListSearchResult>(15);
            builder.AddComponentParameter(16, "BusinessEntityListEditModel", BusinessEntityListEditModel);
            builder.AddComponentParameter(17, "IsVisible", isVisible);
            builder.AddComponentParameter(18, "SearchTitleText", "Attribute");
            builder.AddComponentParameter(19, "Depth", depth);
            builder.AddComponentParameter(20, "ComponentHasLink", new Action<bool>(val => SetAndRender(ref showToggle, val)));
            // Null names become "", so the path segments are never null. The attribute child ends
            // its path with "Attributes".
            builder.AddComponentParameter(21, "UrlSegments", new string[]{"BusinessEntities",BusinessEntityListEditModel.BusinessEntityName??"","List",BusinessEntityListEditModel.Name??"","Attributes"});
            builder.CloseComponent();
}
if(CheckMatchWhere()) {
            builder.OpenComponent<BSEListSearchResult.BSEListSearchResult>(22);
            builder.AddComponentParameter(23, "BusinessEntityListEditModel", BusinessEntityListEditModel);
            // The Where and OrderBy children get IsAppend true and an Appends list, while the
            // attribute child gets neither.
            builder.AddComponentParameter(24, "IsAppend", true);
            builder.AddComponentParameter(25, "Depth", depth);
            builder.AddComponentParameter(26, "ComponentHasLink", new Action<bool>(val => SetAndRender(ref showToggle, val)));
            // Each render builds a fresh list.
            builder.AddComponentParameter(27, "Appends", BusinessEntityListEditModel.Domain.OleDB.QueryExtensions.Where.Appends.ToList());
            builder.AddComponentParameter(28, "IsVisible", isVisible);
            builder.AddComponentParameter(29, "SearchTitleText", "Query Where:");
            // Both query children point to the same "QueryExtensions" segment. They differ only in
            // title and in which Appends collection they receive.
            builder.AddComponentParameter(30, "UrlSegments", new string[]{"BusinessEntities",BusinessEntityListEditModel.BusinessEntityName??"","List",BusinessEntityListEditModel.Name??"","QueryExtensions"});
            builder.CloseComponent();
}
if(CheckMatchOrderBy()) {
            builder.OpenComponent<BSEListSearchResult.BSEListSearchResult>(31);
            builder.AddComponentParameter(32, "BusinessEntityListEditModel", BusinessEntityListEditModel);
            builder.AddComponentParameter(33, "IsAppend", true);
            builder.AddComponentParameter(34, "Depth", depth);
            builder.AddComponentParameter(35, "ComponentHasLink", new Action<bool>(val => SetAndRender(ref showToggle, val)));
            // Reads OrderBy appends through the same Domain.OleDB.QueryExtensions path that
            // CheckMatchOrderBy tests.
            builder.AddComponentParameter(36, "Appends", BusinessEntityListEditModel.Domain.OleDB.QueryExtensions.OrderBy.Appends.ToList());
            builder.AddComponentParameter(37, "IsVisible", isVisible);
            builder.AddComponentParameter(38, "SearchTitleText", "Query OrderBy:");
            builder.AddComponentParameter(39, "UrlSegments", new string[]{"BusinessEntities",BusinessEntityListEditModel.BusinessEntityName??"","List",BusinessEntityListEditModel.Name??"","QueryExtensions"});
            builder.CloseComponent();
}
            builder.CloseElement();
        }
    }
}

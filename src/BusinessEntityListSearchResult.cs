using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BSEListSearchResult;
using Silver.Services.EditorServices;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public partial class BusinessEntityListSearchResult : SilverSolutionComponentBase
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "search-result");
            depth = 0;
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "d-flex ");
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "style", "cursor: pointer;");
            __builder.AddAttribute(6, "class", "m-0 p-0 mr-1 " + (showToggle? "visible":"invisible"));
            __builder.AddAttribute<MouseEventArgs>(7, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, () => isVisible = !isVisible));
            __builder.OpenElement(8, "i");
            __builder.AddAttribute(9, "class", "far " + (isVisible?"fa-minus-square":"fa-plus-square"));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(10, "\n            ");
            __builder.OpenComponent<MatchResultLink>(11);
            // The shown text has a fixed prefix, but bold marking looks at Name alone, so a match
            // only in the prefix is not bolded.
            __builder.AddComponentParameter(12, "Text", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("BusinessEntity List : "+BusinessEntityListEditModel.Name)));
            // The link goes to the owning entity's list page, built from BusinessEntityName and
            // not from the list's own Name.
            __builder.AddComponentParameter(13, "Href", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(GetBEELink(BusinessEntityListEditModel.BusinessEntityName, "", "", ""))));
            __builder.AddComponentParameter(14, "IsBold", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(uiSearchService.IsBold(BusinessEntityListEditModel.Name, SearchViewModel, SearchTerm))));
            __builder.CloseComponent();
            __builder.CloseElement();
            depth = 1;
// Each sub-panel is added only when its own check matches. With no match, only the header is
// shown.
if(CheckMatchAttribute()) {
            __builder.OpenComponent<Silver.Blazor.Editor.Components.Solution.SearchComponents.BSEListSearchResult.BSEListSearchResult>(15);
            __builder.AddComponentParameter(16, "BusinessEntityListEditModel", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Silver.Models.EditModel.BusinessEnitytList.BusinessEntityListEditModel>(BusinessEntityListEditModel)));
            __builder.AddComponentParameter(17, "IsVisible", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(isVisible)));
            __builder.AddComponentParameter(18, "SearchTitleText", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Attribute")));
            __builder.AddComponentParameter(19, "Depth", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(depth)));
            __builder.AddComponentParameter(20, "ComponentHasLink", (System.Object)((System.Action<bool>)((bool val) => SetAndRender(ref showToggle, val))));
            // Example: entity "Customer" and list "Active" give segments
            // BusinessEntities/Customer/List/Active/Attributes.
            __builder.AddComponentParameter(21, "UrlSegments", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(new string[]{"BusinessEntities",BusinessEntityListEditModel.BusinessEntityName??"","List",BusinessEntityListEditModel.Name??"","Attributes"})));
            __builder.CloseComponent();
}
// CheckMatchWhere reads the Where chain before the Appends below are reached, so both rely on the
// same non-null path.
if(CheckMatchWhere()) {
            __builder.OpenComponent<Silver.Blazor.Editor.Components.Solution.SearchComponents.BSEListSearchResult.BSEListSearchResult>(22);
            __builder.AddComponentParameter(23, "BusinessEntityListEditModel", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Silver.Models.EditModel.BusinessEnitytList.BusinessEntityListEditModel>(BusinessEntityListEditModel)));
            __builder.AddComponentParameter(24, "IsAppend", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true)));
            __builder.AddComponentParameter(25, "Depth", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(depth)));
            __builder.AddComponentParameter(26, "ComponentHasLink", (System.Object)((System.Action<bool>)((bool val) => SetAndRender(ref showToggle, val))));
            // Cast throws if any Appends item is not an Append. Each render builds a fresh list.
            __builder.AddComponentParameter(27, "Appends", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<Silver.Models.EditModel.Append>>(System.Linq.Enumerable.ToList<Silver.Models.EditModel.Append>(System.Linq.Enumerable.Cast<Silver.Models.EditModel.Append>(BusinessEntityListEditModel.Domain.OleDB.QueryExtensions.Where.Appends)))));
            __builder.AddComponentParameter(28, "IsVisible", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(isVisible)));
            __builder.AddComponentParameter(29, "SearchTitleText", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Query Where:")));
            __builder.AddComponentParameter(30, "UrlSegments", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(new string[]{"BusinessEntities",BusinessEntityListEditModel.BusinessEntityName??"","List",BusinessEntityListEditModel.Name??"","QueryExtensions"})));
            __builder.CloseComponent();
}
// OrderBy uses the same URL segments as Where, ending in QueryExtensions, so both panels link to
// the same page.
if(CheckMatchOrderBy()) {
            __builder.OpenComponent<Silver.Blazor.Editor.Components.Solution.SearchComponents.BSEListSearchResult.BSEListSearchResult>(31);
            __builder.AddComponentParameter(32, "BusinessEntityListEditModel", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Silver.Models.EditModel.BusinessEnitytList.BusinessEntityListEditModel>(BusinessEntityListEditModel)));
            __builder.AddComponentParameter(33, "IsAppend", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true)));
            __builder.AddComponentParameter(34, "Depth", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(depth)));
            __builder.AddComponentParameter(35, "ComponentHasLink", (System.Object)((System.Action<bool>)((bool val) => SetAndRender(ref showToggle, val))));
            __builder.AddComponentParameter(36, "Appends", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<Silver.Models.EditModel.Append>>(System.Linq.Enumerable.ToList<Silver.Models.EditModel.Append>(System.Linq.Enumerable.Cast<Silver.Models.EditModel.Append>(BusinessEntityListEditModel.Domain.OleDB.QueryExtensions.OrderBy.Appends)))));
            __builder.AddComponentParameter(37, "IsVisible", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(isVisible)));
            __builder.AddComponentParameter(38, "SearchTitleText", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Query OrderBy:")));
            __builder.AddComponentParameter(39, "UrlSegments", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(new string[]{"BusinessEntities",BusinessEntityListEditModel.BusinessEntityName??"","List",BusinessEntityListEditModel.Name??"","QueryExtensions"})));
            __builder.CloseComponent();
}
            __builder.CloseElement();
        }
        #pragma warning restore 1998
    }
}

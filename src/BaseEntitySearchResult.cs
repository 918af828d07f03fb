using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BESearchResult;
using Silver.Blazor.Editor.Data;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Services.EditorServices;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public partial class BaseEntitySearchResult : SilverSolutionComponentBase
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // The whole panel is hidden with d-none when the term is empty or nothing matches. An
            // empty term short-circuits the check, so HasSearchResult is not run at all.
            __builder.AddAttribute(1, "class", "search-result " + (string.IsNullOrEmpty(SearchTerm) || !HasSearchResult()?"d-none":"d-flex") + " ");
            // depth is reset on every render before the header is built. Child panels read the
            // value current at the point where they are added.
            depth = 0;
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "d-flex");
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "style", "cursor: pointer;");
            // The toggle keeps its space even when hidden (invisible, not d-none), so names line
            // up whether or not the panel has children.
            __builder.AddAttribute(6, "class", "m-0 p-0 mr-1 " + (showToggle? "visible":"invisible"));
            // Flipping isVisible through an EventCallback re-renders this component. The icon and
            // the IsVisible passed to the child then follow the new state.
            __builder.AddAttribute<MouseEventArgs>(7, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, () => isVisible = !isVisible));
            __builder.OpenElement(8, "i");
            __builder.AddAttribute(9, "class", "far " + (isVisible?"fa-minus-square":"fa-plus-square"));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(10, "\n            ");
            __builder.OpenComponent<MatchResultLink>(11);
            // The link is built from the raw Name. A null Name gives a link ending in
            // "/BaseEntities/".
            __builder.AddComponentParameter(12, "Href", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("/Editor/" + Solution.Configuration.ID.ToString() + "/BaseEntities/" + BaseEntityEditModel.Name)));
            __builder.AddComponentParameter(13, "IsBold", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(uiSearchService.IsBold(BaseEntityEditModel.Name, SearchViewModel, SearchTerm))));
            __builder.AddComponentParameter(14, "Text", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(BaseEntityEditModel.Name)));
            __builder.CloseComponent();
            __builder.CloseElement();
            // Nested property panels get depth 1, one level below the header.
            depth = 1;
            __builder.OpenComponent<Silver.Blazor.Editor.Components.Solution.SearchComponents.BESearchResult.BEPropertiesSearchResult>(15);
            __builder.AddComponentParameter(16, "BaseEntityEditModel", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Silver.Models.EditModel.BaseEntityEditModel>(BaseEntityEditModel)));
            // The child reports through this callback whether it produced any link. Only then does
            // the toggle become visible.
            __builder.AddComponentParameter(17, "ComponentHasLink", (System.Object)((System.Action<bool>)((bool val) => SetAndRender(ref showToggle, val))));
            __builder.AddComponentParameter(18, "Depth", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(depth)));
            // Collapsing is done by the child from this flag; this panel has no hiding wrapper of
            // its own.
            __builder.AddComponentParameter(19, "IsVisible", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(isVisible)));
            __builder.AddComponentParameter(20, "SearchTitleText", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Property:")));
            // A null name becomes "" so the segment array never holds null.
            __builder.AddComponentParameter(21, "UrlSegments", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(new string[]{"BaseEntities",BaseEntityEditModel.Name??""})));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
        #pragma warning restore 1998
    }
}
namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public partial class BCallSearchResult : SilverSolutionComponentBase
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "border d-flex flex-column m-2 p-2 rounded");
            __builder.AddAttribute(2, "style", "border:#bbbbbb !important;");
            // This panel is always shown; it has no d-none check against the search result.
            depth = 0;
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "d-flex ");
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "style", "cursor: pointer;");
            __builder.AddAttribute(7, "class", "m-0 p-0 mr-1 " + (showToggle? "visible":"invisible"));
            __builder.AddAttribute<MouseEventArgs>(8, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, () => isVisible = !isVisible));
            __builder.OpenElement(9, "i");
            __builder.AddAttribute(10, "class", "far " + (isVisible?"fa-minus-square":"fa-plus-square"));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(11, "\n            ");
            __builder.OpenComponent<MatchResultLink>(12);
            __builder.AddComponentParameter(13, "Text", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(BasementCallEditModel.Name)));
            __builder.AddComponentParameter(14, "Href", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(GetBCallLink(BasementCallEditModel.Name, "", ""))));
            // Bold marking uses the same name that is shown as the link text.
            __builder.AddComponentParameter(15, "IsBold", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(uiSearchService.IsBold(BasementCallEditModel.Name, SearchViewModel, SearchTerm))));
            __builder.CloseComponent();
            __builder.CloseElement();
            depth = 1;
            __builder.OpenElement(16, "div");
            // Here the wrapper div does the collapsing, so the child gets no IsVisible parameter.
            __builder.AddAttribute(17, "class", isVisible?"":"d-none");
            // Indent is depth times 15 pixels; depth 1 gives "margin-left:15px;".
            __builder.AddAttribute(18, "style", "margin-left:"+(depth*15).ToString()+"px;");
            __builder.OpenComponent<GenericL1SearchResultComponent>(19);
            // Any nested link reported here shows the collapse toggle in the header.
            __builder.AddComponentParameter(20, "ComponentHasLink", (System.Object)((System.Action<bool>)((bool val) => SetAndRender(ref showToggle, val))));
            __builder.AddComponentParameter(21, "SearchTitleText", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Attributes:")));
            __builder.AddComponentParameter(22, "BaseEditModel", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Silver.Models.EditModel.IBaseEditModel>(BasementCallEditModel)));
            __builder.AddComponentParameter(23, "UrlSegments", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(new string[]{"BasementCalls",BasementCallEditModel.Name??""})));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
        }
        #pragma warning restore 1998
    }
}
namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public partial class BusinessControllerSearchResult : SilverSolutionComponentBase
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "search-result");
            // This panel is always rendered; hiding when nothing matches is left to the nested
            // panels.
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
            __builder.AddComponentParameter(12, "Text", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(SBC.Name)));
            __builder.AddComponentParameter(13, "Href", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(GenerateLink(new string[]{SBC.Name??""}))));
            __builder.AddComponentParameter(14, "IsBold", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(uiSearchService.IsBold(SBC.Name, SearchViewModel, SearchTerm))));
            __builder.CloseComponent();
            __builder.CloseElement();
            // All nested panels share depth 1, and the Kanban panel is passed the literal 1.
            depth = 1;
            __builder.OpenElement(15, "div");
            // When collapsed, the wrapper and every nested panel inside it are hidden together.
            __builder.AddAttribute(16, "class", (isVisible?"":"d-none")+" search-property");
            // The controller is cascaded under the name "SBC" to all nested panels. Some of them
            // also get it as a direct parameter.
            __Blazor.Silver.Blazor.Editor.Components.Solution.SearchComponents.BusinessControllerSearchResult.TypeInference.CreateCascadingValue_0(__builder, 17, 18, "SBC", 19, SBC, 20, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Silver.Blazor.Editor.Components.Solution.SearchComponents.SBCSearchResult.SBCAttributeSearchResult>(21);
                // Every nested panel writes to the same showToggle. The value left after rendering
                // is the last one set, so a later panel reporting false can hide a toggle an
                // earlier one enabled.
                __builder2.AddComponentParameter(22, "ComponentHasLink", (System.Object)((System.Action<bool>)((bool val) => SetAndRender(ref showToggle, val))));
                __builder2.AddComponentParameter(23, "SearchTitleText", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Attribute")));
                __builder2.AddComponentParameter(24, "Depth", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(depth)));
                __builder2.AddComponentParameter(25, "IsVisible", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(isVisible)));
                __builder2.AddComponentParameter(26, "SBC", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Silver.Models.EditModel.Controller.BusinessControllerEditModel>(SBC)));
                __builder2.AddComponentParameter(27, "UrlSegments", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(new string[]{"BusinessControllers",SBC.Name??""})));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(28, "\n                ");
                __builder2.OpenComponent<Silver.Blazor.Editor.Components.Solution.SearchComponents.SBCSearchResult.SBCSilverBusinessEntitySearchResult>(29);
                __builder2.AddComponentParameter(30, "Depth", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(depth)));
                __builder2.AddComponentParameter(31, "IsVisible", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(isVisible)));
                __builder2.AddComponentParameter(32, "ComponentHasLink", (System.Object)((System.Action<bool>)((bool val) => SetAndRender(ref showToggle, val))));
                __builder2.AddComponentParameter(33, "SearchTitleText", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Silver Business Entity:")));
                __builder2.AddComponentParameter(34, "UrlSegments", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(new string[]{"BusinessControllers",SBC.Name??"","SilverBusinessEntity"})));
                // SBC.SilverBusinessEntities is read with no null check, so it must be set.
                __builder2.AddComponentParameter(35, "SBE", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Silver.Models.EditModel.Controller.SilverBusinessEntity>(SBC.SilverBusinessEntities.SilverBusinessEntity)));
                __builder2.AddComponentParameter(36, "SilverBe", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Silver.Models.EditModel.SilverBusinessEntity.SilverBusinessEntityEditModel>(SBC.SilverBusinessEntity)));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(37, "\n                ");
                __builder2.OpenComponent<Silver.Blazor.Editor.Components.Solution.SearchComponents.SBCSearchResult.SBCLinkedListSearchResult>(38);
                __builder2.AddComponentParameter(39, "ComponentHasLink", (System.Object)((System.Action<bool>)((bool val) => SetAndRender(ref showToggle, val))));
                __builder2.AddComponentParameter(40, "SearchTitleText", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Linked List")));
                __builder2.AddComponentParameter(41, "Depth", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(depth)));
                __builder2.AddComponentParameter(42, "IsVisible", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(isVisible)));
                __builder2.AddComponentParameter(43, "UrlSegments", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(new string[]{"BusinessControllers",SBC.Name??"","LinkedLists"})));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(44, "\n                ");
                __builder2.OpenComponent<Silver.Blazor.Editor.Components.Solution.SearchComponents.BSESearchResult.SBCSubcontrollerSearchResult>(45);
                __builder2.AddComponentParameter(46, "ComponentHasLink", (System.Object)((System.Action<bool>)((bool val) => SetAndRender(ref showToggle, val))));
                __builder2.AddComponentParameter(47, "IsVisible", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(isVisible)));
                __builder2.AddComponentParameter(48, "Depth", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(depth)));
                __builder2.AddComponentParameter(49, "SearchTitleText", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Subcontroller")));
                __builder2.AddComponentParameter(50, "SBC", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Silver.Models.EditModel.Controller.BusinessControllerEditModel>(SBC)));
                __builder2.AddComponentParameter(51, "UrlSegments", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(new string[]{"BusinessControllers",SBC.Name??"","SubController"})));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(52, "\n                ");
                __builder2.OpenComponent<Silver.Blazor.Editor.Components.Solution.SearchComponents.SBCSearchResult.SBCKanbanSearchResult>(53);
                __builder2.AddComponentParameter(54, "ComponentHasLink", (System.Object)((System.Action<bool>)((bool val) => SetAndRender(ref showToggle, val))));
                __builder2.AddComponentParameter(55, "SearchTitleText", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Kanban")));
                __builder2.AddComponentParameter(56, "SBC", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Silver.Models.EditModel.Controller.BusinessControllerEditModel>(SBC)));
                __builder2.AddComponentParameter(57, "Depth", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1)));
                __builder2.AddComponentParameter(58, "IsVisible", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(isVisible)));
                __builder2.AddComponentParameter(59, "UrlSegments", (System.Object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(new string[]{"BusinessControllers",SBC.Name??"","Kanban"})));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseElement();
            __builder.CloseElement();
        }
        #pragma warning restore 1998
    }
}
namespace __Blazor.Silver.Blazor.Editor.Components.Solution.SearchComponents.BusinessControllerSearchResult
{
    internal static class TypeInference
    {
        /// <summary>
        /// Opens a CascadingValue whose TValue is taken from the value argument. Here that fixes
        /// the cascaded type to the controller model's type.
        /// </summary>
        public static void CreateCascadingValue_0<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, TValue __arg1, int __seq2, global::Microsoft.AspNetCore.Components.RenderFragment __arg2)
        {
        __builder.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<TValue>>(seq);
        __builder.AddAttribute(__seq0, "Name", __arg0);
        __builder.AddAttribute(__seq1, "Value", __arg1);
        __builder.AddAttribute(__seq2, "ChildContent", __arg2);
        __builder.CloseComponent();
        }
    }
}

/*
 * Draws one basement call match as a bordered card: a header with a collapse toggle and a link to
 * the call, then an indented panel of matching attributes rendered by
 * GenericL1SearchResultComponent. The child reports through ComponentHasLink whether it found a
 * link, and SetAndRender stores that in showToggle and renders this card again, so the toggle
 * appears only after such a report. Clicking the toggle flips isVisible, which swaps the icon and
 * hides or shows the panel by CSS class.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public partial class BCallSearchResult : SilverSolutionComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border d-flex flex-column m-2 p-2 rounded");
            builder.AddAttribute(2, "style", "border:#bbbbbb !important;");
            depth = 0;
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-flex ");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "cursor: pointer;");
            // The invisible class keeps the icon's space, so the link does not shift when the
            // toggle appears.
            builder.AddAttribute(7, "class", "m-0 p-0 mr-1 " + (showToggle? "visible":"invisible"));
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => isVisible = !isVisible));
            builder.OpenElement(9, "i");
            builder.AddAttribute(10, "class", "far " + (isVisible?"fa-minus-square":"fa-plus-square"));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(11, "\n            ");
            builder.OpenComponent<MatchResultLink>(12);
            builder.AddComponentParameter(13, "Text", BasementCallEditModel.Name);
            builder.AddComponentParameter(14, "Href", GetBCallLink(BasementCallEditModel.Name, "", ""));
            builder.AddComponentParameter(15, "IsBold", uiSearchService.IsBold(BasementCallEditModel.Name, SearchViewModel, SearchTerm));
            builder.CloseComponent();
            builder.CloseElement();
            depth = 1;
            builder.OpenElement(16, "div");
            // The d-none class only hides the panel, so the child stays rendered and can still
            // report links while collapsed.
            builder.AddAttribute(17, "class", isVisible?"":"d-none");
            // With depth 1 this yields "margin-left:15px;".
            builder.AddAttribute(18, "style", "margin-left:"+(depth*15).ToString()+"px;");
            builder.OpenComponent<GenericL1SearchResultComponent>(19);
            builder.AddComponentParameter(20, "ComponentHasLink", new Action<bool>(val => SetAndRender(ref showToggle, val)));
            builder.AddComponentParameter(21, "SearchTitleText", "Attributes:");
            builder.AddComponentParameter(22, "BaseEditModel", BasementCallEditModel);
            // A null name becomes an empty segment rather than a null entry.
            builder.AddComponentParameter(23, "UrlSegments", new string[]{"BasementCalls",BasementCallEditModel.Name??""});
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}

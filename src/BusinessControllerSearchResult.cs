/*
 * Draws one business controller match: a header row with a collapse toggle and a link to the
 * controller, then a panel of five child sections for its attributes, Silver business entity,
 * linked lists, subcontrollers and kanban. The panel wraps the sections in a cascading value named
 * "SBC", so descendants with a matching cascading parameter see the controller without it being
 * passed down. Each section gets the same Depth and IsVisible, its own title, a URL path that
 * starts with BusinessControllers and the controller's name, and a ComponentHasLink callback. Any
 * section that reports a link sets showToggle through SetAndRender, which renders this component
 * again so the toggle appears.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BSESearchResult;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.SBCSearchResult;
using Silver.Models.EditModel.Controller;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public partial class BusinessControllerSearchResult : SilverSolutionComponentBase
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
            // The toggle stays hidden, but keeps its space, until some section has reported a
            // link.
            builder.AddAttribute(6, "class", "m-0 p-0 mr-1 " + (showToggle? "visible":"invisible"));
            // The callback's receiver is this component, so after the flip it renders again and
            // both the icon and the panel's class follow isVisible.
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => isVisible = !isVisible));
            builder.OpenElement(8, "i");
            builder.AddAttribute(9, "class", "far " + (isVisible?"fa-minus-square":"fa-plus-square"));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(10, "\n            ");
            builder.OpenComponent<MatchResultLink>(11);
            builder.AddComponentParameter(12, "Text", SBC.Name);
            // The link's path is only the controller's name, and a null name gives one empty
            // segment.
            builder.AddComponentParameter(13, "Href", GenerateLink(new string[]{SBC.Name??""}));
            builder.AddComponentParameter(14, "IsBold", uiSearchService.IsBold(SBC.Name, SearchViewModel, SearchTerm));
            builder.CloseComponent();
            builder.CloseElement();
            // All nested panels share depth 1.
            depth = 1;
            builder.OpenElement(15, "div");
            // A collapsed panel is only hidden by d-none, so its sections keep rendering;
            // IsVisible also hands them the state.
            builder.AddAttribute(16, "class", (isVisible?"":"d-none")+" search-property");
            builder.OpenComponent<CascadingValue<BusinessControllerEditModel>>(17);
            builder.AddComponentParameter(18, "Name", "SBC");
            builder.AddComponentParameter(19, "Value", SBC);
            // This fragment runs when the cascading value renders, after this method has returned,
            // and it reads the depth field at that point; nothing below this point changes depth
            // from 1.
            builder.AddComponentParameter(20, "ChildContent", (RenderFragment)(childBuilder => {
                childBuilder.OpenComponent<SBCAttributeSearchResult>(21);
                childBuilder.AddComponentParameter(22, "ComponentHasLink", new Action<bool>(val => SetAndRender(ref showToggle, val)));
                childBuilder.AddComponentParameter(23, "SearchTitleText", "Attribute");
                childBuilder.AddComponentParameter(24, "Depth", depth);
                childBuilder.AddComponentParameter(25, "IsVisible", isVisible);
                childBuilder.AddComponentParameter(26, "SBC", SBC);
                // For a controller named Orders this path is BusinessControllers, Orders; the
                // later sections append SilverBusinessEntity, LinkedLists, SubController or
                // Kanban.
                childBuilder.AddComponentParameter(27, "UrlSegments", new string[]{"BusinessControllers",SBC.Name??""});
                childBuilder.CloseComponent();
                childBuilder.AddMarkupContent(28, "\n                ");
                // This section gets the controller's entity members instead of the controller
                // itself. SBC.SilverBusinessEntities must be non-null, since its member is read
                // directly.
                childBuilder.OpenComponent<SBCSilverBusinessEntitySearchResult>(29);
                childBuilder.AddComponentParameter(30, "Depth", depth);
                childBuilder.AddComponentParameter(31, "IsVisible", isVisible);
                childBuilder.AddComponentParameter(32, "ComponentHasLink", new Action<bool>(val => SetAndRender(ref showToggle, val)));
                childBuilder.AddComponentParameter(33, "SearchTitleText", "Silver Business Entity:");
                childBuilder.AddComponentParameter(34, "UrlSegments", new string[]{"BusinessControllers",SBC.Name??"","SilverBusinessEntity"});
                childBuilder.AddComponentParameter(35, "SBE", SBC.SilverBusinessEntities.SilverBusinessEntity);
                childBuilder.AddComponentParameter(36, "SilverBe", SBC.SilverBusinessEntity);
                childBuilder.CloseComponent();
                childBuilder.AddMarkupContent(37, "\n                ");
                // Unlike the attribute, subcontroller and kanban sections, this one gets no SBC
                // parameter, so the controller reaches it only through the cascading value, if it
                // reads one.
                childBuilder.OpenComponent<SBCLinkedListSearchResult>(38);
                childBuilder.AddComponentParameter(39, "ComponentHasLink", new Action<bool>(val => SetAndRender(ref showToggle, val)));
                childBuilder.AddComponentParameter(40, "SearchTitleText", "Linked List");
                childBuilder.AddComponentParameter(41, "Depth", depth);
                childBuilder.AddComponentParameter(42, "IsVisible", isVisible);
                childBuilder.AddComponentParameter(43, "UrlSegments", new string[]{"BusinessControllers",SBC.Name??"","LinkedLists"});
                childBuilder.CloseComponent();
                childBuilder.AddMarkupContent(44, "\n                ");
                childBuilder.OpenComponent<SBCSubcontrollerSearchResult>(45);
                childBuilder.AddComponentParameter(46, "ComponentHasLink", new Action<bool>(val => SetAndRender(ref showToggle, val)));
                childBuilder.AddComponentParameter(47, "IsVisible", isVisible);
                childBuilder.AddComponentParameter(48, "Depth", depth);
                childBuilder.AddComponentParameter(49, "SearchTitleText", "Subcontroller");
                childBuilder.AddComponentParameter(50, "SBC", SBC);
                childBuilder.AddComponentParameter(51, "UrlSegments", new string[]{"BusinessControllers",SBC.Name??"","SubController"});
                childBuilder.CloseComponent();
                childBuilder.AddMarkupContent(52, "\n                ");
                childBuilder.OpenComponent<SBCKanbanSearchResult>(53);
                childBuilder.AddComponentParameter(54, "ComponentHasLink", new Action<bool>(val => SetAndRender(ref showToggle, val)));
                childBuilder.AddComponentParameter(55, "SearchTitleText", "Kanban");
                childBuilder.AddComponentParameter(56, "SBC", SBC);
                childBuilder.AddComponentParameter(57, "Depth", depth);
                childBuilder.AddComponentParameter(58, "IsVisible", isVisible);
                childBuilder.AddComponentParameter(59, "UrlSegments", new string[]{"BusinessControllers",SBC.Name??"","Kanban"});
                childBuilder.CloseComponent();
            }
            ));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}

/*
 * Shows search matches for a parser parameter. When the parameter passes the UI search check, the
 * component renders an indented heading and a search group with three children: the generic result
 * for the parser parameter itself, the reflected SilverParameter properties of BaseEditModel, and
 * the parser parameter's Or constraints. All three children receive the same Depth and
 * UrlSegments, and their ComponentHasLink reports are forwarded unchanged to this component's own
 * callback.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult;
using Silver.Blazor.Editor.Models;
using Silver.Models.Actions;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents;

public class ParseParameterSearchResult : SilverSolutionComponentBase
{
    [CascadingParameter(Name = "SearchTerm")]
    public string SearchTerm { get; set; }
    [CascadingParameter(Name = "SearchViewModel")]
    public SearchViewModel SearchViewModel { get; set; }

    [Parameter]
    public string[] UrlSegments { get; set; }
    [Parameter]
    public Silver.Models.EditModel.IBaseEditModel BaseEditModel { get; set; }
    [Parameter]
    public ParserParameter ParserParameter { get; set; }
    [Parameter]
    public string SearchTitleText { get; set; }
    [Parameter]
    public int Depth { get; set; }
    [Parameter]
    public Action<bool> ComponentHasLink { get; set; }
    [Parameter]
    public bool IsAction { get; set; } = false;
    [Inject]
    private Services.IUISearchService uiSearchService { get; set; }

    /// <summary>
    /// Returns false when ParserParameter is null or when CheckModel finds no match for the
    /// cascaded term, so a non-matching parameter renders no markup at all, heading included.
    /// </summary>
    private bool ShouldRenderComponent()
    {
        if (ParserParameter is not null)
        {
            if (uiSearchService.CheckModel<ParserParameter>(ParserParameter, SearchViewModel, SearchTerm, true))
                return true;
        }
        return false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!ShouldRenderComponent())
            return;

        // Each depth level indents by 15 pixels; for example, Depth 2 gives 30px of padding on the
        // heading and 30px of margin on the group.
        var indent = Depth * 15;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", $"padding-left:{indent}px;margin-top:.5rem;");
        builder.AddContent(2, SearchTitleText);
        builder.CloseElement();
        builder.AddMarkupContent(3, "\n    ");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "search-group");
        builder.AddAttribute(6, "style", $"margin-left:{indent}px;");

        builder.OpenComponent<GenericL1SearchResultComponent>(7);
        // The wrapper reads ComponentHasLink when a child calls it, so the parent must supply that
        // callback before any child reports.
        builder.AddComponentParameter(8, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
        builder.AddComponentParameter(9, "BaseEditModel", ParserParameter);
        builder.AddComponentParameter(10, "UrlSegments", UrlSegments);
        // IsAction is passed as true to all three children, whatever this component's own IsAction
        // parameter holds.
        builder.AddComponentParameter(11, "IsAction", true);
        builder.AddComponentParameter(12, "Depth", Depth);
        builder.CloseComponent();
        builder.AddMarkupContent(13, "\n            ");

        builder.OpenComponent<SilverParameterSearchResult>(14);
        builder.AddComponentParameter(15, "BaseEditModel", BaseEditModel);
        builder.AddComponentParameter(16, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
        builder.AddComponentParameter(17, "UrlSegments", UrlSegments);
        builder.AddComponentParameter(18, "IsAction", true);
        builder.AddComponentParameter(19, "Depth", Depth);
        builder.CloseComponent();
        builder.AddMarkupContent(20, "\n        ");

        builder.OpenComponent<OrConstraintsSearchResult>(21);
        builder.AddComponentParameter(22, "BaseEditModel", ParserParameter);
        // ToList builds a new list of the Or constraints on each render before handing it to the
        // child.
        builder.AddComponentParameter(23, "OrConstraints", ParserParameter.OrConstraint.ToList());
        builder.AddComponentParameter(24, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
        builder.AddComponentParameter(25, "Depth", Depth);
        builder.AddComponentParameter(26, "IsAction", true);
        builder.AddComponentParameter(27, "UrlSegments", UrlSegments);
        builder.AddComponentParameter(28, "Title", "Or Constraints:");
        builder.CloseComponent();

        builder.CloseElement();
    }
}

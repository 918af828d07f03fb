/*
 * Renders one action's search hit as three stacked results: the action itself through
 * GenericL1SearchResultComponent, then its outgoing cascaded variable metas, then its outgoing
 * index variable metas, each list through ActionVariableMetaSearchResult. Every child gets the
 * same Depth, the IsAction flag and a delegate that forwards to ComponentHasLink, so children can
 * report to this component's parent through it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Models.Actions;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult;

public class ActionBaseModelSerachResult : SilverSolutionComponentBase
{
  [Parameter] public string SearchTitleText { get; set; }

  [Parameter] public Action<bool> ComponentHasLink { get; set; }

  [CascadingParameter(Name = "SearchTerm")]
  public string SearchTerm { get; set; }

  [CascadingParameter(Name = "SearchViewModel")]
  public SearchViewModel SearchViewModel { get; set; }

  [Parameter] public string[] UrlSegments { get; set; }

  [Parameter] public IAction Action { get; set; }

  [Parameter] public int Depth { get; set; }

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<GenericL1SearchResultComponent>(0);
    // The lambda reads ComponentHasLink only when a child invokes it, so the child calls whatever
    // delegate is set at that moment.
    builder.AddComponentParameter(1, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
    // Action must also implement IBaseEditModel; otherwise this explicit cast throws
    // InvalidCastException during rendering.
    builder.AddComponentParameter(2, "BaseEditModel", (IBaseEditModel)Action);
    builder.AddComponentParameter(3, "UrlSegments", UrlSegments);
    builder.AddComponentParameter(4, "Depth", Depth);
    builder.AddComponentParameter(5, "IsAction", true);
    builder.CloseComponent();

    builder.AddMarkupContent(6, "\n");
    // Both lists go through one helper, and the outer sequence numbers 7 and 9 keep the two calls
    // distinct in the render tree.
    RenderVariableMetas(builder, 7, Action.OutgoingCascadedVariablesMeta, "OutGoing Variable");

    builder.AddMarkupContent(8, "\n");
    RenderVariableMetas(builder, 9, Action.OutgoingIndexVariablesMeta, "Index Variable");
  }

  private void RenderVariableMetas(RenderTreeBuilder builder, int sequence, List<ActionVariableMeta> variableMetas,
    string titleText)
  {
    // The region scopes the helper's own sequence numbers 0–6, so calling it twice does not make
    // the two child components collide when the tree is diffed.
    builder.OpenRegion(sequence);
    builder.OpenComponent<ActionVariableMetaSearchResult>(0);
    builder.AddComponentParameter(1, "ActionVariableMetas", variableMetas);
    builder.AddComponentParameter(2, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
    builder.AddComponentParameter(3, "Depth", Depth);
    builder.AddComponentParameter(4, "IsAction", true);
    builder.AddComponentParameter(5, "SearchTitleText", titleText);
    // The same segments as the action's own values: its main action's id, then its own.
    builder.AddComponentParameter(6, "UrlSegments", UrlSegments);
    builder.CloseComponent();
    builder.CloseRegion();
  }
}

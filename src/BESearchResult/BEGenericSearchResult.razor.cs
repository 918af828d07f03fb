/*
 * Renders a search hit for a single edit model, but only when a non-empty search term matches it
 * according to IUISearchService.CheckModel. On a match it reports true through ComponentHasLink,
 * then draws a bold link to the model's editor page followed by the model's details in
 * GenericL1SearchResultComponent. IsVisible only switches the CSS class between d-flex and d-none,
 * so hidden results stay in the DOM.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.BESearchResult;

public class BEGenericSearchResult : SilverSolutionComponentBase
{
  [Inject] private IUISearchService uiSearchService { get; set; }

  [Parameter] public string SearchTitleText { get; set; }

  [Parameter] public string[] UrlSegments { get; set; }

  [Parameter] public IBaseEditModel BaseEditModel { get; set; }

  [CascadingParameter(Name = "SearchTerm")]
  public string SearchTerm { get; set; }

  [CascadingParameter(Name = "SearchViewModel")]
  public SearchViewModel SearchViewModel { get; set; }

  [Parameter] public Action<bool> ComponentHasLink { get; set; }

  [Parameter] public bool IsVisible { get; set; }

  [Parameter] public int Depth { get; set; }

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    // Returning before any element is opened leaves this component with no output at all.
    if (!ShouldRenderComponent()) return;

    builder.OpenElement(0, "div");
    builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

    builder.OpenElement(2, "div");
    builder.OpenComponent<MatchResultLink>(3);
    builder.AddComponentParameter(4, "IsBold", true);
    builder.AddComponentParameter(5, "Href", GenerateLink());
    builder.AddComponentParameter(6, "Text", SearchTitleText);
    builder.CloseComponent();
    builder.CloseElement();

    builder.AddMarkupContent(7, "\n");

    builder.OpenElement(8, "div");
    builder.AddAttribute(9, "class", "search-group");
    builder.OpenComponent<GenericL1SearchResultComponent>(10);
    builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
    builder.AddComponentParameter(12, "BaseEditModel", BaseEditModel);
    builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
    builder.AddComponentParameter(14, "Depth", Depth);
    builder.CloseComponent();
    builder.CloseElement();

    builder.CloseElement();
  }

  private bool ShouldRenderComponent()
  {
    if (BaseEditModel != null)
    {
      // A null or empty SearchTerm short-circuits, so the service is not called.
      var checkStatus = !string.IsNullOrEmpty(SearchTerm) &&
                        uiSearchService.CheckModel(BaseEditModel, SearchViewModel, SearchTerm, false);
      // Only a match is reported; a miss never calls the delegate with false. The call happens
      // during rendering, on each render that finds a match.
      if (checkStatus) ComponentHasLink(checkStatus);
      return checkStatus;
    }

    return false;
  }

  private string GenerateLink()
  {
    var link = "";
    link += "/Editor/" + Solution.Configuration.ID;
    // UrlSegments must be non-null. Example: ID 7 with segments BaseEntities and Order gives
    // /Editor/7/BaseEntities/Order.
    foreach (var urlSegment in UrlSegments) link += "/" + urlSegment;
    return link;
  }
}

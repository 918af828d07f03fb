/*
 * Renders the search hits inside one base entity's properties. Nothing is drawn unless the search
 * term is non-empty and a property, its Label or its Input matches through
 * IUISearchService.CheckModel; HasProperty and CheckBEProp apply the same three tests, so the bold
 * header link never appears without at least one property row under it. Each matching property
 * gets an indented link to its editor page and a group of nested BEGenericSearchResult components,
 * one per matching part, which are what report matches through ComponentHasLink.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.BESearchResult;

public class BEPropertiesSearchResult : SilverSolutionComponentBase
{
  [Inject] private IUISearchService uiSearchService { get; set; }

  [Parameter] public string[] UrlSegments { get; set; }

  [Parameter] public BaseEntityEditModel BaseEntityEditModel { get; set; }

  [CascadingParameter(Name = "SearchTerm")]
  public string SearchTerm { get; set; }

  [CascadingParameter(Name = "SearchViewModel")]
  public SearchViewModel SearchViewModel { get; set; }

  [Parameter] public Action<bool> ComponentHasLink { get; set; }

  [Parameter] public string SearchTitleText { get; set; }

  [Parameter] public bool IsVisible { get; set; }

  [Parameter] public int Depth { get; set; }

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    // HasProperty returns false when Properties is null, so the loop below only runs on a non-null
    // Properties.
    if (string.IsNullOrEmpty(SearchTerm) || !HasProperty()) return;

    builder.OpenElement(0, "div");
    builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

    builder.OpenElement(2, "div");
    builder.OpenComponent<MatchResultLink>(3);
    builder.AddComponentParameter(4, "IsBold", true);
    builder.AddComponentParameter(5, "Href", GenerateLink());
    builder.AddComponentParameter(6, "Text", SearchTitleText);
    builder.CloseComponent();
    builder.CloseElement();

    // Sequence numbers 7–20 repeat for every property; with no keys, the diff matches rows by
    // their order in the collection.
    foreach (var property in BaseEntityEditModel.Properties.Property)
    {
      if (!CheckBEProp(property)) continue;

      // Null names become empty strings so no link segment is null; entity Order with property Qty
      // links to /Editor/{ID}/BaseEntities/Order/Properties/Qty.
      var entityName = BaseEntityEditModel.Name ?? "";
      var propertyName = property.BaseEntityPropertyName ?? "";
      // Fifteen pixels per level: Depth 2 gives 30px of left padding for the row and a 30px left
      // margin for its group.
      var indent = Depth * 15;

      builder.OpenElement(7, "div");
      builder.AddAttribute(8, "style", $"padding-left:{indent}px ; margin-top:.5rem;");
      builder.AddMarkupContent(9, "\n Property Name\n ");
      builder.AddMarkupContent(10, "<span>&#8594;</span>\n ");
      builder.OpenComponent<MatchResultLink>(11);
      builder.AddComponentParameter(12, "Href",
        GenerateLink(new[] { "BaseEntities", entityName, "Properties", propertyName }));
      // Bolding is decided by the service from the property name alone, separately from the
      // CheckModel tests that selected this row.
      builder.AddComponentParameter(13, "IsBold",
        uiSearchService.IsBold(property.BaseEntityPropertyName, SearchViewModel, SearchTerm));
      builder.AddComponentParameter(14, "Text", property.BaseEntityPropertyName);
      builder.CloseComponent();
      builder.CloseElement();

      builder.OpenElement(15, "div");
      builder.AddAttribute(16, "style", $"margin-left:{indent}px");
      builder.AddAttribute(17, "class", "search-group");

      // The three checks are independent, so one property can show its attribute, label and input
      // results together; each link's last segment names the part: Attributes, Label or Input.
      if (PropertyHasSearchValue(property))
        RenderNestedResult(builder, 18, property, "Attribute:",
          new[] { "BaseEntities", entityName, "Properties", propertyName, "Attributes" });

      if (PropertyLabelHasSearchValue(property))
        RenderNestedResult(builder, 19, property.Label, "Label:",
          new[] { "BaseEntities", entityName, "Properties", propertyName, "Label" });

      if (PropertyInputSearchValue(property))
        RenderNestedResult(builder, 20, property.Input, "Input:",
          new[] { "BaseEntities", entityName, "Properties", propertyName, "Input" });

      builder.CloseElement();
    }

    builder.CloseElement();
  }

  /// <summary>
  /// The region scopes sequence numbers 0–6 so the three calls, at outer numbers 18, 19 and 20,
  /// stay distinct. The nested component runs its own CheckModel, with false as the last argument,
  /// before drawing.
  /// </summary>
  private void RenderNestedResult(RenderTreeBuilder builder, int sequence, IBaseEditModel model,
    string titleText, string[] urlSegments)
  {
    builder.OpenRegion(sequence);
    builder.OpenComponent<BEGenericSearchResult>(0);
    builder.AddComponentParameter(1, "BaseEditModel", model);
    builder.AddComponentParameter(2, "Depth", Depth);
    builder.AddComponentParameter(3, "IsVisible", IsVisible);
    builder.AddComponentParameter(4, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
    builder.AddComponentParameter(5, "SearchTitleText", titleText);
    builder.AddComponentParameter(6, "UrlSegments", urlSegments);
    builder.CloseComponent();
    builder.CloseRegion();
  }

  private bool HasProperty()
  {
    // Stops at the first property whose own fields, Label or Input match; the null checks keep a
    // missing Label or Input from reaching the service.
    if (BaseEntityEditModel.Properties != null)
      foreach (var property in BaseEntityEditModel.Properties.Property)
      {
        if (uiSearchService.CheckModel(property, SearchViewModel, SearchTerm, true)) return true;

        if (property.Label != null)
          if (uiSearchService.CheckModel(property.Label, SearchViewModel, SearchTerm, true))
            return true;

        if (property.Input != null)
          if (uiSearchService.CheckModel(property.Input, SearchViewModel, SearchTerm, true))
            return true;
      }

    return false;
  }

  private bool CheckBEProp(Property prop)
  {
    if (PropertyHasSearchValue(prop) || PropertyLabelHasSearchValue(prop) ||
        PropertyInputSearchValue(prop))
      return true;
    return false;
  }

  private string GenerateLink()
  {
    var link = "";
    link += "/Editor/" + Solution.Configuration.ID;
    foreach (var urlSegment in UrlSegments) link += "/" + urlSegment;
    return link;
  }

  private string GenerateLink(string[] urlSegments)
  {
    var link = "";
    link += "/Editor/" + Solution.Configuration.ID;
    foreach (var urlSegment in urlSegments) link += "/" + urlSegment;
    return link;
  }

  private bool PropertyHasSearchValue(Property property)
  {
    return uiSearchService.CheckModel(property, SearchViewModel, SearchTerm, true);
  }

  private bool PropertyLabelHasSearchValue(Property property)
  {
    // A null Label counts as no match and never reaches CheckModel.
    return property.Label != null 
                && uiSearchService.CheckModel(property.Label, SearchViewModel, SearchTerm, true);
  }

  private bool PropertyInputSearchValue(Property property)
  {
    // Same rule for Input: null counts as no match.
    return property.Input != null && 
                uiSearchService.CheckModel(property.Input, SearchViewModel, SearchTerm, true);
  }
}

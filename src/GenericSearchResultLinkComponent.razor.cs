/*
 * Renders a single property of a model as a "Name → value" line that links into the editor. It
 * does this only when the property is a string, its value is non-null, the search service finds
 * the value for the current term, and the functional-search filter allows that property. The value
 * is read by reflection from either BaseEditModel or ObjectModel, chosen by IsBaseEditModel. The
 * link target is assembled from the solution ID and the supplied UrlSegments.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Data;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Blazor.ExtendedServices;
using Silver.Models.EditModel;
using Silver.Models.EditModel.Lookup;
using Silver.Services.EditorServices;
using System.Reflection;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public class GenericSearchResultLinkComponent : SilverSolutionComponentBase
    {
        [Inject] private IUISearchService uiSearchService { get; set; }

        [Parameter] public bool IsBaseEditModel { get; set; }
        [Parameter] public object ObjectModel { get; set; } = null;
        [Parameter] public int Depth { get; set; }
        [Parameter] public PropertyInfo PropertyInfo { get; set; }
        [Parameter] public IBaseEditModel BaseEditModel { get; set; }
        [Parameter] public string[] UrlSegments { get; set; }
        [Parameter] public bool IsAction { get; set; } = false;
        [CascadingParameter(Name = "SearchTerm")] public string SearchTerm { get; set; }
        [CascadingParameter(Name = "SearchViewModel")] public SearchViewModel SearchViewModel { get; set; }

        [Inject] private NavigationManager navManager { get; set; }
        [Inject] private ISilverJsHandler jsHandler { get; set; }
        [Inject] private IEditorAppState editorState { get; set; }
        [Inject] private ISearchEditService searchService { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Properties of any type other than string render nothing.
            if(PropertyInfo.PropertyType == typeof(string)) {
                // The PropertyInfo must belong to whichever model the flag selects, otherwise
                // GetValue fails on a mismatched target.
                var value = IsBaseEditModel ? PropertyInfo.GetValue(BaseEditModel) : PropertyInfo.GetValue(ObjectModel);
                // The conditions are checked left to right. The null check comes first so that
                // ToString is never called on null.
                if(value != null && uiSearchService.DoesValueExist(value.ToString(), SearchViewModel, SearchTerm) && ShowValue()) {
                    var text = value.ToString();
                    builder.OpenElement(0, "div");
                    builder.AddAttribute(1, "style", "padding-left:10px;");
                    builder.AddContent(2, PropertyInfo.Name);
                    builder.AddMarkupContent(3, "\n                        <span>&#8594;</span>\n                        ");
                    builder.OpenComponent<MatchResultLink>(4);
                    builder.AddComponentParameter(5, "IsBold", uiSearchService.IsBold(text, SearchViewModel, SearchTerm));
                    builder.AddComponentParameter(6, "Href", GenerateLink());
                    builder.AddComponentParameter(7, "Text", text);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }
        }

        /// <summary>
        /// This function generates and returns a silver router link -> needs [URLSegments]
        /// </summary>
        /// <returns></returns>
        private string GenerateLink()
        {
            var result = "";
            // Action results point to the graph editor and all others point to the editor. Only
            // the route prefix differs.
            if(IsAction) {
                result += "/grapheditor/" + Solution.Configuration.ID.ToString();
            }
            else {
                result += "/Editor/" + Solution.Configuration.ID.ToString();
            }

            // UrlSegments must be set. For example, {"BusinessEntities","Order","Properties"}
            // gives "/Editor/{id}/BusinessEntities/Order/Properties".
            foreach(var urlSegment in UrlSegments) {
                result += $"/{urlSegment}";
            }
            return result;
        }

        /// <summary>
        /// show value
        /// </summary>
        /// <returns></returns>
        private bool ShowValue()
        {
            // In a functional search, only the property whose name equals
            // FunctionalSearchFieldName is shown, and all other matching properties are
            // suppressed.
            if(SearchViewModel.IsFunctional)
                return SearchViewModel.FunctionalSearchFieldName == PropertyInfo.Name;
            return true;
        }
    }
}

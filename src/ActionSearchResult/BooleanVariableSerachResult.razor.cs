/*
 * Renders one boolean-variable item as a search result. Once the search service matches the item,
 * a bold link titled SearchTitleText is shown above a group holding a generic property search of
 * the item and a search over its OR constraints. Both children get the same UrlSegments and Depth
 * and forward their match reports through ComponentHasLink, as this component does for its own
 * match.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using System;
using System.Linq;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class BooleanVariableSerachResult : SilverSolutionComponentBase
    {
        [Parameter]
        public SetBooleanVariableItem SetBooleanVariableItem { get; set; }


        [Parameter]
        public string[] UrlSegments { get; set; }

        [Parameter]
        public string SearchTitleText { get; set; }

        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }

        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }

        [Inject]
        private IUISearchService uiSearchService { get; set; }

        [Parameter]
        public bool IsVisible { get; set; }

        [Parameter]
        public int Depth { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                // IsVisible switches only the CSS class, so the children below are still built and
                // still search while hidden.
                builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));
                builder.OpenElement(2, "div");
                builder.OpenComponent<MatchResultLink>(3);
                builder.AddComponentParameter(4, "IsBold", true);
                builder.AddComponentParameter(5, "Href", GenerateLink());
                builder.AddComponentParameter(6, "Text", SearchTitleText);
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "search-group");
                builder.OpenComponent<GenericL1SearchResultComponent>(10);
                // The forwarding lambda looks up ComponentHasLink at call time, so a child's
                // report reaches the current delegate.
                builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                // The item is handed over as ObjectModel with IsBaseEditModel false, not through
                // the BaseEditModel parameter the alert result uses.
                builder.AddComponentParameter(12, "IsBaseEditModel", false);
                builder.AddComponentParameter(13, "ObjectModel", SetBooleanVariableItem);
                builder.AddComponentParameter(14, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(15, "IsAction", true);
                builder.AddComponentParameter(16, "Depth", Depth);
                builder.CloseComponent();
                builder.OpenComponent<OrConstraintsSearchResult>(18);
                // ToList copies the constraints into a new list on each render. OrConstraint must
                // be non-null here, as ToList throws ArgumentNullException on null.
                builder.AddComponentParameter(19, "OrConstraints", SetBooleanVariableItem.OrConstraint.ToList());
                builder.AddComponentParameter(20, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(21, "IsAction", true);
                builder.AddComponentParameter(22, "Depth", Depth);
                builder.AddComponentParameter(23, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(24, "Title", "Or Constraints :");
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (SetBooleanVariableItem is not null)
            {
                // Because of the short-circuit, an empty SearchTerm never reaches CheckModel, and
                // a miss is not reported to the parent.
                var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(SetBooleanVariableItem, SearchViewModel, SearchTerm);
                if (result)
                {
                    ComponentHasLink(result);
                }
                return result;
            }
            else
                return false;
        }


        private string GenerateLink()
        {
            var path = "";
            // The path is built from the solution's configuration ID and each segment in order,
            // e.g. ID 12 with ["s","t"] gives /grapheditor/12/s/t. UrlSegments must be non-null.
            path += "/grapheditor/" + this.Solution.Configuration.ID;
            foreach (string segment in UrlSegments)
            {
                path += "/" + segment;
            }
            return path;
        }

    }
}

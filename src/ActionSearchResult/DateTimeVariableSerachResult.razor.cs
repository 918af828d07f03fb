/*
 * Renders one date-time variable item as a search hit, but only when the cascaded search term
 * matches it; on a miss it emits nothing. ShouldRenderComponent runs first on every render and
 * reports a match to the parent through ComponentHasLink. On a match, the output is a bold link
 * built by GenerateLink, then a group of nested result components. Each child gets the same
 * UrlSegments and Depth, plus a callback that forwards to this component's parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class DateTimeVariableSerachResult : SilverSolutionComponentBase
    {
        [Parameter]
        public SetDateTimeVariableItem SetDateTimeVariableItem { get; set; }
        [Parameter]
        public string[] UrlSegments { get; set; }
        [Parameter]
        public string SearchTitleText { get; set; }
        /// <summary>
        /// Parent callback. This component calls it directly only with true, from
        /// ShouldRenderComponent on a match; child values reach it through forwarding wrappers.
        /// </summary>
        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }
        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }
        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }
        [Parameter]
        public bool IsVisible { get; set; }
        [Parameter]
        public int Depth { get; set; }
        [Inject]
        private IUISearchService uiSearchService { get; set; }

        /// <summary>
        /// Sequence numbers are literal constants so Blazor's diff can match frames between
        /// renders. The conditional operator block keeps numbers 23 to 29 whether or not it is
        /// emitted.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                // The wrapper is emitted whatever IsVisible is, and only the class changes:
                // IsVisible false gives "search-property d-none".
                builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

                builder.OpenElement(2, "div");
                builder.OpenComponent<MatchResultLink>(3);
                builder.AddComponentParameter(4, "IsBold", true);
                builder.AddComponentParameter(5, "Href", GenerateLink());
                builder.AddComponentParameter(6, "Text", SearchTitleText);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "search-group");

                builder.OpenComponent<GenericL1SearchResultComponent>(9);
                // The lambda reads ComponentHasLink at the moment a child calls it, not when the
                // tree is built.
                builder.AddComponentParameter(10, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(11, "IsBaseEditModel", false);
                builder.AddComponentParameter(12, "ObjectModel", SetDateTimeVariableItem);
                builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(14, "IsAction", true);
                builder.AddComponentParameter(15, "Depth", Depth);
                builder.CloseComponent();

                builder.OpenComponent<SilverParameterSearchResult>(16);
                builder.AddComponentParameter(17, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(18, "IsBaseEditModel", false);
                builder.AddComponentParameter(19, "ObjectModel", SetDateTimeVariableItem);
                builder.AddComponentParameter(20, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(21, "IsAction", true);
                builder.AddComponentParameter(22, "Depth", Depth);
                builder.CloseComponent();

                // A null or empty Operators list produces no operator section at all.
                if (SetDateTimeVariableItem.Operators != null && SetDateTimeVariableItem.Operators.Count > 0)
                {
                    builder.OpenComponent<SetVariableOperatorListSearchResult>(23);
                    builder.AddComponentParameter(24, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                    builder.AddComponentParameter(25, "SetDateTimeVariableOperators", SetDateTimeVariableItem.Operators);
                    builder.AddComponentParameter(26, "SearchTitleText", "Operators:");
                    builder.AddComponentParameter(27, "IsVisible", IsVisible);
                    builder.AddComponentParameter(28, "UrlSegments", UrlSegments);
                    builder.AddComponentParameter(29, "Depth", Depth);
                    builder.CloseComponent();
                }

                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (SetDateTimeVariableItem != null)
            {
                // The && stops on a null or empty term, so CheckModel is skipped and the result is
                // false.
                var componentHasText = !String.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(SetDateTimeVariableItem, SearchViewModel, SearchTerm, true);

                if (componentHasText)
                {
                    ComponentHasLink(componentHasText);
                }

                return componentHasText;
            }
            return false;
        }

        /// <summary>
        /// Example: configuration ID 42 with UrlSegments ["actions", "3"] gives
        /// "/grapheditor/42/actions/3", and an empty array gives "/grapheditor/42". UrlSegments
        /// must be non-null because the loop enumerates it.
        /// </summary>
        private string GenerateLink()
        {
            var link = "";

            link = link + "/grapheditor/" +  Solution.Configuration.ID.ToString();
            foreach (string segment in UrlSegments)
            {
                link = link + "/" + segment;
            }

            return link;
        }
    }
}

/*
 * Shows a LoadingAction as one search hit when the cascaded search term matches it, and renders
 * nothing otherwise. BuildRenderTree first calls ShouldRenderComponent, which decides whether
 * anything is drawn and, on a match, reports the hit upward through ComponentHasLink. GenerateLink
 * then builds the header href from the solution ID and UrlSegments. Below the header, a generic
 * result and a parameter result get the same action, segments and depth, and they report their own
 * hits through wrappers around the same callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Models.Actions;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    /// <summary>
    /// Represents the result of a search for a specific action.
    /// </summary>
    public class LoadingActionSearchResult:SilverSolutionComponentBase
    {
        #region Parameters

        /// <summary>
        /// The action tested against the search; when it is null nothing is rendered and no hit is
        /// reported.
        /// </summary>
        [Parameter]
        public LoadingAction LoadingAction {  get; set; }
        [Parameter]
        public string[] UrlSegments { get; set; }
        /// <summary>
        /// Gets or sets the search title text for the action search result.
        /// </summary>
        [Parameter]
        public string SearchTitleText { get; set; }
        /// <summary>
        /// This component itself only ever calls it with true; the children reach it through
        /// wrapper delegates.
        /// </summary>
        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }
        /// <summary>
        /// Bound by the cascade name "SearchTerm", so an ancestor must cascade a value under
        /// exactly that name; a null or empty term hides the result.
        /// </summary>
        [CascadingParameter(Name ="SearchTerm")]
        public string SearchTerm { get; set; }
        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }
        /// <summary>
        /// Only switches the outer class between d-flex and d-none, so matching and the
        /// ComponentHasLink report still happen when it is false.
        /// </summary>
        [Parameter]
        public bool IsVisible { get; set; }
        [Parameter]
        public int Depth { get; set; }
        #endregion

        #region Rendering
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The check runs on every render, so a matching term reports the hit again each time
            // the component re-renders.
            if (!ShouldRenderComponent())
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

            builder.OpenElement(2, "div");
            builder.OpenComponent<MatchResultLink>(3);
            builder.AddComponentParameter(4, "IsBold", true);
            builder.AddComponentParameter(5, "Href", GenerateLink());
            builder.AddComponentParameter(6, "Text", SearchTitleText);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(7, "\n        ");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "search-group");

            builder.OpenComponent<GenericL1SearchResultComponent>(10);
            // The wrapper reads ComponentHasLink only when it is invoked, so the child always
            // reports through whatever callback this component holds at that moment.
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(hasLink => ComponentHasLink(hasLink)));
            builder.AddComponentParameter(12, "BaseEditModel", LoadingAction);
            builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(14, "Depth", Depth);
            builder.AddComponentParameter(15, "IsAction", true);
            builder.CloseComponent();

            builder.AddMarkupContent(16, "\n            ");

            builder.OpenComponent<SilverParameterSearchResult>(17);
            builder.AddComponentParameter(18, "BaseEditModel", LoadingAction);
            builder.AddComponentParameter(19, "ComponentHasLink", new Action<bool>(hasLink => ComponentHasLink(hasLink)));
            builder.AddComponentParameter(20, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(21, "IsAction", true);
            builder.AddComponentParameter(22, "Depth", Depth);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }
        #endregion

        #region Methods
        private bool ShouldRenderComponent() {
            if (LoadingAction is not null)
            {
                // The empty-term check runs first, so CheckModel never sees a null or empty term.
                var match = !string.IsNullOrEmpty(this.SearchTerm) && this.uiSearchService.CheckModel(LoadingAction, this.SearchViewModel, this.SearchTerm, searchClass: true);
                if (match) { this.ComponentHasLink(match); }
                return match;
            }
            return false;
        }

        private string GenerateLink()
        {
            // Example: segments ["actions", "load"] give /grapheditor/{ID}/actions/load, and an
            // empty array leaves just /grapheditor/{ID}; segments are appended as given.
            var link = "";
            link += $"/grapheditor/{base.Solution.Configuration.ID.ToString()}";
            foreach (var url in UrlSegments)
            {
                link += $"/{url}";
            }
            return link;
        }
        #endregion

        #region Injects
        [Inject]
        private Silver.Blazor.Editor.Services.IUISearchService uiSearchService { get; set; }
        #endregion
    }
}

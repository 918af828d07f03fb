/*
 * Renders an export action as a search hit when the action exists and matches the cascaded search
 * term. ShouldRenderComponent runs first on each render and reports a match upward via
 * ComponentHasLink. The output is a bold link from GenerateLink, the generic action result and,
 * when template parameters exist, a parameters result. That last child's callback also records its
 * value in hasParameter, which is passed back to the same child as HasParameter.
 */
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class ExportActionSearchResult : SilverSolutionComponentBase
    {
        /// <summary>
        /// Per-instance flag, false at start and set only by the template-parameter callback. It is
        /// read when the tree is built, so a value set during a child callback reaches the child as
        /// HasParameter only on a later render of this component.
        /// </summary>
        bool hasParameter= false;

        [Parameter]
        public ExportAction ExportAction { get; set; }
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
        [Parameter]
        public bool IsVisible { get; set; }
        [Parameter]
        public int Depth { get; set; }
        [Inject]
        private IUISearchService uiSearchService { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                // IsVisible false still emits the markup, with class "search-property d-none".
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
                builder.AddComponentParameter(10, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(11, "BaseEditModel", ExportAction);
                builder.AddComponentParameter(12, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(13, "IsAction", true);
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.CloseComponent();

                // A null TemplateParameters skips the parameters result. Its frames keep sequence
                // numbers 15 to 22 so the diff stays aligned.
                if (ExportAction.TemplateParameters != null)
                {
                    builder.OpenComponent<SilverParametersSearchResult>(15);
                    // Forwards to the parent first, then stores the child's value. A later false
                    // from the child resets the flag even though the parent's last call may have
                    // been true.
                    builder.AddComponentParameter(16, "ComponentHasLink", new Action<bool>(val =>
                    {
                        ComponentHasLink(val);
                        hasParameter = val;
                    }));
                    builder.AddComponentParameter(17, "Depth", Depth);
                    builder.AddComponentParameter(18, "HasParameter", hasParameter);
                    builder.AddComponentParameter(19, "IsAction", true);
                    builder.AddComponentParameter(20, "Parameters", ExportAction.TemplateParameters);
                    builder.AddComponentParameter(21, "SearchTitleText", "TemplateParameters:");
                    builder.AddComponentParameter(22, "UrlSegments", UrlSegments);
                    builder.CloseComponent();
                }

                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (ExportAction != null)
            {
                // A null or empty term short-circuits to false without calling CheckModel.
                var componentHasText = !String.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(ExportAction, SearchViewModel, SearchTerm, true);

                if (componentHasText)
                {
                    ComponentHasLink(componentHasText);
                }

                return componentHasText;
            }
            return false;
        }

        /// <summary>
        /// Example: ID 3 with UrlSegments ["exports", "1"] gives "/grapheditor/3/exports/1", and an
        /// empty array gives "/grapheditor/3".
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

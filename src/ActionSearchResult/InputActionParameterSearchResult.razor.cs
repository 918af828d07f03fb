/*
 * Renders one search hit for an input action parameter. Nothing is rendered unless the injected
 * search service reports that the parameter matches the cascaded search term. On a match it
 * renders a container with a bold link into the graph editor, followed by a group of child result
 * components. ShouldRenderComponent gates the render and also tells the parent about the match
 * through ComponentHasLink, so the report is repeated on every re-render that matches.
 * GenerateLink builds the link from the solution ID and UrlSegments, and the runtime type of
 * InputSettings decides which extra children join the group.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class InputActionParameterSearchResult : SilverSolutionComponentBase
    {
        /// <summary>
        /// Used only by ShouldRenderComponent to decide whether this parameter matches the search
        /// term.
        /// </summary>
        [Inject] private IUISearchService uiSearchService { get; set; }

        [Parameter]
        public InputActionParameter InputActionParameter { get; set; }

        [Parameter]
        public string[] UrlSegments { get; set; }

        [Parameter]
        public string SearchTitleText { get; set; }

        /// <summary>
        /// This class invokes it only with true, from ShouldRenderComponent. Each child gets a
        /// wrapper that forwards whatever value the child passes.
        /// </summary>
        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }

        /// <summary>
        /// Both cascading values are matched by name, so an ancestor must supply values under
        /// exactly "SearchTerm" and "SearchViewModel" for matching to work.
        /// </summary>
        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }

        /// <summary>
        /// Only switches the CSS class on the outer div. A hidden result is still built and still
        /// reports its match.
        /// </summary>
        [Parameter]
        public bool IsVisible { get; set; }

        [Parameter]
        public int Depth { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returns before any element is opened, so a parameter that does not match leaves the
            // render tree empty.
            if (!ShouldRenderComponent())
            {
                return;
            }

            // The sequence numbers are fixed literals, as Blazor's diffing expects. Each code
            // position keeps its own number across renders, so each switch branch uses its own
            // range, and the loop reuses 33 for every validation.
            builder.OpenElement(0, "div");
            // For example, IsVisible true gives "search-property d-flex", and false gives
            // "search-property d-none".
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
            // The lambda reads the ComponentHasLink property when a child calls it, not when the
            // tree is built. A delegate the parent swaps in later is therefore still the one
            // reached.
            builder.AddComponentParameter(11, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(12, "IsBaseEditModel", false);
            builder.AddComponentParameter(13, "ObjectModel", InputActionParameter);
            builder.AddComponentParameter(14, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(15, "IsAction", true);
            builder.AddComponentParameter(16, "Depth", Depth);
            builder.CloseComponent();
            builder.AddMarkupContent(17, "\n            ");

            builder.OpenComponent<SilverParameterSearchResult>(18);
            builder.AddComponentParameter(19, "IsBaseEditModel", false);
            builder.AddComponentParameter(20, "ObjectModel", InputActionParameter);
            builder.AddComponentParameter(21, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
            builder.AddComponentParameter(22, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(23, "IsAction", true);
            builder.AddComponentParameter(24, "Depth", Depth);
            builder.CloseComponent();

            // The extra children depend on the settings object's runtime type. The first case that
            // matches wins, and a type that is not listed adds nothing.
            if (InputActionParameter.InputSettings != null)
            {
                switch (InputActionParameter.InputSettings)
                {
                    case InputTextSettings textSettings:
                        builder.OpenComponent<GenericL1SearchResultComponent>(25);
                        builder.AddComponentParameter(26, "SearchTitleText", "InputSettings :");
                        builder.AddComponentParameter(27, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                        builder.AddComponentParameter(28, "IsBaseEditModel", false);
                        builder.AddComponentParameter(29, "ObjectModel", textSettings);
                        builder.AddComponentParameter(30, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(31, "IsAction", true);
                        builder.AddComponentParameter(32, "Depth", Depth);
                        builder.CloseComponent();

                        // Each expression validation gets its own generic result under the same
                        // "InputSettings :" title. A null list is skipped and an empty one adds
                        // nothing.
                        if (textSettings.ExpressionValidations != null)
                        {
                            foreach (var validation in textSettings.ExpressionValidations)
                            {
                                builder.OpenComponent<GenericL1SearchResultComponent>(33);
                                builder.AddComponentParameter(34, "SearchTitleText", "InputSettings :");
                                builder.AddComponentParameter(35, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                                builder.AddComponentParameter(36, "IsBaseEditModel", false);
                                builder.AddComponentParameter(37, "ObjectModel", validation);
                                builder.AddComponentParameter(38, "UrlSegments", UrlSegments);
                                builder.AddComponentParameter(39, "IsAction", true);
                                builder.AddComponentParameter(40, "Depth", Depth);
                                builder.CloseComponent();
                            }
                        }
                        break;

                    // Numeric settings are the only settings searched by both the generic and the
                    // parameter result component.
                    case InputNumericSettings numericSettings:
                        builder.OpenComponent<GenericL1SearchResultComponent>(41);
                        builder.AddComponentParameter(42, "SearchTitleText", "InputSettings :");
                        builder.AddComponentParameter(43, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                        builder.AddComponentParameter(44, "IsBaseEditModel", false);
                        builder.AddComponentParameter(45, "ObjectModel", numericSettings);
                        builder.AddComponentParameter(46, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(47, "IsAction", true);
                        builder.AddComponentParameter(48, "Depth", Depth);
                        builder.CloseComponent();
                        builder.AddMarkupContent(49, "\n                        ");

                        builder.OpenComponent<SilverParameterSearchResult>(50);
                        builder.AddComponentParameter(51, "IsBaseEditModel", false);
                        builder.AddComponentParameter(52, "ObjectModel", numericSettings);
                        builder.AddComponentParameter(53, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                        builder.AddComponentParameter(54, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(55, "IsAction", true);
                        builder.AddComponentParameter(56, "Depth", Depth);
                        builder.CloseComponent();
                        break;

                    case FileUploadInputSettings fileUploadSettings:
                        builder.OpenComponent<GenericL1SearchResultComponent>(57);
                        builder.AddComponentParameter(58, "SearchTitleText", "InputSettings :");
                        builder.AddComponentParameter(59, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                        builder.AddComponentParameter(60, "IsBaseEditModel", false);
                        builder.AddComponentParameter(61, "ObjectModel", fileUploadSettings);
                        builder.AddComponentParameter(62, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(63, "IsAction", true);
                        builder.AddComponentParameter(64, "Depth", Depth);
                        builder.CloseComponent();
                        break;

                    // Date settings get only the parameter result, without any title text.
                    case DateInputSettings dateSettings:
                        builder.OpenComponent<SilverParameterSearchResult>(65);
                        builder.AddComponentParameter(66, "IsBaseEditModel", false);
                        builder.AddComponentParameter(67, "ObjectModel", dateSettings);
                        builder.AddComponentParameter(68, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                        builder.AddComponentParameter(69, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(70, "IsAction", true);
                        builder.AddComponentParameter(71, "Depth", Depth);
                        builder.CloseComponent();
                        break;

                    case SourceBaseSettings sourceSettings:
                        builder.OpenComponent<GenericL1SearchResultComponent>(72);
                        builder.AddComponentParameter(73, "SearchTitleText", "InputSettings :");
                        builder.AddComponentParameter(74, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                        builder.AddComponentParameter(75, "IsBaseEditModel", false);
                        builder.AddComponentParameter(76, "ObjectModel", sourceSettings);
                        builder.AddComponentParameter(77, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(78, "IsAction", true);
                        builder.AddComponentParameter(79, "Depth", Depth);
                        builder.CloseComponent();
                        break;
                }
            }

            // Closes the search-group div and then the outer div, matching the two elements opened
            // on the rendered path.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// If the parameter is null, this returns false without calling the service. If SearchTerm
        /// is null or empty, the &amp;&amp; short-circuits, so CheckModel is not called and the
        /// result is false. Otherwise the CheckModel result decides, and a true result is also
        /// pushed to the parent.
        /// </summary>
        private bool ShouldRenderComponent()
        {
            if (InputActionParameter != null)
            {
                var searchTermfound = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(InputActionParameter, SearchViewModel, SearchTerm, true);

                if (searchTermfound)
                {
                    ComponentHasLink(searchTermfound);
                }

                return searchTermfound;
            }

            return false;
        }

        /// <summary>
        /// Joins "/grapheditor/", the solution configuration ID and each segment, each with a
        /// leading slash. For example, ID 7 with segments ["a", "b"] gives "/grapheditor/7/a/b".
        /// Empty segments give "/grapheditor/7".
        /// </summary>
        private string GenerateLink()
        {
            var href = "";

            href += "/grapheditor/" + Solution.Configuration.ID;
            foreach (var segment in UrlSegments)
            {
                href += "/" + segment;
            }

            return href;
        }
    }
}

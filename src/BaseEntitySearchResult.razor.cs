/*
 * Supplies the parameters, cascading search state, injected services and match checks used by the
 * base-entity search-result render tree. Every check goes through uiSearchService.CheckModel with
 * the same view model and term and true as the last argument. HasSearchResult looks first at the
 * entity itself and then at its properties. Its result decides whether the rendered block is
 * shown.
 */
using Microsoft.AspNetCore.Components;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BESearchResult;
using Silver.Blazor.Editor.Data;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public partial class BaseEntitySearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public BaseEntityEditModel BaseEntityEditModel { get; set; }

        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }
        /// <summary>
        /// Set from the child's ComponentHasLink callback. It controls whether the collapse toggle
        /// is visible.
        /// </summary>
        private bool showToggle = false;
        /// <summary>
        /// Starts expanded. It is flipped by the header click and passed down as IsVisible.
        /// </summary>
        private bool isVisible = true;
        private int depth;

        [Inject]
        private IUISearchService uiSearchService { get; set; }
        [Inject]
        private IEditorAppState editorState { get; set; }
        [Inject]
        private ISearchEditService searchService { get; set; }

        /// <summary>
        /// Returns true as soon as the entity model itself matches, so properties are only scanned
        /// when the entity does not.
        /// </summary>
        private bool HasSearchResult()
        {
            if (uiSearchService.CheckModel(BaseEntityEditModel, SearchViewModel, SearchTerm, true))
            {
                return true;
            }
            return HasProperty();
        }

        /// <summary>
        /// Scans the properties in order and, for each one, tests the property, then its Label,
        /// then its Input, returning on the first match. A null Label or Input is skipped rather
        /// than passed to the service, and a null Properties gives false.
        /// </summary>
        private bool HasProperty()
        {
            if (BaseEntityEditModel.Properties != null)
            {
                foreach (var be in BaseEntityEditModel.Properties.Property)
                {
                    if (uiSearchService.CheckModel(be, SearchViewModel, SearchTerm, true))
                    {
                        return true;
                    }

                    if (be.Label != null)
                    {
                        if (uiSearchService.CheckModel(be.Label, SearchViewModel, SearchTerm, true))
                        {
                            return true;
                        }
                    }

                    if (be.Input != null)
                    {
                        if (uiSearchService.CheckModel(be.Input, SearchViewModel, SearchTerm, true))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private bool PropertyHasSearchValue(Property property)
        {
            return uiSearchService.CheckModel(property, SearchViewModel, SearchTerm, true);
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so a property without a Label is reported as no match
        /// without calling the service.
        /// </summary>
        private bool PropertyLabelHasSearchValue(Property property)
        {
            return property.Label != null && uiSearchService.CheckModel(property.Label, SearchViewModel, SearchTerm, true);
        }

        /// <summary>
        /// Same pattern for Input: null gives false before CheckModel is reached.
        /// </summary>
        private bool PropertyInputSearchValue(Property property)
        {
            return property.Input != null && uiSearchService.CheckModel(property.Input, SearchViewModel, SearchTerm, true);
        }
    }
}

/*
 * Renders a search hit for a business controller's Kanban settings and its columns.
 * ShouldRenderComponent shows the block only when the cascaded term is non-empty, SBC and its
 * Kanban exist, and the search service matches either the Kanban model or at least one column.
 * HasKanbanColumn performs that column scan and is asked again while the tree is built. When
 * shown, the output is a bold header link built from the solution ID and UrlSegments, a panel for
 * the Kanban model and, if any column matches, a panel for every column, all sharing UrlSegments,
 * Depth and a forwarding link callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Models.EditModel.Controller;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.SBCSearchResult
{
    public class SBCKanbanSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public string SearchTitleText { get; set; }

        [Parameter]
        public string[] UrlSegments { get; set; }

        [Parameter]
        public BusinessControllerEditModel SBC { get; set; }

        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }

        [Inject]
        private IUISearchService uiSearchService { get; set; }

        [Inject]
        private ISearchEditService searchService { get; set; }

        private int depth = 0;

        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }

        [Parameter]
        public bool IsVisible { get; set; }

        [Parameter]
        public int Depth { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                // Visibility is a class switch only; a hidden result keeps all its child panels in
                // the tree.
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
                // The Kanban settings panel is emitted whenever the block shows, even when only a
                // column matched.
                builder.OpenComponent<GenericL1SearchResultComponent>(10);
                builder.AddComponentParameter(11, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(12, "BaseEditModel", SBC.Kanban);
                builder.AddComponentParameter(13, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                builder.AddComponentParameter(14, "SearchTitleText", "Kanban Settings:");
                builder.AddComponentParameter(15, "Depth", Depth);
                builder.CloseComponent();
                // If any column matches, every column gets a panel, matching or not. Each
                // iteration reuses sequence numbers 16 to 21, which is how Blazor expects repeated
                // content; with no key set, columns are paired with earlier renders by position.
                if (HasKanbanColumn())
                {
                    foreach (var column in SBC.Kanban.KanbanColumns.Columns)
                    {
                        builder.OpenComponent<GenericL1SearchResultComponent>(16);
                        builder.AddComponentParameter(17, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(18, "BaseEditModel", column);
                        builder.AddComponentParameter(19, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                        builder.AddComponentParameter(20, "SearchTitleText", "Kanban Column:");
                        builder.AddComponentParameter(21, "Depth", Depth);
                        builder.CloseComponent();
                    }
                }
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Should render the Component
        /// </summary>
        private bool ShouldRenderComponent()
        {
            // SBC.Kanban is verified here, and HasKanbanColumn and the render loop depend on that
            // because they dereference it directly. This method never calls ComponentHasLink; only
            // the delegates passed to the children carry it.
            if (!string.IsNullOrEmpty(SearchTerm) && SBC != null && SBC.Kanban != null)
            {
                // The Kanban model is checked first, so the column scan runs only when the model
                // itself doesn't match.
                if (uiSearchService.CheckModel(SBC.Kanban, SearchViewModel, SearchTerm, true))
                {
                    return true;
                }
                if (HasKanbanColumn())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Should render the KanbanColumns
        /// </summary>
        private bool HasKanbanColumn()
        {
            // Null or empty column collections count as no match. The scan stops at the first
            // column CheckModel accepts, so for columns A, B and C with only B matching, C is
            // never checked.
            if (SBC.Kanban.KanbanColumns != null && SBC.Kanban.KanbanColumns.Columns != null && SBC.Kanban.KanbanColumns.Columns.Count > 0)
            {
                foreach (var column in SBC.Kanban.KanbanColumns.Columns)
                {
                    if (uiSearchService.CheckModel(column, SearchViewModel, SearchTerm, true))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Based on the given UrlSegments, create a valid link for the GenericLink
        /// </summary>
        private string GenerateLink()
        {
            string link = "";
            // For a solution ID of 3 and segments ["BusinessControllers", "Tasks"], this yields
            // /Editor/3/BusinessControllers/Tasks; UrlSegments must be non-null for the loop.
            link += $@"/Editor/{Solution.Configuration.ID}";
            foreach (var segment in UrlSegments)
            {
                link += $@"/{segment}";
            }

            return link;
        }
    }
}

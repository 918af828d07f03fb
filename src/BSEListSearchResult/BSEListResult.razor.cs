/*
 * Lists the business entity lists whose entity name equals the current entity's name, under that
 * entity's search result, when the search term matches any of them. BuildRenderTree first requires
 * a non-empty term and a true HasList. It then emits one indented row per list, each bold or
 * hidden as the search service decides, and each linking to the entity's Properties page through
 * GenerateLink. The entity, term and search view model all arrive as cascading parameters.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Services.EditorServices;
using Silver.Blazor.Editor.Services;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Components.Solution.SearchComponents;

using System.Collections.Generic;
using System;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BSESearchResult;
using Silver.Models.EditModel.BusinessEnitytList;


namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.BSEListSearchResult
{
    public class BSEListResult : SilverSolutionComponentBase
    {
        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }
        [CascadingParameter(Name = "BSE")]
        public BusinessEntityEditModel BusinessEntityEditModel { get; set; }
        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }
        [Inject]
        private IUISearchService uiSearchService { get; set; }
        [Parameter]
        public Action<bool> BSEHasList { get; set; }
        [Inject]
        private IBusinessEntityListEditService belService { get; set; }

        /// <summary>
        /// Set to 1 for each row and multiplied by 15 for the indent, so every row gets
        /// padding-left:15px.
        /// </summary>
        private int depth = 0;

        /// <summary>
        /// Recomputed on every access: it asks the list service for all of the solution's lists and
        /// keeps those whose BusinessEntityName equals the entity's Name, so HasList and the render
        /// loop each run their own query.
        /// </summary>
        private List<BusinessEntityListEditModel> SBELList => belService.GetList(Solution)
                                                                        .Where(x => x.BusinessEntityName == BusinessEntityEditModel.Name)
                                                                        .ToList();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returning before any frame is added renders nothing; HasList is skipped for an empty
            // term because || stops at the first true operand.
            if (string.IsNullOrEmpty(SearchTerm) || !HasList())
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "search-label");
            foreach (var sbel in SBELList)
            {
                depth = 1;
                var isBold = uiSearchService.IsBold(sbel.Name, SearchViewModel, SearchTerm);

                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "style", "padding-left:" + (depth * 15).ToString() + "px");

                builder.OpenElement(4, "span");
                // Example: bold and matched gives "font-weight-bold " while neither gives "
                // d-none", so a row whose name is not found stays in the markup but is hidden.
                builder.AddAttribute(5, "class", (isBold ? "font-weight-bold" : "") + " " + (SbelHasSearchResult(sbel) ? "" : "d-none"));
                builder.OpenComponent<MatchResultLink>(6);
                // A null entity name becomes an empty segment, producing
                // "/BusinessEntities//Properties".
                builder.AddComponentParameter(7, "Href", GenerateLink(new[] { BusinessEntityEditModel.Name ?? "", "Properties" }));
                builder.AddComponentParameter(8, "IsBold", uiSearchService.IsBold(sbel.Name, SearchViewModel, SearchTerm));
                builder.AddComponentParameter(9, "Text", sbel.Name);
                builder.CloseComponent();
                builder.AddMarkupContent(10, " ");
                builder.AddMarkupContent(11, "<span class=\"font-weight-normal\">Base Entity Properties: </span>");
                builder.CloseElement();

                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Appends each segment after a slash: {"Customer","Properties"} yields
        /// "/Editor/{id}/BusinessEntities/Customer/Properties".
        /// </summary>
        private string GenerateLink(string[] urlSegments)
        {
            string link = $"/Editor/{Solution.Configuration.ID.ToString()}/BusinessEntities";

            foreach (var urlSegment in urlSegments)
            {
                link = link + "/" + urlSegment;
            }
            return link;
        }

        /// <summary>
        /// Returns at the first list the service accepts with searchClass: true; when the entity
        /// has no lists it returns false and the component renders nothing.
        /// </summary>
        private bool HasList()
        {
            foreach (var item in SBELList)
            {
                
                if (uiSearchService.CheckModel(item, SearchViewModel, SearchTerm, searchClass: true))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses DoesValueExist on the name alone, a different call from the one in HasList, so the
        /// outer div can render while every row inside it is hidden.
        /// </summary>
        private bool SbelHasSearchResult(BusinessEntityListEditModel sbel)
        {
            if (uiSearchService.DoesValueExist(sbel.Name,SearchViewModel,SearchTerm))
            {
                return true;
            }

            return false;
        }
    }
}

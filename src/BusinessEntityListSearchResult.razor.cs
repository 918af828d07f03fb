/*
 * Supplies the parameters, cascading search state, service, link builder and match checks used by
 * the business-entity-list search-result render tree. The three CheckMatch methods decide which
 * child sections are rendered. The Where and OrderBy checks test whole query sections with
 * CheckModel, and the attribute check tests individual string values with DoesValueExist.
 */
using Microsoft.AspNetCore.Components;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BSEListSearchResult;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BusinessEnitytList;
using Silver.Services.EditorServices;
using System.Reflection;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    public partial class BusinessEntityListSearchResult : SilverSolutionComponentBase
    {
        [Parameter]
        public BusinessEntityListEditModel BusinessEntityListEditModel { get; set; }
        private bool showToggle = false;
        private int depth;

        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }

        [Inject]
        private IUISearchService uiSearchService { get; set; }
        private bool isVisible = true;

        /// <summary>
        /// Each deeper segment is added only when every segment before it was non-empty. For
        /// example, name "Order", accordionName "Columns" and propertyName "" give
        /// "/Editor/{solution ID}/BusinessEntities/Order/List/Columns", and accordionNameLV2 is
        /// then ignored.
        /// </summary>
        private string GetBEELink(string name, string accordionName = "", string propertyName = "", string accordionNameLV2 = "")
        {
            var link = "";
            if (!String.IsNullOrEmpty(name))
            {
                link += $"/Editor/{Solution.Configuration.ID.ToString()}/BusinessEntities/{name}/List";

                if (!String.IsNullOrEmpty(accordionName))
                {
                    link += $"/{accordionName}";
                    if (!String.IsNullOrEmpty(propertyName))
                    {
                        link += $"/{propertyName}";

                        if (!String.IsNullOrEmpty(accordionNameLV2))
                        {
                            link += $"/{accordionNameLV2}";
                        }
                    }
                }
            }

            return link;
        }

        /// <summary>
        /// Tests the Where section at Domain.OleDB.QueryExtensions.Where as a whole. The same
        /// object supplies the Appends list for the Where child.
        /// </summary>
        private bool CheckMatchWhere()
        {
            return uiSearchService.CheckModel(BusinessEntityListEditModel.Domain.OleDB.QueryExtensions.Where, SearchViewModel, SearchTerm, true);
        }

        /// <summary>
        /// Same test for the OrderBy section, which feeds the OrderBy child.
        /// </summary>
        private bool CheckMatchOrderBy()
        {
            return uiSearchService.CheckModel(BusinessEntityListEditModel.Domain.OleDB.QueryExtensions.OrderBy, SearchViewModel, SearchTerm, true);
        }

        /// <summary>
        /// Uses reflection over the public instance properties of the model's runtime type. It
        /// reads each value and checks only non-null values whose declared type is string. The
        /// first value that DoesValueExist accepts returns true, and a model with no matching
        /// strings returns false.
        /// </summary>
        private bool CheckMatchAttribute()
        {
            Type type = BusinessEntityListEditModel.GetType();
            PropertyInfo[] properties = type.GetProperties();

            foreach (var prop in properties)
            {
                var propValue = prop.GetValue(BusinessEntityListEditModel);
                if (propValue != null && prop.PropertyType == typeof(string) && uiSearchService.DoesValueExist(propValue.ToString(), SearchViewModel, SearchTerm))
                {
                    return true;
                }
            }
            return false;
        }
    }
}

/*
 * Renders search hits found in the linked business-entity lists of the cascaded business
 * controller. OnParametersSet snapshots the lists, and ShouldRenderComponent walks that snapshot
 * through SBCHasLinkedList, which tests each list, then its Where appends, OrderBy appends and
 * excluded properties, reporting the first hit via ComponentHasLink. When a hit exists,
 * BuildRenderTree draws a header link and then, for each linked list, a generic panel, append
 * panels and panels for matching excluded properties. Every child gets UrlSegments extended with
 * that list's name.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Models.EditModel.Controller;
using Silver.Models.EditModel.SilverBusinessEntity;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.SBCSearchResult
{
    public class SBCLinkedListSearchResult : SilverSolutionComponentBase
    {
        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }

        [CascadingParameter(Name = "SBC")]
        public BusinessControllerEditModel SBC { get; set; }

        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }

        [Parameter]
        public string SearchTitleText { get; set; }

        [Parameter]
        public string[] UrlSegments { get; set; }

        [Inject]
        private IUISearchService uiSearchService { get; set; }

        [Parameter]
        public bool IsVisible { get; set; }

        [Parameter]
        public int Depth { get; set; }

        /// <summary>
        /// Snapshot taken in OnParametersSet. It stays null until SBC, its SilverBusinessEntity and
        /// LinkedLists are all present, which keeps ShouldRenderComponent false until then. It also
        /// keeps its last value if that chain later goes missing.
        /// </summary>
        private List<BusinessEntityList> businessEntityList;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (ShouldRenderComponent())
            {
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
                // The loop reads the live BusinessEntityList rather than the snapshot, and once
                // any list matched it emits a panel for every list, not just the matching ones.
                foreach (var beList in SBC.SilverBusinessEntity.LinkedLists.BusinessEntityList)
                {
                    builder.OpenComponent<GenericL1SearchResultComponent>(10);
                    // The segments are extended with the list name to route the child to that
                    // list: ["BusinessControllers", "Orders"] plus a list named Customers becomes
                    // ["BusinessControllers", "Orders", "Customers"]. Concat builds a new array,
                    // so UrlSegments itself is unchanged.
                    builder.AddComponentParameter(11, "UrlSegments", UrlSegments.Concat(new[] { beList.Name }).ToArray());
                    builder.AddComponentParameter(12, "BaseEditModel", beList);
                    builder.AddComponentParameter(13, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                    builder.AddComponentParameter(14, "Depth", Depth);
                    builder.CloseComponent();

                    // Append panels depend only on the Where or OrderBy appends being non-empty,
                    // not on a match. The whole append collection is copied into a new List for
                    // the child.
                    if (BeListHasAppend(beList))
                    {
                        builder.OpenComponent<AppendSearchResult>(15);
                        builder.AddComponentParameter(16, "Appends", beList.Domain.OleDB.QueryExtensions.Where.Appends.ToList());
                        builder.AddComponentParameter(17, "SearchTitleText", "Where Append:");
                        builder.AddComponentParameter(18, "Depth", Depth);
                        builder.AddComponentParameter(19, "IsVisible", IsVisible);
                        builder.AddComponentParameter(20, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                        builder.AddComponentParameter(21, "UrlSegments", UrlSegments.Concat(new[] { beList.Name }).ToArray());
                        builder.CloseComponent();
                    }

                    // Passing false makes BeListHasAppend test the OrderBy appends instead of
                    // Where.
                    if (BeListHasAppend(beList, false))
                    {
                        builder.OpenComponent<AppendSearchResult>(22);
                        builder.AddComponentParameter(23, "Appends", beList.Domain.OleDB.QueryExtensions.OrderBy.Appends.ToList());
                        builder.AddComponentParameter(24, "SearchTitleText", "OrderedBy Append:");
                        builder.AddComponentParameter(25, "Depth", Depth);
                        builder.AddComponentParameter(26, "IsVisible", IsVisible);
                        builder.AddComponentParameter(27, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                        builder.AddComponentParameter(28, "UrlSegments", UrlSegments.Concat(new[] { beList.Name }).ToArray());
                        builder.CloseComponent();
                    }

                    // Unlike appends, excluded properties are filtered here. Null entries are
                    // skipped, and only those CheckModel accepts get a panel; each is typed as
                    // IBaseEditModel for the generic call.
                    if (beList.ExcludeProperties != null && beList.ExcludeProperties.Property != null)
                    {
                        foreach (var property in beList.ExcludeProperties.Property)
                        {
                            if (property != null && uiSearchService.CheckModel<IBaseEditModel>(property, SearchViewModel, SearchTerm, true))
                            {
                                // Sequence numbers 29 to 34 repeat for every excluded property,
                                // and 10 to 28 for every linked list, the usual pattern for
                                // content emitted in a loop.
                                builder.OpenComponent<GenericL1SearchResultComponent>(29);
                                builder.AddComponentParameter(30, "UrlSegments", UrlSegments.Concat(new[] { beList.Name }).ToArray());
                                builder.AddComponentParameter(31, "SearchTitleText", "Exclude Property:");
                                builder.AddComponentParameter(32, "BaseEditModel", property);
                                builder.AddComponentParameter(33, "ComponentHasLink", new Action<bool>(val => ComponentHasLink(val)));
                                builder.AddComponentParameter(34, "Depth", Depth);
                                builder.CloseComponent();
                            }
                        }
                    }
                }
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        protected override void OnParametersSet()
        {
            // If any link in the chain is null, businessEntityList is left as it was. ToList
            // produces a new List, so ShouldRenderComponent iterates a fixed sequence for this
            // parameter set.
            if (SBC != null && SBC.SilverBusinessEntity != null && SBC.SilverBusinessEntity.LinkedLists != null)
            {
                businessEntityList = SBC.SilverBusinessEntity.LinkedLists.BusinessEntityList.ToList();
            }
        }

        /// <summary>
        /// Based on the given UrlSegments, create a valid link for the GenericLink
        /// </summary>
        private string GenerateLink(string[] urlSegments)
        {
            // This overload prefixes BusinessControllers itself, so it expects segments below that
            // level: an ID of 7 and ["Orders", "Customers"] give
            // /Editor/7/BusinessControllers/Orders/Customers.
            string link = "";
            link += $@"/Editor/{Solution.Configuration.ID}/BusinessControllers";
            foreach (var segment in urlSegments)
            {
                link += $@"/{segment}";
            }

            return link;
        }

        /// <summary>
        /// Should render the LinkedListComponent
        /// </summary>
        private bool SBCHasLinkedList(BusinessEntityList beList)
        {
            // The first check that succeeds calls ComponentHasLink(true) and returns at once, so
            // later checks are skipped. The callback is never called when nothing matches.
            var result = uiSearchService.CheckModel(beList, SearchViewModel, SearchTerm, true);
            if (result)
            {
                ComponentHasLink(true);
                return true;
            }
            else
            {
                //Search WhereAppend
                if (BeListHasAppend(beList))
                {
                    foreach (var whereAppend in beList.Domain.OleDB.QueryExtensions.Where.Appends)
                    {
                        result = uiSearchService.CheckModel(whereAppend, SearchViewModel, SearchTerm, true);
                        if (result)
                        {
                            ComponentHasLink(true);
                            return true;
                        }
                    }
                }

                //Search OrderByAppend
                if (BeListHasAppend(beList, false))
                {
                    // The same guarantee holds for OrderBy, because the call passes false.
                    foreach (var orderByAppend in beList.Domain.OleDB.QueryExtensions.OrderBy.Appends)
                    {
                        result = uiSearchService.CheckModel(orderByAppend, SearchViewModel, SearchTerm, true);
                        if (result)
                        {
                            ComponentHasLink(true);
                            return true;
                        }
                    }
                }

                //Search ExcludeProperty
                if(beList.ExcludeProperties != null && beList.ExcludeProperties.Property != null && beList.ExcludeProperties.Property.Count > 0)
                {
                    foreach (var property in beList.ExcludeProperties.Property)
                    {
                        result = uiSearchService.CheckModel(property, SearchViewModel, SearchTerm, true);
                        if(result)
                        {
                            ComponentHasLink(true);
                            return true;
                        }
                    }
                }


                return false;
            }
        }

        /// <summary>
        /// Should render the Component SBCLinkedListSearchResult
        /// </summary>
        private bool SBCHasSearchResult()
        {
            // Walks the live LinkedLists instead of the snapshot and dereferences SBC before any
            // check, so SBC must be non-null. Like ShouldRenderComponent, it stops at the first
            // list SBCHasLinkedList accepts, which has already fired the link callback.
            if (SBC.SilverBusinessEntity != null && SBC.SilverBusinessEntity.LinkedLists != null)
            {
                foreach (var beList in SBC.SilverBusinessEntity.LinkedLists.BusinessEntityList)
                {
                    if (SBCHasLinkedList(beList))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Should render the BEList Append
        /// </summary>
        private bool BeListHasAppend(BusinessEntityList beList, bool checkWhere = true)
        {

            // Returns false whenever Domain, OleDB or QueryExtensions is missing. With checkWhere
            // true only Where is examined, and with false only OrderBy. A list with three OrderBy
            // appends and no Where therefore gives false for the default call and true for
            // BeListHasAppend(beList, false). The chosen clause's Appends must be non-null
            // whenever the clause exists.
            if (beList.Domain != null && beList.Domain.OleDB != null && beList.Domain.OleDB.QueryExtensions != null)
            {
                if (checkWhere)
                {
                    if (beList.Domain.OleDB.QueryExtensions.Where != null && beList.Domain.OleDB.QueryExtensions.Where.Appends.Count > 0)
                    {
                        return true;
                    }
                }
                else
                {
                    if (beList.Domain.OleDB.QueryExtensions.OrderBy != null && beList.Domain.OleDB.QueryExtensions.OrderBy.Appends.Count > 0)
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
            // Unlike the overload taking segments, this one adds no BusinessControllers prefix: ID
            // 7 with ["BusinessControllers", "Orders"] gives /Editor/7/BusinessControllers/Orders.
            string link = "";
            link += $@"/Editor/{Solution.Configuration.ID}";
            foreach (var segment in UrlSegments)
            {
                link += $@"/{segment}";
            }

            return link;
        }

        /// <summary>
        /// Determine if this component should be rendered
        /// </summary>
        private bool ShouldRenderComponent()
        {
            // Because the snapshot is required, nothing renders until OnParametersSet has captured
            // the lists. The first matching list ends the scan and has already notified the parent
            // inside SBCHasLinkedList.
            if (SBC != null && SBC.SilverBusinessEntity != null && SBC.SilverBusinessEntity.LinkedLists != null && businessEntityList != null)
            {
                foreach (var beList in businessEntityList)
                {
                    if (SBCHasLinkedList(beList))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}

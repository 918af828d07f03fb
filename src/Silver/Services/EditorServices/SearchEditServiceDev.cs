/*
 * Searches a solution's edit models for a term by walking their public properties through
 * reflection. SearchCustom fetches each enabled category from its injected edit service and keeps
 * the models for which SearchInDept reports a hit. SearchInDept descends through nested objects
 * and collections and passes each leaf value's text to IsSearchMatch for the comparison. Results
 * come back in category order: base entities, business entities with their list entries,
 * controllers, lookups, then basement calls.
 */
using Silver.Application;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BasementCalls;
using Silver.Models.EditModel.BusinessEnitytList;
using Silver.Models.EditModel.Controller;
using Silver.Models.EditModel.Lookup;
using Silver.Models.EditModel.SilverBusinessEntity;
using Silver.Blazor.Editor.Services;
using System.Linq;
using System.Reflection;
using System.Text.Json.Serialization;
using Silver.Models.EditModel.BusinessEntity;
using System.Xml.Serialization;
using System.Collections;
using Silver.Services.EditorServices;

namespace Silver.Services.EditorServices
{
    public class SearchEditServiceDev : ISearchEditService
    {
        private readonly IBaseEntityEditService baseEntityEditService;
        private readonly IBusinessEntityEditService businessEntityEditService;
        private readonly ISilverControllerEditService silverControllerEditService;
        private readonly ILookupEditService lookupEs;
        private readonly IBasementCallEditService basementCallEs;
        private readonly ISilverBusinessEntityEditService silverBusinessEntityEditService;
        private readonly IBusinessEntityListEditService belListService;

        public SearchEditServiceDev(IBaseEntityEditService baseEntityEditService, IBusinessEntityEditService businessEntityEditService, ISilverControllerEditService silverControllerEditService, ILookupEditService lookupEs, IBasementCallEditService basementCallEs, ISilverBusinessEntityEditService silverBusinessEntityEditService, IBusinessEntityListEditService belListService)
        {
            this.baseEntityEditService = baseEntityEditService;
            this.businessEntityEditService = businessEntityEditService;
            this.silverControllerEditService = silverControllerEditService;
            this.lookupEs = lookupEs;
            this.basementCallEs = basementCallEs;
            this.silverBusinessEntityEditService = silverBusinessEntityEditService;
            this.belListService = belListService;
        }



        /// <summary>
        /// Same as SearchCustom with all five categories switched on.
        /// </summary>
        public IEnumerable<IBaseEditModel> SearchAll(SilverSolution solution, string searchTerm, bool matchCase = false, bool matchWhole = false)
        {
            return SearchCustom(solution, searchTerm, matchCase, matchWhole, true, true, true, true, true);
        }



        public IEnumerable<IBaseEditModel> SearchCustom(SilverSolution solution, string searchTerm, bool matchCase = false, bool matchWhole = false, bool includeBase = false, bool includeBusiness = false, bool includeController = false, bool includeLookup = false, bool includeBasement = false)
        {
            var result = new List<IBaseEditModel>();

            if (includeBase)
            {
                var model = baseEntityEditService.GetBaseEntityList(solution);
                result.AddRange(model.Where(x => SearchInDept(x, searchTerm, matchCase, matchWhole)));
            }

            if (includeBusiness)
            {
                var models = businessEntityEditService.GetList(solution);
                var bel = belListService.GetList(solution);

                // Each business entity is tested on its own, then its list entries, chosen by
                // BusinessEntityName equal to its Name, are tested separately. An entity and its
                // entries can therefore be returned independently, and list entries naming no
                // entity are never returned.
                foreach (var be in models)
                {
                    if (SearchInDept(be, searchTerm, matchCase, matchWhole)) { result.Add(be); }

                    var belList = bel.Where(x => x.BusinessEntityName == be.Name);
                    if (belList != null)
                    {
                        result.AddRange(belList.Where(x => SearchInDept(x, searchTerm, matchCase, matchWhole)));
                    }

                }

            }

            if (includeController)
            {
                var models = silverControllerEditService.GetControllersList(solution);
                // seList is a deferred query, so this filter runs again for each controller's
                // FirstOrDefault below.
                var seList = silverBusinessEntityEditService.GetList(solution)
                .Where(x => SearchInDept(x, searchTerm, matchCase, matchWhole));
                foreach (var controller in models)
                {
                    var seModel = seList.FirstOrDefault(x => x.Name == controller.SilverBusinessEntities.SilverBusinessEntity.Name);
                    // A controller is kept when its linked silver business entity matched or the
                    // controller itself matched. Its SilverBusinessEntity is overwritten with the
                    // matched entity, which is null in the second case, and this changes the
                    // object the service returned.
                    if (seModel != null || SearchInDept(controller, searchTerm, matchCase, matchWhole))
                    {
                        controller.SilverBusinessEntity = seModel!;
                        result.Add(controller);
                    }
                }



            }

            if (includeLookup)
            {
                var models = lookupEs.GetLookups(solution);
                result.AddRange(models.Where(x => SearchInDept(x, searchTerm, matchCase, matchWhole)));
            }

            if (includeBasement)
            {
                var models = basementCallEs.GetList(solution, false);
                result.AddRange(models.Where(x => SearchInDept(x, searchTerm, matchCase, matchWhole)));
            }



            return result;
        }


        public bool SearchInDept(object obj, string searchTerm, bool matchCase, bool matchWhole)
        {
            string? searchCol = null;
            var term = searchTerm;

            // A term of the form column:text limits hits to properties with that name, so
            // "Name:Order" gives searchCol "Name" and term "Order". With several colons only the
            // first and last pieces count, and terms starting with "BasementCall:" are searched
            // whole. Recursive calls parse the raw searchTerm again.
            if (searchTerm.Contains(":") && !searchTerm.StartsWith("BasementCall:"))
            {
                var parts = searchTerm.Split(":");
                searchCol = parts.FirstOrDefault();
                term = parts.LastOrDefault()!;
            }

            if (obj == null) return false;

            var type = obj.GetType();
            // A DateTime reached as an object, such as a collection item, is never a hit.
            if (type == typeof(DateTime)) return false;
            PropertyInfo[] properties = type.GetProperties();

            foreach (PropertyInfo property in properties)
            {

                // An exception while reading or searching one property is swallowed, and the loop
                // moves on to the next property.
                try
                {
                    if (property.CustomAttributes.Any(x => x.AttributeType == typeof(JsonIgnoreAttribute) || x.AttributeType == typeof(XmlIgnoreAttribute) || x.AttributeType == typeof(IgnoreSearchAttribute)))
                    {
                        continue;
                    }
                    var value = property.GetValue(obj, null);
                    if (value == null) continue;

                    // Collections other than strings are searched item by item, and one matching
                    // item makes the whole object a hit.
                    if (value is IEnumerable enumValue && !property.PropertyType.IsPrimitive && property.PropertyType != typeof(string))
                    {
                        foreach (var item in enumValue)
                        {
                            if (SearchInDept(item, searchTerm, matchCase, matchWhole))
                            {
                                return true;
                            }
                        }

                    }
                    else
                    {

                        // pType is the type of the value, so numbers, booleans, enums and dates
                        // reach the comparison while nested models are walked.
                        var pType = value.GetType();
                        if (pType.IsClass && property.PropertyType != typeof(string))
                        {
                            if (SearchInDept(value, searchTerm, matchCase, matchWhole))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // Leaf values are compared by their ToString text. With a column
                            // given, a hit on a property with another name (trimmed,
                            // case-insensitive) is ignored and the scan continues, so the column
                            // applies at whatever depth the leaf sits.
                            if (IsSearchMatch(value.ToString()!, term, matchCase, matchWhole))
                            {
                                if (searchCol != null)
                                {
                                    if (property.Name.Trim().ToLower() != searchCol.ToLower())
                                    {
                                        continue;
                                    }
                                }
                                return true;

                            }
                        }



                    }
                }
                catch (Exception ex)
                {

                }
            }


            return false;



        }
        /// <summary>
        /// Both sides are trimmed, and lowered when matchCase is false. matchWhole then requires
        /// equality, otherwise containment. Value " Customer " and term "cust" match without
        /// matchWhole but not with it, and a blank term matches every value unless matchWhole is
        /// set.
        /// </summary>
        public bool IsSearchMatch(string value, string searchTerm, bool matchCase, bool matchWhole)
        {
            searchTerm = searchTerm.Trim();
            value = value.Trim();

            if (!matchCase)
            {
                searchTerm = searchTerm.ToLower();
                value = value.ToLower();
            }
            if (matchWhole)
            {
                return value == searchTerm;
            }
            else
            {
                return value.Contains(searchTerm);
            }


        }




    }
}

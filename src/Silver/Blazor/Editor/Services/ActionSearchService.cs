/*
 * Searches a solution's actions by reflecting over their public properties and comparing the text
 * of each leaf value with a search term. SearchActionCustom walks the solution configuration's
 * actions and keeps those for which SearchInDept finds a match; SearchInDept recurses through
 * collections and nested class values and accepts a "Property:value" filter. ActionDeepSearch does
 * the same walk without the filter and does not enter properties that hold another IAction.
 * GetSearchedAction applies ActionDeepSearch along the chain of actions linked through Action.
 * Both walks use IsSearchMatch for the final text comparison.
 */
using Silver.Application;
using Silver.Blazor.Editor.Models;
using Silver.Models.Actions;
using Silver.Models.EditModel;
using Silver.Services;
using Silver.Services.EditorServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Serialization;
using System.Xml.Serialization;

namespace Silver.Blazor.Editor.Services
{
    public class ActionSearchService : IActionSearchService
    {
        private readonly ISolutionService solutionService;
        private readonly ISearchEditService searchService;

        public ActionSearchService(ISolutionService solutionService)
        {
            this.solutionService = solutionService;
        }

        /// <summary>
        /// Tests actions in configuration order and casts each match to IBaseEditModel, so the
        /// returned list keeps that order; with no match it is empty.
        /// </summary>
        public IEnumerable<IBaseEditModel> SearchActionCustom(SilverSolution solution, string searchTerm, bool matchCase = false, bool matchWhole = false)
        {
            var result = new List<IBaseEditModel>();
            var solutionConfigurations = solutionService.GetSolutionConfigurations(solution);

            foreach (var action in solutionConfigurations.Actions)
            {
                if (SearchInDept(action, searchTerm, matchCase, matchWhole))
                {
                    result.Add((IBaseEditModel)action);
                }
            }
            return result;
        }

        /// <summary>
        /// A term such as "Name:foo" is split into the property filter "Name" and the value "foo".
        /// With more colons, the first and last pieces are used, so "a:b:c" filters on "a" for "c".
        /// Terms starting with "BasementCall:" are matched whole. Recursive calls receive the full
        /// term, so the filter is parsed again at every level.
        /// </summary>
        public bool SearchInDept(object obj, string searchTerm, bool matchCase, bool matchWhole)
        {
            string deepProperty = null;
            string deepSearch;
            if (searchTerm.Contains(":") && !searchTerm.StartsWith("BasementCall:"))
            {
                deepProperty = searchTerm.Split(":").FirstOrDefault();
                deepSearch = searchTerm.Split(":").LastOrDefault();
            }
            else
            {
                deepSearch = searchTerm;
            }

            if (obj == null)
                return false;

            Type objType = obj.GetType();

            // A DateTime passed in as the object itself, for example as a collection element, is
            // never searched.
            if (objType == typeof(DateTime))
            {
                return false;
            }

            foreach (var item in objType.GetProperties())
            {
                // Each property is handled inside its own try, so an exception while reading or
                // searching one property skips only that property.
                try
                {
                    // Properties marked with JsonIgnore, XmlIgnore or IgnoreSearch are skipped
                    // together with everything nested under them.
                    if (item.CustomAttributes.Any(x => x.AttributeType == typeof(JsonIgnoreAttribute) || x.AttributeType == typeof(XmlIgnoreAttribute) || x.AttributeType == typeof(IgnoreSearchAttribute)) == true)
                    {
                        continue;
                    }
                    var itemValue = item.GetValue(obj, null);


                    // skip if the item value is null
                    if (itemValue == null)
                    {
                        continue;
                    }
                    var itemValueEnumerable = itemValue as System.Collections.IEnumerable;

                    // Strings are enumerable but must be compared as text, so they are excluded
                    // here. Any other collection is searched element by element, and the first
                    // matching element ends the whole search with true.
                    if (itemValueEnumerable != null
                                && !item.PropertyType.IsPrimitive
                                && item.PropertyType != typeof(string))
                    {

                        foreach (var itemValueEnumerableValue in itemValueEnumerable)
                        {
                            if (SearchInDept(itemValueEnumerableValue, searchTerm, matchCase, matchWhole))
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        Type itemValueType = itemValue.GetType();
                        // Other reference values are searched recursively; value types and strings
                        // fall through to the ToString comparison.
                        if (itemValueType.IsClass && item.PropertyType != typeof(string))
                        {
                            if (SearchInDept(itemValue, searchTerm, matchCase, matchWhole))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // Check if the value matches the search term.
                            if (IsSearchMatch(itemValue.ToString(), deepSearch, matchCase, matchWhole))
                            {
                                // With a property filter, a matching value under a differently
                                // named property is ignored and the loop continues. The property
                                // name is trimmed and lowercased before comparing, so filter
                                // "name" accepts property Name.
                                if(deepProperty != null && item.Name.Trim().ToLower() != deepProperty.ToLower())
                                {
                                    continue;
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
        /// Both sides are trimmed, and lowercased unless matchCase is set. Example: value "
        /// Customer List " and term "list" become "customer list" and "list", which match by
        /// Contains; with matchWhole they must be equal, so the same pair fails. An empty term
        /// matches any value under Contains.
        /// </summary>
        public bool IsSearchMatch(string value, string searchTerm, bool matchCase, bool matchWhole)
        {
            // Trim the value and the search term to made the search more robust.
            searchTerm = searchTerm.Trim();
            value = value.Trim();
            if (!matchCase)
            {
                searchTerm = searchTerm.ToLower();
                value = value.ToLower();
            }

            // Determine whether the value matches the search term.
            if (matchWhole)
            {
                return value == searchTerm;
            }
            else
            {
                return value.Contains(searchTerm);
            }
        }

        /// <summary>
        /// Walks properties like SearchInDept but uses the term as given, with no Property:value
        /// split, and the same rules for ignored attributes, null values, collections, DateTime and
        /// exceptions.
        /// </summary>
        public bool ActionDeepSearch(object obj, string searchTerm, bool matchCase, bool matchWhole)
        {
            if (obj == null)
                return false;

            Type objType = obj.GetType();

            if (objType == typeof(DateTime))
            {
                return false;
            }

            foreach (var item in objType.GetProperties())
            {
                try
                {
                    if (item.CustomAttributes.Any(x => x.AttributeType == typeof(JsonIgnoreAttribute) || x.AttributeType == typeof(XmlIgnoreAttribute) || x.AttributeType == typeof(IgnoreSearchAttribute)) == true)
                    {
                        continue;
                    }
                    var itemValue = item.GetValue(obj, null);


                    // skip if the item value is null
                    if (itemValue == null)
                    {
                        continue;
                    }

                    // skip if the item value is another action
                    if (itemValue is IAction)
                    {
                        // Values that are themselves actions are not entered, so a match inside a
                        // child action does not mark this one; GetSearchedAction tests child
                        // actions separately.
                        continue;
                    }
                    var itemValueEnumerable = itemValue as System.Collections.IEnumerable;

                    if (itemValueEnumerable != null
                                && !item.PropertyType.IsPrimitive
                                && item.PropertyType != typeof(string))
                    {

                        foreach (var itemValueEnumerableValue in itemValueEnumerable)
                        {
                            if (ActionDeepSearch(itemValueEnumerableValue, searchTerm, matchCase, matchWhole))
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        Type itemValueType = itemValue.GetType();
                        if (itemValueType.IsClass && item.PropertyType != typeof(string))
                        {
                            if (ActionDeepSearch(itemValue, searchTerm, matchCase, matchWhole))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // Check if the value matches the search term.
                            if (IsSearchMatch(itemValue.ToString(), searchTerm, matchCase, matchWhole))
                            {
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
        /// Adds the action if it matches and then recurses into action.Action, so a chain a → b → c
        /// is tested in that order and matches are appended in that order after any entries already
        /// in foundActions.
        /// </summary>
        public void GetSearchedAction(IAction action, ref List<IAction> foundActions, string searchTerm, bool matchCase = false, bool matchWhole = false)
        {
            if (ActionDeepSearch(action, searchTerm, matchCase, matchWhole))
                foundActions.Add(action);

            // The walk ends at the first action whose Action is null.
            if (action.Action != null)
                GetSearchedAction(action.Action, ref foundActions, searchTerm, matchCase, matchWhole);
        }
    }
}

/*
 * Decides, for the editor UI, whether text or whole models match a search term. CheckModel walks
 * an object's public properties by reflection. It tests strings with DoesValueExist and recurses
 * into collections and class-typed values. IsBold hands the match to the injected
 * ISearchEditService, so it honours MatchCase and MatchWhole.
 */
using Silver.Blazor.Editor.Models;
using Silver.Services.EditorServices;
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text.Json.Serialization;
using System.Xml.Serialization;

namespace Silver.Blazor.Editor.Services;

public class UISearchService : IUISearchService
{
	private readonly ISearchEditService _searchService;

	public UISearchService(ISearchEditService searchService)
	{
		_searchService = searchService;
	}

	public bool IsBold(string value, SearchViewModel searchViewModel, string searchTerm)
	{
		if (searchTerm != null && searchViewModel != null &&
			!String.IsNullOrEmpty(value))
		{
			return _searchService.IsSearchMatch(value, searchTerm, searchViewModel.MatchCase, searchViewModel.MatchWhole);
		}

		return false;
	}

	public bool CheckModel<T>(T? model, SearchViewModel searchViewModel, string searchTerm, bool searchClass = true)
	{
		if (model != null)
		{
			Type type = model.GetType();
			PropertyInfo[] myPropertyInfo = type.GetProperties();

			foreach (PropertyInfo p in myPropertyInfo)
			{
				// A property that throws while being read or searched is skipped, and the walk
				// moves on to the next one.
				try
				{
					Type propType = p.PropertyType;

					// Properties of type BaseEntity, or marked as ignored for JSON, XML or search,
					// are neither tested nor recursed into.
					if (propType == typeof(Silver.Models.EditModel.BusinessEntity.BaseEntity))
					{
						continue;
					}

					if (p.CustomAttributes.Any(x => x.AttributeType == typeof(JsonIgnoreAttribute) ||
						x.AttributeType == typeof(XmlIgnoreAttribute) ||
						x.AttributeType == typeof(Silver.Models.EditModel.IgnoreSearchAttribute)))
					{
						continue;
					}


					if (propType == typeof(string))
					{
						var propValue = p.GetValue(model, null);

						if (propValue != null)
						{
							var isMatch = this.DoesValueExist(propValue.ToString(), searchViewModel, searchTerm);
							var isFunctionalMatch = p.PropertyType == typeof(string) && (p.Name == searchViewModel.FunctionalSearchFieldName);

							// In functional mode only the property named FunctionalSearchFieldName
							// can produce a match; otherwise the first matching string returns
							// true.
							if (searchViewModel.IsFunctional)
							{
								if (isFunctionalMatch && isMatch)
								{
									return true;
								}
							}
							else
							{
								if (isMatch)
								{
									return isMatch;
								}
							}
						}
					}

					else if (searchClass)
					{
						var propValue = p.GetValue(model, null);
						var enumerable = propValue as IEnumerable;

						// String-typed properties never reach here; each element of other
						// collections is checked, except in the three named entity collections.
						if (enumerable != null && !propType.IsPrimitive && p.Name != "BaseEntities" &&
							p.Name != "BaseEntity" && p.Name != "BusinessEntities")
						{
							foreach (var entity in enumerable)
							{
								if (CheckModel(entity, searchViewModel, searchTerm, searchClass))
								{
									return true;
								}
							}
						}
						else if (propType.IsClass)
						{
							if (CheckModel(propValue, searchViewModel, searchTerm, searchClass))
							{
								return true;
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}

		return false;
	}

	public bool DoesValueExist(string value, SearchViewModel searchViewModel, string searchTerm)
	{
		if (searchTerm != null && searchViewModel != null)
		{
			// Case-insensitive substring test that ignores MatchCase and MatchWhole; e.g. term
			// "ord" matches "OrderId" because "orderid" contains "ord".
			return !String.IsNullOrEmpty(value) && value.ToLower().Contains(searchTerm.ToLower());
		}

		return false;
	}
}

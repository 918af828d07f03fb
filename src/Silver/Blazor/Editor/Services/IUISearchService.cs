/*
 * Declares UI search checks: whether a model or a single value matches a term under the form's
 * options, and whether to bold text.
 */
using Silver.Blazor.Editor.Models;

namespace Silver.Blazor.Editor.Services;

public interface IUISearchService
{
	bool CheckModel<T>(T? model, SearchViewModel searchViewModel, string searchTerm, bool searchClass = true);
	bool DoesValueExist(string value, SearchViewModel searchViewModel, string searchTerm);
	bool IsBold(string value, SearchViewModel searchViewModel, string searchTerm);
}

/*
 * Holds search form state: the term, match flags, five area flags and a functional mode tied to
 * one field name.
 */
namespace Silver.Blazor.Editor.Models;

public class SearchViewModel
{
	public string SearchTerm { get; set; }
	public bool IsFunctional { get; set; } = false;
	public bool MatchCase { get; set; } = false;
	public bool MatchWhole { get; set; } = false;
	public bool IncludeBase { get; set; } = true;
	public bool IncludeBusiness { get; set; } = true;
	public bool IncludeController { get; set; } = true;
	public bool IncludeLookup { get; set; } = true;
	public bool IncludeBasement { get; set; } = true;
	public string FunctionalSearchFieldName { get; set; }


	/// <summary>
	/// True only when both match flags and all five Include flags are off; IsFunctional is ignored.
	/// </summary>
	public bool CheckFields()
	{
		if (!MatchCase && !MatchWhole &&
			!IncludeBase && !IncludeBusiness && !IncludeController &&
			!IncludeLookup && !IncludeBasement)
		{
			return true;
		}

		return false;
	}
}

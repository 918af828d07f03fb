/*
 * Declares searching actions: one call returns edit models from a solution for a term; the other
 * collects found actions into a list passed by reference.
 */
using System.Collections.Generic;
using Silver.Application;
using Silver.Models.Actions;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Services;

public interface IActionSearchService
{
    IEnumerable<IBaseEditModel> SearchActionCustom(SilverSolution solution, string searchTerm, bool matchCase = false, bool matchWhole = false);
    void GetSearchedAction(IAction? action, ref List<IAction?> foundActions, string? searchTerm, bool matchCase = false, bool matchWhole = false);
}

/*
 * Declares the editor's search and listing services and implements the listing ones.
 * SolutionEditService receives an ISolutionService through its constructor. It answers each list
 * request by asking that service for the solution's configuration and returning one collection
 * from it, so every call reads the configuration again. GetParentMainAction walks each main
 * action's chain of nested actions to find which main action holds a given id.
 */
using Silver.Application;
using Silver.Models.Actions;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BasementCalls;
using Silver.Models.EditModel.BusinessEnitytList;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.EditModel.Controller;
using Silver.Models.EditModel.Lookup;
using Silver.Models.EditModel.SilverBusinessEntity;

namespace Silver.Services.EditorServices;

public interface ISearchEditService
{
    IEnumerable<IBaseEditModel> SearchAll(SilverSolution solution, string searchTerm, bool matchCase = false, bool matchWhole = false);
    IEnumerable<IBaseEditModel> SearchCustom(SilverSolution solution, string searchTerm, bool matchCase = false, bool matchWhole = false, bool includeBase = false, bool includeBusiness = false, bool includeController = false, bool includeLookup = false, bool includeBasement = false);
    bool IsSearchMatch(string value, string searchTerm, bool matchCase, bool matchWhole);
}

public interface IBaseEntityEditService
{
    IEnumerable<BaseEntityEditModel> GetBaseEntityList(SilverSolution solution);
}

public interface IBusinessEntityEditService
{
    IEnumerable<BusinessEntityEditModel> GetList(SilverSolution solution);
}

public interface IBusinessEntityListEditService
{
    IEnumerable<BusinessEntityListEditModel> GetList(SilverSolution solution);
}

public interface ISilverControllerEditService
{
    IEnumerable<BusinessControllerEditModel> GetControllersList(SilverSolution solution);
}

public interface ISilverBusinessEntityEditService
{
    IEnumerable<SilverBusinessEntityEditModel> GetList(SilverSolution solution);
}

public interface ILookupEditService
{
    IEnumerable<LookUpEditModel> GetLookups(SilverSolution solution);
}

public interface IBasementCallEditService
{
    IEnumerable<BasementCallEditModel> GetList(SilverSolution solution, bool flag);
}

public interface IActionEditService
{
    /// <summary>
    /// The main action whose chain holds actionId below it; null when actionId is a main action.
    /// </summary>
    IAction GetParentMainAction(SilverSolution solution, string actionId);
}

/// <summary>
/// Hands each edit model list out of the solution's configuration.
/// </summary>
public class SolutionEditService : IBaseEntityEditService, IBusinessEntityEditService, IBusinessEntityListEditService,
    ISilverControllerEditService, ISilverBusinessEntityEditService, ILookupEditService, IBasementCallEditService, IActionEditService
{
    /// <summary>
    /// Every method reads the configuration through this service and never reads the solution
    /// directly.
    /// </summary>
    private readonly ISolutionService solutionService;

    public SolutionEditService(ISolutionService solutionService)
    {
        this.solutionService = solutionService;
    }

    public IEnumerable<BaseEntityEditModel> GetBaseEntityList(SilverSolution solution) => solutionService.GetSolutionConfigurations(solution).BaseEntities;

    /// <summary>
    /// Three interfaces each name a method GetList. Each one is therefore bound explicitly to its
    /// own interface and can only be called through that interface type.
    /// </summary>
    IEnumerable<BusinessEntityEditModel> IBusinessEntityEditService.GetList(SilverSolution solution) => solutionService.GetSolutionConfigurations(solution).BusinessEntities;

    IEnumerable<BusinessEntityListEditModel> IBusinessEntityListEditService.GetList(SilverSolution solution) => solutionService.GetSolutionConfigurations(solution).BusinessEntityLists;

    public IEnumerable<BusinessControllerEditModel> GetControllersList(SilverSolution solution) => solutionService.GetSolutionConfigurations(solution).BusinessControllers;

    IEnumerable<SilverBusinessEntityEditModel> ISilverBusinessEntityEditService.GetList(SilverSolution solution) => solutionService.GetSolutionConfigurations(solution).SilverBusinessEntities;

    public IEnumerable<LookUpEditModel> GetLookups(SilverSolution solution) => solutionService.GetSolutionConfigurations(solution).Lookups;

    /// <summary>
    /// This public GetList belongs to IBasementCallEditService. Its bool parameter makes its
    /// signature differ from the explicit GetList methods.
    /// </summary>
    public IEnumerable<BasementCallEditModel> GetList(SilverSolution solution, bool flag) => solutionService.GetSolutionConfigurations(solution).BasementCalls;

    public IAction GetParentMainAction(SilverSolution solution, string actionId)
    {
        // Only the top-level entries of Actions are main actions.
        foreach (var mainAction in solutionService.GetSolutionConfigurations(solution).Actions)
        {
            // The walk follows the single Action link until it reaches null, starting below the
            // main action, so a main action's own id is never matched. For example, in a chain a1
            // → a2 → a3, asking for a3 checks a2 and then a3, and returns a1.
            for (var action = mainAction.Action; action != null; action = action.Action)
            {
                // The ids are compared with ordinal, case-sensitive equality, and the first main
                // action whose chain holds the id wins.
                if (action.ActionId == actionId)
                    return mainAction;
            }
        }
        // Null is also returned when no chain holds the id, so null does not tell a main action
        // apart from an unknown id.
        return null;
    }
}

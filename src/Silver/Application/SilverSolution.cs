using Silver.Models.Actions;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BasementCalls;
using Silver.Models.EditModel.BusinessEnitytList;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.EditModel.Controller;
using Silver.Models.EditModel.Lookup;
using Silver.Models.EditModel.SilverBusinessEntity;

namespace Silver.Application;

/// <summary>
/// An opened solution. The solution file is this object as JSON.
/// </summary>
public class SilverSolution
{
    public SolutionConfiguration Configuration { get; set; }
}

/// <summary>
/// A solution's configuration: its id and every list the search reads.
/// </summary>
public class SolutionConfiguration
{
    public int ID { get; set; }
    public List<BaseEntityEditModel> BaseEntities { get; set; } = new();
    public List<BusinessEntityEditModel> BusinessEntities { get; set; } = new();
    public List<BusinessEntityListEditModel> BusinessEntityLists { get; set; } = new();
    public List<BusinessControllerEditModel> BusinessControllers { get; set; } = new();
    public List<SilverBusinessEntityEditModel> SilverBusinessEntities { get; set; } = new();
    public List<LookUpEditModel> Lookups { get; set; } = new();
    public List<BasementCallEditModel> BasementCalls { get; set; } = new();
    /// <summary>
    /// The main actions; each chains the next through IAction.Action.
    /// </summary>
    public List<IAction> Actions { get; set; } = new();
}

using Silver.Models.EditModel;

namespace Silver.Models.Actions;

/// <summary>
/// What every action kind has: its name and id, the next action of its chain, and the variables it
/// hands on.
/// </summary>
public class BaseAction : IAction, IBaseEditModel
{
    public string Name { get; set; }
    public string ActionId { get; set; }
    public IAction Action { get; set; }
    public List<ActionVariableMeta> OutgoingCascadedVariablesMeta { get; set; }
    public List<ActionVariableMeta> OutgoingIndexVariablesMeta { get; set; }
}

public class ActionVariableMeta
{
    public string Name { get; set; }
    public string Value { get; set; }
}

public class ActionVariableDynamicMeta
{
    public string Name { get; set; }
}

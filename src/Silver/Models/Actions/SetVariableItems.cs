/*
 * Models the variables that a set-variable action assigns. Each item is read from JSON by a
 * discriminator string that matches its class name. Text, number and date-time items hold a name
 * and an ordered list of operators, and each operator is a name with extra parameters. The boolean
 * item holds a list of constraint groups instead.
 */
using System.Text.Json.Serialization;
using Silver.Models.EditModel.CopyAction;
using Silver.Models.SilverModels;

namespace Silver.Models.Actions;

/// <summary>
/// One variable that a SetVariableAction sets, read polymorphically by its type name.
/// </summary>
[JsonPolymorphic]
[JsonDerivedType(typeof(SetTextVariableItem), "SetTextVariableItem")]
[JsonDerivedType(typeof(SetNumberVaribaleItem), "SetNumberVaribaleItem")]
[JsonDerivedType(typeof(SetDateTimeVariableItem), "SetDateTimeVariableItem")]
[JsonDerivedType(typeof(SetBooleanVariableItem), "SetBooleanVariableItem")]
public interface ISetVariableItem { }

public class SetTextVariableItem : ISetVariableItem
{
    public string Name { get; set; }
    /// <summary>
    /// The JSON order of the operators is kept. A search test finds a term in the second operator,
    /// not just the first.
    /// </summary>
    public List<SetTextVariableOperator> Operators { get; set; }
}

/// <summary>
/// The discriminator is a literal string, and saved JSON uses it as written. Renaming this class
/// changes nothing in the JSON unless the string is changed too.
/// </summary>
public class SetNumberVaribaleItem : ISetVariableItem
{
    public string Name { get; set; }
    public List<SetNumberVariableOperator> Operators { get; set; }
}

public class SetDateTimeVariableItem : ISetVariableItem
{
    public string Name { get; set; }
    public List<SetDateTimeVariableOperator> Operators { get; set; }
}

public class SetBooleanVariableItem : ISetVariableItem
{
    public string Name { get; set; }
    public List<ConstraintsEditModel> OrConstraint { get; set; }
}

public class SetTextVariableOperator
{
    public string Name { get; set; }
    public List<SilverParameter> AdditionalInputs { get; set; }
}

public class SetNumberVariableOperator
{
    public string Name { get; set; }
    public List<SilverParameter> AdditionalInputs { get; set; }
}

public class SetDateTimeVariableOperator
{
    public string Name { get; set; }
    public List<SilverParameter> AdditionalInputs { get; set; }
}

public class SetArrayVariableOperator
{
    public string Name { get; set; }
    public List<SilverParameter> AdditionalInputs { get; set; }
}

namespace Silver.Models.EditModel.CopyAction;

/// <summary>
/// Constraints that all hold together.
/// </summary>
public class ConstraintsEditModel
{
    public List<ConstraintEditModel> Constraint { get; set; }
}

public class ConstraintEditModel : IBaseEditModel
{
    public string Name { get; set; }
    public string Value { get; set; }
}

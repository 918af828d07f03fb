/*
 * Models a business entity's security section: a name and three wrapped lists of pre-checks,
 * filters and exception rules. Each item is only a name, and the search can return it.
 */
namespace Silver.Models.EditModel.BusinessEntity;

public class Security : IBaseEditModel
{
    public string Name { get; set; }
    public PreChecks PreChecks { get; set; }
    public Filters Filters { get; set; }
    public Exceptions Exceptions { get; set; }
}

public class PreChecks
{
    public List<PreCheck> PreCheck { get; set; }
}

public class PreCheck : IBaseEditModel
{
    public string Name { get; set; }
}

public class Filters
{
    public List<Filter> Filter { get; set; }
}

public class Filter : IBaseEditModel
{
    public string Name { get; set; }
}

public class Exceptions
{
    public List<ExceptionRule> Exception { get; set; }
}

/// <summary>
/// One of the security's exceptions.
/// </summary>
public class ExceptionRule : IBaseEditModel
{
    public string Name { get; set; }
}

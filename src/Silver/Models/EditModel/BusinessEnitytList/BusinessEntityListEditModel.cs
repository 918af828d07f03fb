/*
 * Models a business entity list for editing: its name, the business entity it belongs to, and an
 * OleDB domain. The domain's query extensions hold where and order-by clauses, and each clause is
 * a list of appends.
 */
namespace Silver.Models.EditModel.BusinessEnitytList;

public class BusinessEntityListEditModel : IBaseEditModel
{
    public string Name { get; set; }
    /// <summary>
    /// The business entity that the list belongs to.
    /// </summary>
    public string BusinessEntityName { get; set; }
    public BusinessEntityListDomain Domain { get; set; }
}

public class BusinessEntityListDomain
{
    public BusinessEntityListOleDB OleDB { get; set; }
}

public class BusinessEntityListOleDB
{
    public BusinessEntityListQueryExtensions QueryExtensions { get; set; }
}

public class BusinessEntityListQueryExtensions
{
    public BusinessEntityListQueryClause Where { get; set; }
    public BusinessEntityListQueryClause OrderBy { get; set; }
}

public class BusinessEntityListQueryClause
{
    public List<Append> Appends { get; set; }
}

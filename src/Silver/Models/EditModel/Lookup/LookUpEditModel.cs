/*
 * Models a lookup for editing: a name and an OleDB domain. The domain's query extensions hold
 * where, order-by and select clauses, and each clause is a list of appends.
 */
namespace Silver.Models.EditModel.Lookup;

public class LookUpEditModel : IBaseEditModel
{
    public string Name { get; set; }
    public LookupDomain Domain { get; set; }
}

public class LookupDomain
{
    public OleDB OleDB { get; set; }
}

public class OleDB : IBaseEditModel
{
    public string Name { get; set; }
    public LookupQueryExtensions QueryExtensions { get; set; }
}

public class LookupQueryExtensions
{
    public LookupQueryClause Where { get; set; }
    public LookupQueryClause OrderBy { get; set; }
    public LookupQueryClause Select { get; set; }
}

public class LookupQueryClause
{
    public List<Append> Append { get; set; }
}

/*
 * Models a silver business entity for editing. It has one main list and any number of linked
 * lists. Each list names its OleDB domain, which reuses the business-entity-list type, and lists
 * the properties it excludes.
 */
using Silver.Models.EditModel.BusinessEnitytList;

namespace Silver.Models.EditModel.SilverBusinessEntity;

public class SilverBusinessEntityEditModel : IBaseEditModel
{
    public string Name { get; set; }
    public MainList MainList { get; set; }
    public LinkedLists LinkedLists { get; set; }
}

public class MainList
{
    public BusinessEntityList BusinessEntityList { get; set; }
}

public class LinkedLists
{
    public List<BusinessEntityList> BusinessEntityList { get; set; }
}

public class BusinessEntityList : IBaseEditModel
{
    public string Name { get; set; }
    public BusinessEntityListDomain Domain { get; set; }
    public ExcludeProperties ExcludeProperties { get; set; }
}

public class ExcludeProperties
{
    public List<ExcludeProperty> Property { get; set; }
}

public class ExcludeProperty : IBaseEditModel
{
    public string Name { get; set; }
}

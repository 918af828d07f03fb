/*
 * Models a business entity for editing: its name, the base entities it is built from and a
 * security section. Each base entity lists properties that carry optional label, input, list,
 * search, validator and source models. Each of those models is named and can be returned by the
 * search.
 */
namespace Silver.Models.EditModel.BusinessEntity;

public class BusinessEntityEditModel : IBaseEditModel
{
    public string Name { get; set; }
    public List<BaseEntity> BaseEntity { get; set; }
    public Security Security { get; set; }
}

/// <summary>
/// A base entity that a business entity is composed of, with the properties it takes from it.
/// </summary>
public class BaseEntity
{
    public string Name { get; set; }
    public List<Property> Property { get; set; }
}

public class Property : IBaseEditModel
{
    public string BaseEntityPropertyName { get; set; }
    /// <summary>
    /// Can be missing in JSON, which leaves it null. A page test renders such a property.
    /// </summary>
    public Label Label { get; set; }
    public Input Input { get; set; }
    /// <summary>
    /// The type is this namespace's non-generic List class. It is not the generic List&lt;T&gt;,
    /// because a name used without type arguments resolves to the class with no type parameters.
    /// </summary>
    public List List { get; set; }
    public Search Search { get; set; }
    public Validators Validators { get; set; }
    public Source Source { get; set; }
}

public class Label : IBaseEditModel
{
    public string NavigationUrl { get; set; }
    public BarcodeSettings BarcodeSettings { get; set; }
}

public class Input : IBaseEditModel
{
    public string Name { get; set; }
}

public class List : IBaseEditModel
{
    public string Name { get; set; }
}

public class Search : IBaseEditModel
{
    public string Name { get; set; }
}

public class Validators : IBaseEditModel
{
    public string Name { get; set; }
}

public class Source : IBaseEditModel
{
    public string Name { get; set; }
}

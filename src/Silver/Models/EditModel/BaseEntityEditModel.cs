/*
 * Models a base entity for editing: its name and a wrapped list of properties. Each property holds
 * a field name and Label and Input models from the business-entity namespace.
 */
using Silver.Models.EditModel.BusinessEntity;

namespace Silver.Models.EditModel;

public class BaseEntityEditModel : IBaseEditModel
{
    public string Name { get; set; }
    public Properties Properties { get; set; }
}

public class Properties
{
    public List<Property> Property { get; set; }
}

/// <summary>
/// A base entity's property.
/// </summary>
public class Property : IBaseEditModel
{
    public string BaseEntityPropertyName { get; set; }
    public Label Label { get; set; }
    public Input Input { get; set; }
}

/*
 * Holds named string parameters, singly or wrapped in a list, and a button style that is only a
 * name.
 */
using Silver.Models.EditModel;

namespace Silver.Models.SilverModels;

public class SilverParameter : IBaseEditModel
{
    public string Name { get; set; }
    public string Value { get; set; }
}

public class SilverParameters
{
    public List<SilverParameter> Parameters { get; set; }
}

public class SilverButtonStyle
{
    public string Name { get; set; }
}

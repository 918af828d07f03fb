namespace Silver.Models.EditModel;

/// <summary>
/// Marks the edit models that the search returns and the result components walk.
/// </summary>
public interface IBaseEditModel { }

/// <summary>
/// A property marked with it is never searched.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class IgnoreSearchAttribute : Attribute { }

public class Append : IBaseEditModel
{
    public string Name { get; set; }
    public string Value { get; set; }
}

public class BarcodeSettings : IBaseEditModel
{
    public string Name { get; set; }
}

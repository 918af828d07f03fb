/*
 * Models a named action input and its settings. Settings are read with System.Text.Json
 * polymorphism: the discriminator picks one of five derived classes. Only the text settings carry
 * data, which is a list of expression validations that each hold a value.
 */
using System.Text.Json.Serialization;

namespace Silver.Models.Actions;

public class InputActionParameter
{
    public string Name { get; set; }
    /// <summary>
    /// The declared type is the base class, so the JSON needs the discriminator to come back as a
    /// derived settings class. Without it, the value is read as a plain BaseInputSettings.
    /// </summary>
    public BaseInputSettings InputSettings { get; set; }
}

/// <summary>
/// An input's settings, read polymorphically by their type name.
/// </summary>
[JsonPolymorphic]
[JsonDerivedType(typeof(InputTextSettings), "InputTextSettings")]
[JsonDerivedType(typeof(InputNumericSettings), "InputNumericSettings")]
[JsonDerivedType(typeof(FileUploadInputSettings), "FileUploadInputSettings")]
[JsonDerivedType(typeof(DateInputSettings), "DateInputSettings")]
[JsonDerivedType(typeof(SourceBaseSettings), "SourceBaseSettings")]
public class BaseInputSettings { }

public class InputTextSettings : BaseInputSettings
{
    public List<ExpressionValidation> ExpressionValidations { get; set; }
}

public class ExpressionValidation
{
    public string Value { get; set; }
}

public class InputNumericSettings : BaseInputSettings { }

public class FileUploadInputSettings : BaseInputSettings { }

public class DateInputSettings : BaseInputSettings { }

public class SourceBaseSettings : BaseInputSettings { }

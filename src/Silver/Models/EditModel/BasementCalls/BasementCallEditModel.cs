namespace Silver.Models.EditModel.BasementCalls;

/// <summary>
/// A backend call.
/// </summary>
public class BasementCallEditModel : IBaseEditModel
{
    public string Name { get; set; }
}

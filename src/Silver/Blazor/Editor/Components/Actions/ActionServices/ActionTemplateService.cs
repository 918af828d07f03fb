namespace Silver.Blazor.Editor.Components.Actions.ActionServices;

/// <summary>
/// Injected into some action results but never called.
/// </summary>
public interface IActionTemplateService { }

public class ActionTemplateService : IActionTemplateService { }

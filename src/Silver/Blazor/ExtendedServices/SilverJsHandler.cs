namespace Silver.Blazor.ExtendedServices;

/// <summary>
/// Injected into the result links but never called.
/// </summary>
public interface ISilverJsHandler { }

public class SilverJsHandler : ISilverJsHandler { }

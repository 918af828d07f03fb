namespace Silver.Blazor.Editor.Data;

public interface IEditorAppState
{
    void AddSearchResult(Guid componentId);
}

/// <summary>
/// The editor's state: keeps the ids of the bold search result links.
/// </summary>
public class EditorAppState : IEditorAppState
{
    private readonly List<Guid> searchResults = new();

    public void AddSearchResult(Guid componentId) => searchResults.Add(componentId);
}

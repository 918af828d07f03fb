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
    public List<Guid> SearchResults { get; } = new();

    public void AddSearchResult(Guid componentId) => SearchResults.Add(componentId);
}

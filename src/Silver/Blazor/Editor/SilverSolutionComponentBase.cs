using Microsoft.AspNetCore.Components;
using Silver.Application;

namespace Silver.Blazor.Editor;

/// <summary>
/// Base of the search result components: the opened solution reaches them as a cascading value.
/// </summary>
public class SilverSolutionComponentBase : ComponentBase
{
    [CascadingParameter]
    public SilverSolution Solution { get; set; }
}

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

    /// <summary>
    /// A child reports a link while it renders, after this component has drawn its header, so a
    /// change of the flag renders this component again.
    /// </summary>
    protected void SetAndRender(ref bool flag, bool value)
    {
        if (flag == value)
            return;
        flag = value;
        StateHasChanged();
    }
}

/*
 * Renders only a fixed heading with the component's own name; it reads no parameters, cascading
 * values or search state, so every render produces identical markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Services.EditorServices;
using Silver.Blazor.Editor.Services;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Components.Solution.SearchComponents;


namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.BSEListSearchResult
{
    public class BSELisQuerySearchResult : SilverSolutionComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>BSELisQuerySearchResult</h3>");
        }
    }
}

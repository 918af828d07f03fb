using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Components.Shared.Base;
using Silver.Blazor.Editor.Component.Shared.Button.PopupButton;
using Silver.Blazor.Editor.Shared.Actions;
using Silver.Blazor.Editor.Solution.DFPComponents.Common.PropertyGroup;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Services.EditorServices;
using Silver.Blazor.Editor.Services;
using Silver.Blazor.Editor.Solution.SearchComponents.BusinessEntities.Query;
using Silver.Blazor.Editor.Component.Shared.Button.CommonButton;
using Silver.Blazor.Editor.Components.Shared.Base.Dialog.ConfirmDialog;
using Silver.Blazor.Editor.Components.Shared.Base.Message.DialogMessage;
using Silver.Blazor.Editor.Services.EditorServices;
using Silver.Configuration.PathResolver;
using Silver.Blazor.Editor.Models;
using Silver.Models.Common.Enum;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BusinessEntities;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BusinessEntities.ListResults;
using Silver.Blazor.Editor.Components.Solution.SearchComponents;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.BusinessEntities.Query;


namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.BSEListSearchResult
{
    /// <summary>
    /// Renders only a fixed heading with the class name and takes no parameters, so it never looks
    /// at the search term.
    /// </summary>
    public class BSELisQuerySearchResult : SilverSolutionComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>BSELisQuerySearchResult</h3>");
        }
    }
}

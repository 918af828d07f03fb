/*
 * Finds every public property of a model whose current value is a SilverParameter and renders a
 * GenericL1SearchResultComponent for each one, titled with the property name. The model is
 * BaseEditModel by default, or ObjectModel when IsBaseEditModel is false and ObjectModel is set;
 * with neither, nothing renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Models.SilverModels;
using System.Reflection;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents;

public class SilverParameterSearchResult : SilverSolutionComponentBase
{
    [CascadingParameter(Name = "SearchTerm")]
    public string SearchTerm { get; set; }
    [CascadingParameter(Name = "SearchViewModel")]
    public SearchViewModel SearchViewModel { get; set; }

    [Parameter]
    public string[] UrlSegments { get; set; }
    [Parameter]
    public Silver.Models.EditModel.IBaseEditModel BaseEditModel { get; set; }
    [Parameter]
    public int Depth { get; set; }
    [Parameter]
    public Action<bool> ComponentHasLink { get; set; }
    [Parameter]
    public bool IsAction { get; set; } = false;
    [Parameter]
    public object ObjectModel { get; set; }
    [Parameter]
    public bool IsBaseEditModel { get; set; } = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The ObjectModel branch starts its sequence numbers at 7, so its frames (7–13) never
        // share numbers with the BaseEditModel branch (0–6) during render diffing.
        if (IsBaseEditModel)
            RenderParameterProperties(builder, BaseEditModel, 0);
        else if (ObjectModel != null)
            RenderParameterProperties(builder, ObjectModel, 7);
    }

    private void RenderParameterProperties(RenderTreeBuilder builder, object model, int sequence)
    {
        PropertyInfo[] properties = model.GetType().GetProperties();
        foreach (var property in properties)
        {
            // The type pattern skips null values and any value that is not a SilverParameter, so
            // only properties holding a parameter produce a child.
            if (property.GetValue(model) is not SilverParameter parameter)
                continue;

            // Sequence numbers repeat on each loop pass, which is how Blazor expects content
            // emitted inside a loop.
            builder.OpenComponent<GenericL1SearchResultComponent>(sequence);
            builder.AddComponentParameter(sequence + 1, "SearchTitleText", property.Name);
            builder.AddComponentParameter(sequence + 2, "ComponentHasLink", new Action<bool>(variable => ComponentHasLink.Invoke(variable)));
            builder.AddComponentParameter(sequence + 3, "IsAction", IsAction);
            builder.AddComponentParameter(sequence + 4, "BaseEditModel", parameter);
            builder.AddComponentParameter(sequence + 5, "UrlSegments", UrlSegments);
            builder.AddComponentParameter(sequence + 6, "Depth", Depth);
            builder.CloseComponent();
        }
    }
}

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Data;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.EditModel.Lookup;
using Silver.Services.EditorServices;
using System.Reflection;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents
{
    /// <summary>
    /// Generic search section: shows a title and, for each public property of the given model, a
    /// child link component that renders only string values matching the term.
    /// </summary>
    public class GenericL1SearchResultComponent : SilverSolutionComponentBase
    {
        [Inject] private IUISearchService uiSearchService { get; set; }
        [Inject] private ISearchEditService searchService { get; set; }

        /// <summary>
        /// Title of component
        /// </summary>
        [Parameter] public string SearchTitleText { get; set; }

        /// <summary>
        /// Url segment for router link
        /// </summary>
        [Parameter] public string[] UrlSegments { get; set; }


        /// <summary>
        /// if the edit model has string or other types.
        /// IAction and IBaseEditModel has properties of string.
        /// ILookup has property of either string or object.
        /// </summary>
        [Parameter] public bool IsBaseEditModel { get; set; } = true;

        /// <summary>
        /// changing the color of the attribute value depending on whether it is a class 
        /// </summary>
        [Parameter] public bool SearchClass { get; set; } = false;

        [CascadingParameter(Name = "SearchTerm")] public string SearchTerm { get; set; }
        [CascadingParameter(Name = "SearchViewModel")] public SearchViewModel SearchViewModel { get; set; }

        /// <summary>
        /// if base edit model has a value, this component renders the values using reflection
        /// </summary>
        [Parameter] public IBaseEditModel BaseEditModel { get; set; } = null;

        /// <summary>
        /// method gets called after this function check if the properties of actaul model are string or not. If it contains a string value, then calling back
        /// to parent component to change parent class visibility. Only component with link as a parent should show.
        /// </summary>
        [Parameter]
        public Action<bool> ComponentHasLink { get; set; }

        /// <summary>
        /// generic object, which basically uses reflection in order to go thriugh properties of model. 
        /// More often, this variable has model that has value of object or other complex objects
        /// </summary>
        [Parameter] public object ObjectModel { get; set; } = null;

        /// <summary>
        /// giving more space for model to render, trying to identify weir model by reseting padding-left css value
        /// </summary>
        [Parameter] public int Depth { get; set; } = 1;

        /// <summary>
        /// sometimes we want to generate a graph editor router link instead of the editor router link.
        /// This property gives us that option, to use different link
        /// </summary>
        [Parameter] public bool IsAction { get; set; } = false;


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if(ShouldRenderComponent()) {
                builder.OpenElement(0, "div");
                // Each depth level indents by 15px, so depth 2 gives 30px; the label box below
                // uses the same amount as margin.
                builder.AddAttribute(1, "style", $"padding-left:{Depth * 15}px");
                // With no title the title div is hidden, and the label box below also drops its
                // border.
                builder.AddAttribute(2, "class", string.IsNullOrEmpty(SearchTitleText) ? "d-none" : "");
                builder.AddContent(3, SearchTitleText);
                builder.CloseElement();
                builder.AddMarkupContent(4, "\n    ");

                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "search-label " + (string.IsNullOrEmpty(SearchTitleText) ? "" : "border"));
                builder.AddAttribute(7, "style", $"margin-left:{Depth * 15}px");
                // When IsBaseEditModel is true, BaseEditModel is walked and ObjectModel is
                // ignored, even if ObjectModel is set.
                if(IsBaseEditModel) {
                    // Every public property gets a child component; the child itself skips any
                    // property that is not a string or does not match.
                    foreach(var property in BaseEditModel.GetType().GetProperties()) {
                        builder.OpenComponent<GenericSearchResultLinkComponent>(8);
                        builder.AddComponentParameter(9, "BaseEditModel", BaseEditModel);
                        builder.AddComponentParameter(10, "PropertyInfo", property);
                        builder.AddComponentParameter(11, "Depth", Depth);
                        builder.AddComponentParameter(12, "IsAction", IsAction);
                        builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(14, "IsBaseEditModel", IsBaseEditModel);
                        builder.CloseComponent();
                    }
                }
                else if(ObjectModel != null) {
                    foreach(var property in ObjectModel.GetType().GetProperties()) {
                        builder.OpenComponent<GenericSearchResultLinkComponent>(15);
                        builder.AddComponentParameter(16, "IsBaseEditModel", IsBaseEditModel);
                        builder.AddComponentParameter(17, "ObjectModel", ObjectModel);
                        builder.AddComponentParameter(18, "PropertyInfo", property);
                        builder.AddComponentParameter(19, "Depth", Depth);
                        builder.AddComponentParameter(20, "IsAction", IsAction);
                        builder.AddComponentParameter(21, "UrlSegments", UrlSegments);
                        builder.CloseComponent();
                    }
                }
                builder.CloseElement();
            }
        }

        /// <summary>
        /// making sure that component check for bolding link and it contains at least property that has value.
        /// This code excludes any string attribute that is just a string and not bold
        /// </summary>
        /// <returns></returns>
        private bool ShouldRenderComponent()
        {
            var result = false;
            // it checks if it is our custom edit model
            if(IsBaseEditModel) {
                // Every render repeats the check and, on a match, calls the parent callback again.
                result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel<IBaseEditModel>(BaseEditModel, SearchViewModel, SearchTerm, SearchClass);
            }
            // otherwise it calls base generic model 
            else {
                result = !string.IsNullOrEmpty(SearchTerm) && ObjectModel != null && uiSearchService.CheckModel<object>(ObjectModel, SearchViewModel, SearchTerm, SearchClass);
            }

            // this calls back base on true value
            if(result) { ComponentHasLink.Invoke(result); }

            // give result to the main parent - if it false, it does not call parent callback method
            return result;
        }
    }
}

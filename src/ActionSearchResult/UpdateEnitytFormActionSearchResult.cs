/*
 * Renders a search hit for an update-entity-form action once the search service matches the
 * cascaded search term against it, notifying the parent through ComponentHasLink first. Below a
 * bold graph-editor link it nests three results: a base action result, a single parameter result
 * for the target when one is set, and a list result over the action's UpdateParameters. The list
 * result's callback also records its last report in the hasParameter field. That field is read
 * back as the HasParameter argument, so the argument carries whatever was reported before this
 * render began.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Services;
using Silver.Blazor.Editor.Models;
using Silver.Models.Actions;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class UpdateEnitytFormActionSearchResult : SilverSolutionComponentBase
    {
        /// <summary>
        /// A null action renders nothing; otherwise its UpdateParameters are handed straight to the
        /// list result.
        /// </summary>
        [Parameter] public UpdateEntityFormAction UpdateEntityFormAction { get; set; } = default!;
        [Parameter] public string[] UrlSegments { get; set; } = default!;
        [Parameter] public string SearchTitleText { get; set; } = default!;
        [Parameter] public Action<bool> ComponentHasLink { get; set; } = default!;
        [CascadingParameter(Name = "SearchTerm")] public string SearchTerm { get; set; } = default!;
        [CascadingParameter(Name = "SearchViewModel")] public SearchViewModel SearchViewModel { get; set; } = default!;
        [Parameter] public bool IsVisible { get; set; }
        [Parameter] public int Depth { get; set; }
        [Inject] private IUISearchService uiSearchService { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (ShouldRenderComponent())
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

                builder.OpenElement(2, "div");
                builder.OpenComponent<MatchResultLink>(3);
                builder.AddComponentParameter(4, "IsBold", true);
                builder.AddComponentParameter(5, "Href", GenerateLink());
                builder.AddComponentParameter(6, "Text", SearchTitleText);
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(7, "\n        ");
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "search-group");

                // The base action result takes the action through its Action parameter rather than
                // BaseEditModel.
                builder.OpenComponent<ActionBaseModelSerachResult>(10);
                builder.AddComponentParameter(11, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink.Invoke(val)));
                builder.AddComponentParameter(12, "Action", UpdateEntityFormAction);
                builder.AddComponentParameter(13, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.CloseComponent();

                // The target parameter result is skipped when TargetIdentifier is null. Its fixed
                // sequence numbers let Blazor's diffing add or drop the block cleanly.
                if (UpdateEntityFormAction.TargetIdentifier is not null)
                {
                    builder.OpenComponent<SilverParameterSearchResult>(15);
                    builder.AddComponentParameter(16, "BaseEditModel", UpdateEntityFormAction);
                    builder.AddComponentParameter(17, "ComponentHasLink", (Action<bool>)(val => ComponentHasLink.Invoke(val)));
                    builder.AddComponentParameter(18, "UrlSegments", UrlSegments);
                    builder.AddComponentParameter(19, "IsAction", true);
                    builder.AddComponentParameter(20, "Depth", Depth);
                    builder.CloseComponent();
                }

                builder.OpenComponent<SilverParametersSearchResult>(21);
                // Besides forwarding to the parent, this lambda stores the reported value, so a
                // false report clears hasParameter for the next render.
                builder.AddComponentParameter(22, "ComponentHasLink", (Action<bool>)(val => { ComponentHasLink.Invoke(val); hasParameter = val; }));
                builder.AddComponentParameter(23, "Depth", Depth);
                // Read when this tree is built, so a report made while the children render only
                // shows up on a later render.
                builder.AddComponentParameter(24, "HasParameter", hasParameter);
                builder.AddComponentParameter(25, "IsAction", true);
                builder.AddComponentParameter(26, "Parameters", UpdateEntityFormAction.UpdateParameters);
                builder.AddComponentParameter(27, "SearchTitleText", "UpdateForm Parameters:");
                builder.AddComponentParameter(28, "UrlSegments", UrlSegments);
                builder.CloseComponent();

                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (UpdateEntityFormAction is null)
            {
                return false;
            }

            // A null or empty search term returns false without a service call; a match also
            // triggers the parent callback below.
            var result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(UpdateEntityFormAction, SearchViewModel, SearchTerm, true);
            if (result)
            {
                ComponentHasLink.Invoke(result);
            }
            return result;
        }

        /// <summary>
        /// Uses the same route scheme as the other results. For example, ID 5 with ["forms"] gives
        /// "/grapheditor/5/forms". A null UrlSegments throws in the loop.
        /// </summary>
        private string GenerateLink()
        {
            var link = "";
            link += "/grapheditor/" + Solution.Configuration.ID.ToString();
            //Open submenus
            foreach (var segment in UrlSegments)
            {
                link += $"/{segment}";
            }
            return link;
        }

        /// <summary>
        /// Last value reported by the parameter list result; false until the first report.
        /// </summary>
        private bool hasParameter = false;
    }
}

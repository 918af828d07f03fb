/*
 * Builds the search form, runs a search when the button is clicked, and renders the results inside
 * three cascading values: the solution, the searched term and the options. Each input writes into
 * searchViewModel on change, but nothing is searched until Search copies the typed term into
 * searchedTerm, then refills results from the edit search service and actions from the action
 * search service. The result list renders only while searchedTerm is non-empty, and each model
 * goes to the result component for its runtime type.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Application;
using Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BasementCalls;
using Silver.Models.EditModel.BusinessEnitytList;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.EditModel.Controller;
using Silver.Models.EditModel.Lookup;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents;

/// <summary>
/// Takes a term with its options, searches the solution and renders one result component per
/// matching model and per matching action.
/// </summary>
[Route("/")]
public class SearchPage : ComponentBase
{
    /// <summary>
    /// These are the singletons registered in Program, so every circuit searches the same solution
    /// object.
    /// </summary>
    [Inject] private SilverSolution solution { get; set; }
    [Inject] private ISearchEditService searchService { get; set; }
    [Inject] private IActionSearchService actionSearchService { get; set; }

    private readonly SearchViewModel searchViewModel = new();
    /// <summary>
    /// Holds the term of the last search apart from the input's live value, so the cascaded term
    /// follows what was searched rather than what is being typed.
    /// </summary>
    private string searchedTerm;
    private List<IBaseEditModel> results = new();
    private List<IAction> actions = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "m-3");
        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "class", "form-control mb-2");
        builder.AddAttribute(4, "placeholder", "Search");
        builder.AddAttribute(5, "value", searchViewModel.SearchTerm);
        // The binder fires on change, when the field loses focus or Enter is pressed, so typing
        // alone does not re-render the page.
        builder.AddAttribute(6, "onchange", EventCallback.Factory.CreateBinder(this, value => searchViewModel.SearchTerm = value, searchViewModel.SearchTerm));
        builder.CloseElement();
        RenderCheckBox(builder, 7, nameof(SearchViewModel.MatchCase), searchViewModel.MatchCase, value => searchViewModel.MatchCase = value);
        RenderCheckBox(builder, 8, nameof(SearchViewModel.MatchWhole), searchViewModel.MatchWhole, value => searchViewModel.MatchWhole = value);
        RenderCheckBox(builder, 9, nameof(SearchViewModel.IncludeBase), searchViewModel.IncludeBase, value => searchViewModel.IncludeBase = value);
        RenderCheckBox(builder, 10, nameof(SearchViewModel.IncludeBusiness), searchViewModel.IncludeBusiness, value => searchViewModel.IncludeBusiness = value);
        RenderCheckBox(builder, 11, nameof(SearchViewModel.IncludeController), searchViewModel.IncludeController, value => searchViewModel.IncludeController = value);
        RenderCheckBox(builder, 12, nameof(SearchViewModel.IncludeLookup), searchViewModel.IncludeLookup, value => searchViewModel.IncludeLookup = value);
        RenderCheckBox(builder, 13, nameof(SearchViewModel.IncludeBasement), searchViewModel.IncludeBasement, value => searchViewModel.IncludeBasement = value);
        RenderCheckBox(builder, 14, nameof(SearchViewModel.IsFunctional), searchViewModel.IsFunctional, value => searchViewModel.IsFunctional = value);
        builder.OpenElement(15, "input");
        builder.AddAttribute(16, "class", "form-control my-2");
        builder.AddAttribute(17, "placeholder", nameof(SearchViewModel.FunctionalSearchFieldName));
        builder.AddAttribute(18, "value", searchViewModel.FunctionalSearchFieldName);
        builder.AddAttribute(19, "onchange", EventCallback.Factory.CreateBinder(this, value => searchViewModel.FunctionalSearchFieldName = value, searchViewModel.FunctionalSearchFieldName));
        builder.CloseElement();
        builder.OpenElement(20, "button");
        builder.AddAttribute(21, "class", "btn btn-primary");
        // After Search returns, the callback renders this page again with the new lists.
        builder.AddAttribute(22, "onclick", EventCallback.Factory.Create(this, Search));
        builder.AddContent(23, "Search");
        builder.CloseElement();
        builder.CloseElement();

        // Until a non-empty term has been searched, only the form is shown.
        if (string.IsNullOrEmpty(searchedTerm))
            return;
        builder.OpenComponent<CascadingValue<SilverSolution>>(24);
        // This cascade is unnamed, so it matches by type and reaches the Solution parameter of
        // SilverSolutionComponentBase.
        builder.AddComponentParameter(25, "Value", solution);
        builder.AddComponentParameter(26, "ChildContent", (RenderFragment)(termBuilder =>
        {
            termBuilder.OpenComponent<CascadingValue<string>>(0);
            // Named cascades are matched by name, so result components must use SearchTerm and
            // SearchViewModel as their parameter names.
            termBuilder.AddComponentParameter(1, "Name", "SearchTerm");
            termBuilder.AddComponentParameter(2, "Value", searchedTerm);
            termBuilder.AddComponentParameter(3, "ChildContent", (RenderFragment)(modelBuilder =>
            {
                modelBuilder.OpenComponent<CascadingValue<SearchViewModel>>(0);
                modelBuilder.AddComponentParameter(1, "Name", "SearchViewModel");
                modelBuilder.AddComponentParameter(2, "Value", searchViewModel);
                modelBuilder.AddComponentParameter(3, "ChildContent", (RenderFragment)RenderResults);
                modelBuilder.CloseComponent();
            }));
            termBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderResults(RenderTreeBuilder builder)
    {
        foreach (var result in results)
        {
            // A result of any other type is skipped and renders nothing.
            switch (result)
            {
                case BaseEntityEditModel baseEntity:
                    RenderResult<BaseEntitySearchResult>(builder, 0, "BaseEntityEditModel", baseEntity);
                    break;
                case BusinessEntityEditModel businessEntity:
                    RenderResult<BusinessEntitySearchResult>(builder, 1, "BusinessEntityEditModel", businessEntity);
                    break;
                case BusinessEntityListEditModel businessEntityList:
                    RenderResult<BusinessEntityListSearchResult>(builder, 2, "BusinessEntityListEditModel", businessEntityList);
                    break;
                case BusinessControllerEditModel controller:
                    // The controller component takes its model under the parameter name SBC, while
                    // the others use their type name.
                    RenderResult<BusinessControllerSearchResult>(builder, 3, "SBC", controller);
                    break;
                case LookUpEditModel lookup:
                    RenderResult<LookupSearchResult>(builder, 4, "LookUpEditModel", lookup);
                    break;
                case BasementCallEditModel basementCall:
                    RenderResult<BCallSearchResult>(builder, 5, "BasementCallEditModel", basementCall);
                    break;
            }
        }
        // Actions come after all models, in the order the action search added them.
        foreach (var action in actions)
            RenderResult<ActionSearchResult.ActionSearchResult>(builder, 6, "Action", action);
    }

    /// <summary>
    /// A region gives each call its own sequence numbering, so the inner numbers 0 and 1 can repeat
    /// across loop items and result kinds.
    /// </summary>
    private static void RenderResult<TComponent>(RenderTreeBuilder builder, int sequence, string parameterName, object model)
        where TComponent : IComponent
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TComponent>(0);
        // Keyed by its model, each result component keeps its own toggle state.
        builder.SetKey(model);
        builder.AddComponentParameter(1, parameterName, model);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderCheckBox(RenderTreeBuilder builder, int sequence, string label, bool value, Action<bool> setValue)
    {
        // Each checkbox sits in its own region, so the label, input and text can reuse sequences 0
        // to 8 for every option.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "label");
        builder.AddAttribute(1, "class", "mr-3");
        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "type", "checkbox");
        builder.AddAttribute(4, "class", "mr-1");
        builder.AddAttribute(5, "name", label);
        builder.AddAttribute(6, "checked", value);
        // The binder converts the checkbox's checked state to a bool and passes it to setValue;
        // the label also serves as the input's name.
        builder.AddAttribute(7, "onchange", EventCallback.Factory.CreateBinder(this, setValue, value));
        builder.CloseElement();
        builder.AddContent(8, label);
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void Search()
    {
        searchedTerm = searchViewModel.SearchTerm;
        // Both lists are cleared first, so an empty term also removes the previous results.
        results = new();
        actions = new();
        if (string.IsNullOrEmpty(searchedTerm))
            return;

        // When CheckFields returns true, every kind is searched; otherwise SearchCustom gets the
        // two match options and the five include flags.
        results = (searchViewModel.CheckFields()
            ? searchService.SearchAll(solution, searchedTerm)
            : searchService.SearchCustom(solution, searchedTerm, searchViewModel.MatchCase, searchViewModel.MatchWhole, searchViewModel.IncludeBase, searchViewModel.IncludeBusiness, searchViewModel.IncludeController, searchViewModel.IncludeLookup, searchViewModel.IncludeBasement)).ToList();
        // Only MatchCase and MatchWhole reach the action search, so the include flags never filter
        // actions. GetSearchedAction receives the list by reference, so it can add to it or
        // replace it.
        foreach (IAction action in actionSearchService.SearchActionCustom(solution, searchedTerm, searchViewModel.MatchCase, searchViewModel.MatchWhole))
            actionSearchService.GetSearchedAction(action, ref actions, searchedTerm, searchViewModel.MatchCase, searchViewModel.MatchWhole);
    }
}

/*
 * Tests the search services directly, built from the program's own service registration with a
 * given solution or the example one. They cover deep search of a model, SearchAll and SearchCustom
 * with each include flag, and terms prefixed with a property name. They also cover case and
 * whole-value matching, action search through main actions and their chains, finding a chained
 * action's main action, and the UI helpers that check a model or decide bolding.
 */
using Microsoft.Extensions.DependencyInjection;
using Silver.Application;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.EditModel;
using Silver.Models.EditModel.Controller;
using Silver.Services.EditorServices;
using static Silver.Blazor.Editor.Tests.Searching;

namespace Silver.Blazor.Editor.Tests;

public class SearchServiceTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so a test that changes this example does not
    /// affect the others.
    /// </summary>
    private readonly SilverSolution example = Example();

    private T Service<T>(SilverSolution solution = null)
    {
        var services = new ServiceCollection();
        // Registers the services as the program does and hands in the solution. Each call builds a
        // new provider, so each call gets separate service instances.
        Program.AddServices(services, solution ?? example);
        return services.BuildServiceProvider().GetRequiredService<T>();
    }

    /// <summary>
    /// Compares results by their runtime type names, which checks the kinds and their order but not
    /// which entries they are.
    /// </summary>
    private List<string> Kinds(IEnumerable<IBaseEditModel> models) => models.Select(model => model.GetType().Name).ToList();

    [Fact]
    public void SearchInDept_finds_a_term_in_a_base_entity_property_label()
    {
        // Casts to the concrete class to reach SearchInDept, which ISearchEditService does not
        // declare.
        var service = (SearchEditServiceDev)Service<ISearchEditService>();
        var order = example.Configuration.BaseEntities[0];

        // "/orders/number" sits in the label of the first base entity's first property. The deep
        // search must therefore go from Properties through Property down to Label.
        Assert.True(service.SearchInDept(order, "/orders/number", false, false));
        Assert.False(service.SearchInDept(order, "Invoice", false, false));
    }

    [Fact]
    public void SearchAll_finds_every_kind_and_each_Include_flag_off_drops_its_kind()
    {
        var service = Service<ISearchEditService>();
        // Every flag defaults to true, so each call switches off exactly one kind.
        List<string> Without(bool includeBase = true, bool includeBusiness = true, bool includeController = true, bool includeLookup = true, bool includeBasement = true) =>
            Kinds(service.SearchCustom(example, "Order", false, false, includeBase, includeBusiness, includeController, includeLookup, includeBasement));

        var all = new List<string> { "BaseEntityEditModel", "BusinessEntityEditModel", "BusinessEntityListEditModel", "BusinessControllerEditModel", "LookUpEditModel", "BasementCallEditModel" };
        // SearchAll returns the kinds in this fixed order, and SilverBusinessEntityEditModel is
        // not among them.
        Assert.Equal(all, Kinds(service.SearchAll(example, "Order")));
        Assert.Equal(all.Except(new[] { "BaseEntityEditModel" }), Without(includeBase: false));
        // Switching off includeBusiness drops both the business entities and their lists.
        Assert.Equal(all.Except(new[] { "BusinessEntityEditModel", "BusinessEntityListEditModel" }), Without(includeBusiness: false));
        Assert.Equal(all.Except(new[] { "BusinessControllerEditModel" }), Without(includeController: false));
        Assert.Equal(all.Except(new[] { "LookUpEditModel" }), Without(includeLookup: false));
        Assert.Equal(all.Except(new[] { "BasementCallEditModel" }), Without(includeBasement: false));
    }

    [Fact]
    public void A_list_is_searched_only_under_the_business_entity_it_names()
    {
        // LooseRows names a business entity that does not exist, so it must not be found even
        // though its name contains "Rows".
        var solution = Solution("""
            { "BusinessEntities": [ { "Name": "Card" } ],
              "BusinessEntityLists": [ { "Name": "CardRows", "BusinessEntityName": "Card" }, { "Name": "LooseRows", "BusinessEntityName": "Gone" } ] }
            """);

        var found = Service<ISearchEditService>(solution).SearchAll(solution, "Rows");

        Assert.Equal("CardRows", Assert.Single(found.OfType<Silver.Models.EditModel.BusinessEnitytList.BusinessEntityListEditModel>()).Name);
    }

    [Fact]
    public void A_property_value_term_matches_only_that_property()
    {
        // "name:sync" limits the match to Name and ignores case. "Value:sync" names a property
        // that does not match. "BasementCall:Import" still finds the call whose name holds that
        // text.
        var solution = Solution("""{ "BasementCalls": [ { "Name": "Sync" }, { "Name": "BasementCall:Import" } ] }""");
        var service = Service<ISearchEditService>(solution);

        Assert.Equal("Sync", ((Silver.Models.EditModel.BasementCalls.BasementCallEditModel)Assert.Single(service.SearchAll(solution, "name:sync"))).Name);
        Assert.Empty(service.SearchAll(solution, "Value:sync"));
        Assert.Single(service.SearchAll(solution, "BasementCall:Import"));
    }

    [Fact]
    public void Every_deep_search_compares_a_number_value()
    {
        // An anonymous object with an int property: each deep search must match the number 3
        // against the term "3".
        var model = new { Name = "Retry", Count = 3 };
        // Casts to the concrete class to reach SearchInDept and ActionDeepSearch.
        var actions = (ActionSearchService)Service<IActionSearchService>();

        Assert.True(((SearchEditServiceDev)Service<ISearchEditService>()).SearchInDept(model, "3", false, false));
        Assert.True(actions.SearchInDept(model, "3", false, false));
        Assert.True(actions.ActionDeepSearch(model, "3", false, false));
    }

    [Fact]
    public void IsSearchMatch_honours_match_case_and_match_whole()
    {
        var service = Service<ISearchEditService>();

        // By default the match is a case-insensitive contains. Match case rejects "order" in "Save
        // Order", and match whole rejects a partial value. A leading space in the term does not
        // stop a whole match.
        Assert.True(service.IsSearchMatch("  Save Order ", "order", false, false));
        Assert.False(service.IsSearchMatch("Save Order", "order", true, false));
        Assert.False(service.IsSearchMatch("Save Order", "order", false, true));
        Assert.True(service.IsSearchMatch("Save Order", " save order", false, true));
        Assert.False(service.IsSearchMatch("Save Order", "save order", true, true));
    }

    [Fact]
    public void A_controller_carries_its_silver_business_entity_when_that_matches()
    {
        // Only controllers are included. The term OrderLineList is a linked list of the
        // controller's silver business entity, named OrderSilver.
        var controller = (BusinessControllerEditModel)Assert.Single(Service<ISearchEditService>().SearchCustom(example, "OrderLineList", includeController: true));

        Assert.Equal("OrderSilver", controller.SilverBusinessEntity.Name);
    }

    [Fact]
    public void Actions_are_found_through_their_main_action_then_within_its_chain()
    {
        var service = Service<IActionSearchService>();

        // Returns the main action a1 and not a3, where the term sits. GetSearchedAction then
        // collects the matching actions of a1's chain into the ref list.
        var main = (IAction)Assert.Single(service.SearchActionCustom(example, "OrderSaved"));
        var found = new List<IAction>();
        service.GetSearchedAction(main, ref found, "OrderSaved");

        Assert.Equal("a1", main.ActionId);
        Assert.Equal("a3", Assert.Single(found).ActionId);
        Assert.Empty(service.SearchActionCustom(example, "Invoice"));
        // Match case rejects a term in a different case. "ActionId:a3" limits the match to
        // ActionId, and "Name:a3" finds nothing because no Name holds a3.
        Assert.Empty(service.SearchActionCustom(example, "ordersaved", matchCase: true));
        Assert.Single(service.SearchActionCustom(example, "ActionId:a3"));
        Assert.Empty(service.SearchActionCustom(example, "Name:a3"));
    }

    [Fact]
    public void GetParentMainAction_names_the_main_action_of_a_chained_action()
    {
        var service = Service<IActionEditService>();

        Assert.Equal("a1", service.GetParentMainAction(example, "a3").ActionId);
        // A main action's own id returns null.
        Assert.Null(service.GetParentMainAction(example, "a1"));
    }

    [Fact]
    public void CheckModel_walks_nested_models_only_with_searchClass_and_in_functional_mode_only_the_named_property()
    {
        var service = Service<IUISearchService>();
        // The first property of the first base entity, whose label and input are nested models.
        var property = example.Configuration.BaseEntities[0].Properties.Property[0];
        var options = new SearchViewModel();

        // "/ORDERS" matches the nested label value despite its case. With searchClass false,
        // nested models are not walked and the same term fails.
        Assert.True(service.CheckModel(property, options, "/ORDERS"));
        Assert.False(service.CheckModel(property, options, "/orders", searchClass: false));
        options.IsFunctional = true;
        // In functional mode only properties called Name are compared. The label URL no longer
        // matches, but the input's Name, which contains NumberInput, does.
        options.FunctionalSearchFieldName = "Name";
        Assert.False(service.CheckModel(property, options, "/orders"));
        Assert.True(service.CheckModel(property, options, "NumberInput"));
    }

    [Fact]
    public void DoesValueExist_ignores_the_options_while_IsBold_honours_them()
    {
        var service = Service<IUISearchService>();
        var options = new SearchViewModel { MatchCase = true };

        // DoesValueExist finds "total" in "OrderTotal" even though MatchCase is set.
        Assert.True(service.DoesValueExist("OrderTotal", options, "total"));
        Assert.False(service.IsBold("OrderTotal", options, "total"));
        Assert.True(service.IsBold("OrderTotal", options, "Total"));
        // With MatchWhole also set, "Total" is only part of the value, so it is not bolded. An
        // empty value with an empty term is not bold either.
        options.MatchWhole = true;
        Assert.False(service.IsBold("OrderTotal", options, "Total"));
        Assert.False(service.IsBold("", options, ""));
    }
}

/*
 * Drives the search page through bUnit on the example solution and checks what it renders. The
 * tests cover links for every kind of model and action, and clearing all include options. They
 * also cover an empty term, the collapse toggle, match-case bolding, functional search limited to
 * one named property, and a property without a label.
 */
using Bunit;
using static Silver.Blazor.Editor.Tests.Searching;

namespace Silver.Blazor.Editor.Tests;

public class SearchPageTests : BunitContext
{
    [Fact]
    public void A_term_shows_every_kind_with_its_nested_links()
    {
        // The example uses "Order" in names across every kind, so one search reaches all of them.
        var links = this.Search(Example(), "Order").Links();

        // Assert.Subset takes the page's links as the superset, so each listed link must be
        // present and extra links are allowed. Editor links follow /Editor/{solution
        // ID}/{section}/{name}/…, and action links follow /grapheditor/{ID}/{main action
        // id}/{action id}.
        Assert.Subset(links.ToHashSet(), new HashSet<string>
        {
            "/Editor/7/BaseEntities/Order",
            "/Editor/7/BaseEntities/Order/Properties/OrderNumber",
            "/Editor/7/BaseEntities/Order/Properties/OrderNumber/Label",
            "/Editor/7/BaseEntities/Order/Properties/OrderNumber/Input",
            "/Editor/7/BusinessEntities/OrderCard",
            "/Editor/7/BusinessEntities/OrderCard/Attributes&Composition",
            "/Editor/7/BusinessEntities/OrderCard/Properties/OrderNumber/Label",
            "/Editor/7/BusinessEntities/OrderCard/Security/Prechecks",
            "/Editor/7/BusinessEntities/OrderCard/Security/Filters",
            "/Editor/7/BusinessEntities/OrderCard/Security/Exceptions",
            "/Editor/7/BusinessEntities/OrderCard/List",
            "/Editor/7/BusinessEntities/OrderCard/List/OrderList/Attributes",
            "/Editor/7/BusinessEntities/OrderCard/List/OrderList/QueryExtensions",
            "/Editor/7/BusinessControllers/OrderController",
            "/Editor/7/BusinessControllers/OrderController/SilverBusinessEntity",
            "/Editor/7/BusinessControllers/OrderController/LinkedLists/OrderLineList",
            "/Editor/7/BusinessControllers/OrderController/SubController/OrderLines",
            "/Editor/7/BusinessControllers/OrderController/Kanban",
            "/Editor/7/Lookups/OrderStatus",
            "/Editor/7/Lookups/OrderStatus/Properties",
            "/Editor/7/BasementCalls/SyncOrders",
            "/Editor/7/actions",
            "/grapheditor/7/a1/a1",
            "/grapheditor/7/a1/a2",
            "/grapheditor/7/a1/a3",
        });
    }

    [Fact]
    public void Every_option_off_searches_everything()
    {
        var page = this.Search(Example(), "Order");
        var everyKind = page.Links();
        // With all five include options switched off, a new search must give exactly the links of
        // the first search.
        foreach (var option in new[] { "IncludeBase", "IncludeBusiness", "IncludeController", "IncludeLookup", "IncludeBasement" })
            page.Find($"input[name={option}]").Change(false);

        Assert.Equal(everyKind, page.Search("Order").Links());
    }

    [Fact]
    public void An_empty_term_shows_nothing()
    {
        var page = this.Search(Example(), "Order");

        // Searching for "" after a search leaves no result on the page, so it does not match
        // everything.
        Assert.Empty(page.Search("").FindAll(".search-result"));
    }

    [Fact]
    public void The_toggle_collapses_and_expands_a_result()
    {
        var page = this.Search(Example(), "Order");
        // A child reports its link after the header is drawn; every header then shows its toggle.
        Assert.All(page.FindAll("div[style='cursor: pointer;']"), toggle => Assert.Contains("visible", toggle.ClassList));
        // Narrows the page to a term taken from the example's input name.
        page.Search("OrderNumberInput");
        // Read again on each call, because each click re-renders the details element.
        string Details() => page.Find(".search-result > .search-property").ClassName;

        var toggle = page.Find(".search-result .visible");
        Assert.Contains("d-flex", Details());
        // A click hides the details with d-none and switches the icon to a plus square, and a
        // second click brings back d-flex.
        toggle.Click();
        Assert.Contains("d-none", Details());
        Assert.NotNull(page.Find(".fa-plus-square"));
        page.Find(".search-result .visible").Click();
        Assert.Contains("d-flex", Details());
    }

    [Fact]
    public void Match_case_bolds_only_values_of_that_case()
    {
        var page = this.Open(Example());
        // Match case is set before the search so that the search uses it.
        page.Find("input[name=MatchCase]").Change(true);
        page.Search("order");

        // With match case on, "order" is not bolded in the name "Order" but is bolded in the value
        // "/orders/number".
        Assert.DoesNotContain("font-weight-bold", page.Find("a[href='/Editor/7/BaseEntities/Order']").ClassName);
        Assert.Contains("font-weight-bold", page.FindAll("a").First(link => link.TextContent == "/orders/number").ClassName);
    }

    [Fact]
    public void Functional_search_shows_only_the_named_property()
    {
        var page = this.Open(Example());
        page.Find("input[name=IsFunctional]").Change(true);
        // Only NavigationUrl is compared, so "number" matches the label URL but not the input name
        // OrderNumberInput.
        page.Find("input[placeholder=FunctionalSearchFieldName]").Change("NavigationUrl");
        page.Search("number");

        Assert.Contains("/orders/number", page.Markup);
        Assert.DoesNotContain("OrderNumberInput", page.Markup);
    }

    [Fact]
    public void A_business_entity_with_a_property_without_a_label_renders()
    {
        // The property has no Label, so rendering must cope with a null Label. The solution has no
        // ID, so the link carries 0.
        var solution = Solution("""{ "BusinessEntities": [ { "Name": "Card", "BaseEntity": [ { "Name": "Base", "Property": [ { "BaseEntityPropertyName": "Customer" } ] } ] } ] }""");

        Assert.Contains("/Editor/0/BusinessEntities/Card", this.Search(solution, "Card").Links());
    }
}

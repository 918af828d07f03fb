/*
 * Renders search results for actions with bUnit and checks what each action kind shows. Solutions
 * are built either by reflection, with one instance of every type registered on IAction and its
 * lists filled, or from JSON through the shared Solution helper. The later tests check that a
 * match deep in a list, in a nested action or in a constraint still shows under its section.
 */
using System.Reflection;
using System.Text.Json.Serialization;
using Bunit;
using Silver.Application;
using Silver.Models.Actions;
using Silver.Models.SilverModels;
using static Silver.Blazor.Editor.Tests.Searching;

namespace Silver.Blazor.Editor.Tests;

public class ActionResultTests : BunitContext
{
    [Fact]
    public void Every_action_kind_shows_its_title_and_its_details()
    {
        // Reads the JsonDerivedType attributes on IAction, so a kind added there is tested without
        // editing this test. The titles are compared in this list's order.
        var kinds = typeof(IAction).GetCustomAttributes<JsonDerivedTypeAttribute>().Select(kind => kind.DerivedType).ToList();
        var solution = new SilverSolution { Configuration = new SolutionConfiguration() };
        foreach (var kind in kinds)
        {
            // Each registered kind must derive from BaseAction and have a parameterless
            // constructor, or the cast or the creation throws. The loop below then fills every
            // generic property with a new instance. A SilverParameters property also gets an inner
            // Parameters list.
            var action = (BaseAction)Activator.CreateInstance(kind);
            // Every name contains "Order", so the search for that term matches each action.
            action.Name = "Order " + kind.Name;
            // Using the type name as the id makes the expected link /grapheditor/0/{Kind}/{Kind}.
            // A main action's link repeats its own id, and the solution sets no ID, so the link
            // carries 0.
            action.ActionId = kind.Name;
            // Lists are read without null checks, as the editor always writes them.
            foreach (var list in kind.GetProperties().Where(property => property.PropertyType.IsGenericType || property.PropertyType == typeof(SilverParameters)))
                list.SetValue(action, list.PropertyType == typeof(SilverParameters) ? new SilverParameters { Parameters = new() } : Activator.CreateInstance(list.PropertyType));
            // Each action is added as a main action at the top level of Actions.
            solution.Configuration.Actions.Add(action);
        }

        var page = this.Search(solution, "Order");

        // The titles are the anchors in each result's header row, and their text is the kind name,
        // not the action's Name.
        var titles = page.FindAll(".search-result > .d-flex a").Select(title => title.TextContent).ToList();
        Assert.Equal(kinds.Select(kind => kind.Name), titles);
        var links = page.Links();
        // EventAction is left out of the link check, so for that kind only its title is checked.
        foreach (var kind in kinds.Where(kind => kind != typeof(EventAction)))
            Assert.Contains($"/grapheditor/0/{kind.Name}/{kind.Name}", links);
    }

    [Fact]
    public void A_later_operator_of_a_number_variable_is_shown()
    {
        // There are two operators, so "Multiply" is found only if the search goes past the first
        // one.
        var solution = Solution("""
            { "Actions": [ { "$type": "SetVariableAction", "Name": "Calculate", "ActionId": "s1", "Items": [
              { "$type": "SetNumberVaribaleItem", "Name": "Total", "Operators": [ { "Name": "Add", "AdditionalInputs": [] }, { "Name": "Multiply", "AdditionalInputs": [] } ] } ] } ] }
            """);

        var markup = this.Search(solution, "Multiply").Markup;

        // The result shows the action kind, then the Number Variable and Operators sections that
        // lead to the match.
        Assert.Contains(">SetVariableAction</a>", markup);
        Assert.Contains(">Number Variable:</a>", markup);
        Assert.Contains(">Operators:</a>", markup);
    }

    [Fact]
    public void A_later_variable_meta_is_shown()
    {
        // The term sits in the second variable meta, so a search that looked only at the first
        // entry would miss it.
        var solution = Solution("""
            { "Actions": [ { "$type": "UserAction", "Name": "Save", "ActionId": "u1",
              "OutgoingCascadedVariablesMeta": [ { "Name": "First" }, { "Name": "OrderId" } ] } ] }
            """);

        var page = this.Search(solution, "OrderId");

        Assert.Contains("OutGoing Variable", page.Markup);
        Assert.Contains(page.FindAll("a"), link => link.TextContent == "OrderId");
    }

    [Fact]
    public void A_nested_action_variable_links_under_its_main_action()
    {
        // The ID 7 and the nested Action give the expected link /grapheditor/7/aUser/aCreate: the
        // solution ID, the main action's id, then the nested action's id.
        var solution = Solution("""
            { "ID": 7, "Actions": [ { "$type": "UserAction", "Name": "Save", "ActionId": "aUser", "Action":
              { "$type": "CreateEntityAction", "Name": "Create", "ActionId": "aCreate", "CreateParameters": { "Parameters": [] },
                "OutgoingCascadedVariablesMeta": [ { "Name": "First" }, { "Name": "Created", "Value": "zetaaCreateCasc1V" } ] } } ] }
            """);

        // The term is only the middle of the value, so a contains match is needed. The anchor text
        // is the whole value.
        var page = this.Search(solution, "aCreateCasc1V");

        Assert.Contains(page.FindAll("a"), link => link.TextContent == "zetaaCreateCasc1V" && link.GetAttribute("href") == "/grapheditor/7/aUser/aCreate");
    }

    [Fact]
    public void A_parse_parameter_constraint_is_shown_under_a_data_parser_action()
    {
        // The constraint sits two levels down, inside a constraint group of a parse parameter.
        var solution = Solution("""
            { "Actions": [ { "$type": "DataParserAction", "Name": "Parse", "ActionId": "d1", "ParseParameters": [
              { "Name": "Amount", "OrConstraint": [ { "Constraint": [ { "Name": "Positive", "Value": "Amount > 0" } ] } ] } ] } ] }
            """);

        var page = this.Search(solution, "Positive");

        Assert.Contains("Or Constraints:", page.Markup);
        Assert.Contains(page.FindAll("a"), link => link.TextContent == "Positive");
    }
}

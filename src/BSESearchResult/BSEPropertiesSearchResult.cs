/*
 * Renders the search hits found inside a business entity's properties, as a Blazor component built
 * by hand in BuildRenderTree. The section appears only when a search term is set and HasProperty
 * finds a match, either in a base entity's name or in one of its properties. Each matching
 * property then gets a linked row and a group of nested result components, one per property part.
 * CheckBEProp decides whether a property matches by asking the injected search service about each
 * part of the property in turn. Nested components report back through the BSEHasProperty callback,
 * and links are built from the solution's configuration ID plus URL segments.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.BSESearchResult
{
    public class BSEPropertiesSearchResult : SilverSolutionComponentBase
    {
        /// <summary>
        /// Search inputs arrive as cascading values by name; SearchTerm and SearchViewModel are
        /// passed unchanged to every service check, so the same match rules apply to the row test
        /// and to the bold highlighting.
        /// </summary>
        [CascadingParameter(Name = "SearchTerm")]
        public string SearchTerm { get; set; }
        [CascadingParameter(Name = "SearchViewModel")]
        public SearchViewModel SearchViewModel { get; set; }
        [CascadingParameter(Name = "BSE")]
        public BusinessEntityEditModel BusinessEntityEditModel { get; set; }


        /// <summary>
        /// Forwarded to every nested result component through a lambda, so it is only read when a
        /// child invokes it; it must be non-null by then.
        /// </summary>
        [Parameter]
        public Action<bool> BSEHasProperty { get; set; }
        [Parameter]
        public bool IsVisible { get; set; }
        [Parameter]
        public int Depth { get; set; }
        /// <summary>
        /// Appended to the editor base path by GenerateLink() and, with the property name and
        /// section added, by AddGenericResult; it must be non-null because both iterate it.
        /// </summary>
        [Parameter]
        public string[] UrlSegments { get; set; }
        [Parameter]
        public string SearchTitleText { get; set; }


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // An empty term renders nothing. HasProperty also returns true when only a base
            // entity's name matches, and in that case the header renders with no property rows
            // below it.
            if (!string.IsNullOrEmpty(SearchTerm) && HasProperty())
            {
                builder.OpenElement(0, "div");
                // IsVisible only swaps the Bootstrap display class, so hidden results stay in the
                // render tree.
                builder.AddAttribute(1, "class", "search-property " + (IsVisible ? "d-flex" : "d-none"));

                builder.OpenElement(2, "div");
                builder.OpenComponent<MatchResultLink>(3);
                builder.AddComponentParameter(4, "IsBold", true);
                builder.AddComponentParameter(5, "Href", GenerateLink());
                builder.AddComponentParameter(6, "Text", SearchTitleText);
                builder.CloseComponent();
                builder.CloseElement();

                // Walks every property of every base entity but renders only those that
                // CheckBEProp accepts, which is the same test HasProperty used to decide whether
                // to render at all.
                foreach (var be in BusinessEntityEditModel.BaseEntity)
                {
                    foreach (var prop in be.Property)
                    {
                        if (!CheckBEProp(prop))
                        {
                            continue;
                        }

                        builder.OpenElement(7, "div");
                        // Indent grows 15px per level: Depth 2 gives padding-left:30px.
                        builder.AddAttribute(8, "style", $"padding-left:{Depth * 15}px;margin-top:.5rem;");
                        builder.AddMarkupContent(9, "\n    Property Name\n    ");
                        builder.AddMarkupContent(10, "<span>&#8594;</span>\n    ");
                        builder.OpenComponent<MatchResultLink>(11);
                        // Links straight to the property, so entity Customer and property Name
                        // give /Editor/{ID}/BusinessEntities/Customer/Properties/Name; a null name
                        // becomes an empty segment.
                        builder.AddComponentParameter(12, "Href", GenerateLink(new[] { BusinessEntityEditModel.Name ?? "", "Properties", prop.BaseEntityPropertyName ?? "" }));
                        builder.AddComponentParameter(13, "IsBold", uiSearchService.IsBold(prop.BaseEntityPropertyName, SearchViewModel, SearchTerm));
                        builder.AddComponentParameter(14, "Text", prop.BaseEntityPropertyName);
                        builder.CloseComponent();
                        builder.CloseElement();

                        builder.OpenElement(16, "div");
                        builder.AddAttribute(17, "style", $"margin-left:{Depth * 15}px");
                        builder.AddAttribute(18, "class", "search-group");

                        // The property object itself is the model for the Attribute section. Each
                        // AddGenericResult call uses its start value through start+6, and the
                        // starts are 8 apart (19, 35, 43, 51, 59, 67), with the label component at
                        // 27–33. As a result no two call sites share a sequence number, which
                        // Blazor's diffing relies on.
                        AddGenericResult(builder, 19, prop, "Attribute:", prop?.BaseEntityPropertyName, "Attribute");

                        builder.OpenComponent<BSEPropertyLabelSearchResult>(27);
                        builder.AddComponentParameter(28, "Property", prop);
                        builder.AddComponentParameter(29, "PropertyHasLabel", new Action<bool>(val => BSEHasProperty(val)));
                        builder.AddComponentParameter(30, "Depth", Depth);
                        builder.AddComponentParameter(31, "IsVisible", IsVisible);
                        builder.AddComponentParameter(32, "SearchTitleText", "Label:");
                        // Label matches get their own component; unlike the generic sections, its
                        // URL segments are built here from the entity and property names rather
                        // than taken from UrlSegments.
                        builder.AddComponentParameter(33, "UrlSegments", new[] { "BusinessEntities", BusinessEntityEditModel.Name ?? "", "Properties", prop?.BaseEntityPropertyName ?? "", "Label" });
                        builder.CloseComponent();

                        AddGenericResult(builder, 35, prop.Input, "Input:", prop?.BaseEntityPropertyName, "Input");
                        AddGenericResult(builder, 43, prop.List, "List:", prop?.BaseEntityPropertyName, "List");
                        AddGenericResult(builder, 51, prop.Search, "Search:", prop?.BaseEntityPropertyName, "Search");
                        AddGenericResult(builder, 59, prop.Validators, "Validators:", prop?.BaseEntityPropertyName, "Validators");
                        AddGenericResult(builder, 67, prop.Source, "Source:", prop?.BaseEntityPropertyName, "Source");

                        builder.CloseElement();
                    }
                }

                builder.CloseElement();
            }
        }

        /// <summary>
        /// Emits one BSEGenericSearchResult for a property part, using sequence through sequence+6.
        /// Its URL is UrlSegments plus the property name and section, so [BusinessEntities,
        /// Customer] with Name and Input becomes [BusinessEntities, Customer, Name, Input].
        /// </summary>
        private void AddGenericResult(RenderTreeBuilder builder, int sequence, object model, string title, string propertyName, string section)
        {
            builder.OpenComponent<BSEGenericSearchResult>(sequence);
            builder.AddComponentParameter(sequence + 1, "BaseEditModel", model);
            builder.AddComponentParameter(sequence + 2, "ComponentHasLink", new Action<bool>(val => BSEHasProperty(val)));
            builder.AddComponentParameter(sequence + 3, "SearchTitleText", title);
            builder.AddComponentParameter(sequence + 4, "IsVisible", IsVisible);
            builder.AddComponentParameter(sequence + 5, "UrlSegments", UrlSegments.Concat(new[] { propertyName, section }).ToArray());
            builder.AddComponentParameter(sequence + 6, "Depth", Depth);
            builder.CloseComponent();
        }


        /// <summary>
        /// Builds the header link from UrlSegments under /Editor/{configuration ID}; segments
        /// BusinessEntities and Customer give /Editor/{ID}/BusinessEntities/Customer.
        /// </summary>
        private string GenerateLink()
        {
            string link = "";

            link += $"/Editor/{Solution.Configuration.ID}";

            foreach (var segment in UrlSegments)
            {
                link += $"/{segment}";
            }

            return link;
        }
        /// <summary>
        /// Works like the overload above but inserts BusinessEntities after the ID, so callers pass
        /// only the path below it.
        /// </summary>
        private string GenerateLink(string[] urlSegments)
        {
            string link = "";
            link += $"/Editor/{Solution.Configuration.ID}/BusinessEntities";
            foreach (var segment in urlSegments)
            {
                link += $"/{segment}";
            }


            return link;
        }
        /// <summary>
        /// By De Morgan, the negated AND of negations is an OR: the property matches if its name,
        /// attribute, label, input, list, search or validators match, or if its source does. The
        /// &amp;&amp; chain stops at the first part that matches, and the || then skips the source
        /// check, so later service calls are not made once one part hits.
        /// </summary>
        private bool CheckBEProp(Silver.Models.EditModel.BusinessEntity.Property prop)
        {
            if (
                !(!uiSearchService.DoesValueExist(prop.BaseEntityPropertyName, SearchViewModel, SearchTerm)
                && !PropHasAttribute(prop)
                && !PropHasLabel(prop)
                && !PropHasInput(prop)
                && !PropHasList(prop)
                && !PropHasSearch(prop)
                && !PropHasValidators(prop))
                || PropHasSource(prop)
                )
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Decides whether the whole section renders: true as soon as any base entity's name
        /// matches or any of its properties passes CheckBEProp, and false for an empty entity list
        /// or one with no matches.
        /// </summary>
        private bool HasProperty()
        {
            foreach (var be in BusinessEntityEditModel.BaseEntity)
            {
                var hasMatch = uiSearchService.DoesValueExist(be.Name, SearchViewModel, SearchTerm);
                if (hasMatch)
                {
                    {
                        return true;
                    }
                }

                foreach (var prop in be.Property)
                {
                    if (CheckBEProp(prop)) { return true; }

                }
            }

            return false;
        }


        /// <summary>
        /// Runs the same test as one pass of HasProperty's loop, for a single base entity.
        /// </summary>
        private bool BaseEntityHasSearchResult(BaseEntity be)
        {
            var hasMatch = uiSearchService.DoesValueExist(be.Name, SearchViewModel, SearchTerm);
            if (hasMatch)
            {

                return true;

            }
            foreach (var prop in be.Property)
            {
                if (CheckBEProp(prop)) { return true; }

            }



            return false;

        }

        /// <summary>
        /// Returns exactly what CheckBEProp returns.
        /// </summary>
        private bool PropertyHasSearchResult(Silver.Models.EditModel.BusinessEntity.Property prop)
        {
            if (CheckBEProp(prop)) { return true; }



            return false;
        }



        /// <summary>
        /// A match in the label's navigation URL is checked before the label model itself.
        /// </summary>
        private bool PropHasLabel(Silver.Models.EditModel.BusinessEntity.Property prop)
        {
            if (LabelHasNavigation(prop))
            {
                return true;
            }
            return uiSearchService.CheckModel<Silver.Models.EditModel.BusinessEntity.Label>(prop.Label, SearchViewModel, SearchTerm, true);
        }

        private bool LabelHasNavigation(Silver.Models.EditModel.BusinessEntity.Property prop)
        {

            // A property without a label has no navigation to match.
            return uiSearchService.CheckModel<string>(prop.Label?.NavigationUrl, SearchViewModel, SearchTerm, true);
        }



        private bool PropHasInput(Silver.Models.EditModel.BusinessEntity.Property prop)
        {
            return uiSearchService.CheckModel<Silver.Models.EditModel.BusinessEntity.Input>(prop.Input, SearchViewModel, SearchTerm, true);
        }

        private bool PropHasList(Silver.Models.EditModel.BusinessEntity.Property prop)
        {
            return uiSearchService.CheckModel<Silver.Models.EditModel.BusinessEntity.List>(prop.List, SearchViewModel, SearchTerm, true);

        }
        /// <summary>
        /// Checks the Property object as a whole, which is what the Attribute section shows.
        /// </summary>
        private bool PropHasAttribute(Silver.Models.EditModel.BusinessEntity.Property prop)
        {
            return uiSearchService.CheckModel<Silver.Models.EditModel.BusinessEntity.Property>(prop, SearchViewModel, SearchTerm, true);

        }




        private bool PropHasSearch(Silver.Models.EditModel.BusinessEntity.Property prop)
        {
            return uiSearchService.CheckModel<Silver.Models.EditModel.BusinessEntity.Search>(prop.Search, SearchViewModel, SearchTerm, true);

        }
        private bool PropHasValidators(Silver.Models.EditModel.BusinessEntity.Property prop)
        {
            return uiSearchService.CheckModel<Silver.Models.EditModel.BusinessEntity.Validators>(prop.Validators, SearchViewModel, SearchTerm, true);

        }
        private bool PropHasSource(Silver.Models.EditModel.BusinessEntity.Property prop)
        {
            return uiSearchService.CheckModel<Silver.Models.EditModel.BusinessEntity.Source>(prop.Source, SearchViewModel, SearchTerm, true);

        }
        /// <summary>
        /// Supplies every match test used here: DoesValueExist for names, CheckModel for property
        /// parts and IsBold for highlighting.
        /// </summary>
        [Inject]
        private IUISearchService uiSearchService { get; set; }
        [Inject] private ISearchEditService searchService { get; set; }
    }
}

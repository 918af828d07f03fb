/*
 * Shows a send-mail action as a search hit when the current search term matches it. A match is
 * decided once per render by the injected search service and is reported upward through
 * ComponentHasLink. On a match, it renders a bold link into the graph editor, followed by a
 * "search-group" block. That block holds a generic result view and a parameter result view for the
 * action itself. It also holds one parameter-list view each for the To, Bcc and CC recipients, and
 * a generic and a parameter view for each attachment. Every child view is marked as an action, and
 * every child report is passed on to the parent.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class SendMailActionSearchResult : SilverSolutionComponentBase
    {
        [Parameter] public SendMailAction SendMailAction { get; set; }
        [Parameter] public string[] UrlSegments { get; set; }
        [Inject] private IUISearchService uiSearchService { get; set; }
        [Parameter] public string SearchTitleText { get; set; }
        [Parameter] public Action<bool> ComponentHasLink { get; set; }
        [CascadingParameter(Name = "SearchTerm")] public string SearchTerm { get; set; }
        [CascadingParameter(Name = "SearchViewModel")] public SearchViewModel SearchViewModel { get; set; }
        /// <summary>
        /// When false, the markup is still built but gets the d-none class, so it stays hidden
        /// instead of being removed.
        /// </summary>
        [Parameter] public bool IsVisible { get; set; }
        [Parameter] public int Depth { get; set; }
        /// <summary>
        /// Shared by the three recipient list views. The last of their callbacks to fire sets it,
        /// and the new value only reaches them as HasParameter on a later render.
        /// </summary>
        private bool hasParameter = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // If this check fails, nothing below is rendered, including the recipient and
            // attachment views, even if they would match on their own.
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

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "search-group");

                // The action itself is passed as BaseEditModel to the generic view and then to the
                // parameter view.
                builder.OpenComponent<GenericL1SearchResultComponent>(9);
                builder.AddComponentParameter(10, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
                builder.AddComponentParameter(11, "BaseEditModel", SendMailAction);
                builder.AddComponentParameter(12, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(13, "IsAction", true);
                builder.AddComponentParameter(14, "Depth", Depth);
                builder.CloseComponent();

                builder.OpenComponent<SilverParameterSearchResult>(15);
                builder.AddComponentParameter(16, "BaseEditModel", SendMailAction);
                builder.AddComponentParameter(17, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
                builder.AddComponentParameter(18, "UrlSegments", UrlSegments);
                builder.AddComponentParameter(19, "IsAction", true);
                builder.AddComponentParameter(20, "Depth", Depth);
                builder.CloseComponent();

                // The three recipient views differ only in their sequence numbers, the list they
                // get and their title text ("Recipients:", "BccRecipients:", "CCRecipients:").
                builder.OpenComponent<SilverParametersSearchResult>(21);
                // Forwards the report to the parent, then stores it in hasParameter. Assigning the
                // field does not re-render this component by itself.
                builder.AddComponentParameter(22, "ComponentHasLink", new Action<bool>(val => { ComponentHasLink.Invoke(val); hasParameter = val; }));
                builder.AddComponentParameter(23, "Depth", Depth);
                // Passes the hasParameter value held when this render started, not any value a
                // callback sets during it.
                builder.AddComponentParameter(24, "HasParameter", hasParameter);
                builder.AddComponentParameter(25, "IsAction", true);
                builder.AddComponentParameter(26, "Parameters", SendMailAction.Recipients);
                builder.AddComponentParameter(27, "SearchTitleText", "Recipients:");
                builder.AddComponentParameter(28, "UrlSegments", UrlSegments);
                builder.CloseComponent();

                builder.OpenComponent<SilverParametersSearchResult>(29);
                builder.AddComponentParameter(30, "ComponentHasLink", new Action<bool>(val => { ComponentHasLink.Invoke(val); hasParameter = val; }));
                builder.AddComponentParameter(31, "Depth", Depth);
                builder.AddComponentParameter(32, "HasParameter", hasParameter);
                builder.AddComponentParameter(33, "IsAction", true);
                builder.AddComponentParameter(34, "Parameters", SendMailAction.BccRecipients);
                builder.AddComponentParameter(35, "SearchTitleText", "BccRecipients:");
                builder.AddComponentParameter(36, "UrlSegments", UrlSegments);
                builder.CloseComponent();

                builder.OpenComponent<SilverParametersSearchResult>(37);
                builder.AddComponentParameter(38, "ComponentHasLink", new Action<bool>(val => { ComponentHasLink.Invoke(val); hasParameter = val; }));
                builder.AddComponentParameter(39, "Depth", Depth);
                builder.AddComponentParameter(40, "HasParameter", hasParameter);
                builder.AddComponentParameter(41, "IsAction", true);
                builder.AddComponentParameter(42, "Parameters", SendMailAction.CCRecipients);
                builder.AddComponentParameter(43, "SearchTitleText", "CCRecipients:");
                builder.AddComponentParameter(44, "UrlSegments", UrlSegments);
                builder.CloseComponent();

                // A null or empty Attachments list adds no views. Otherwise each attachment adds
                // two views, and sequence numbers 45 to 58 repeat for each one.
                if (SendMailAction.Attachments != null && SendMailAction.Attachments.Count > 0)
                {
                    foreach (MailAttachmentMeta attachment in SendMailAction.Attachments)
                    {
                        // Attachments are passed as ObjectModel with IsBaseEditModel false, not
                        // through the BaseEditModel parameter the other children use.
                        builder.OpenComponent<GenericL1SearchResultComponent>(45);
                        builder.AddComponentParameter(46, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
                        builder.AddComponentParameter(47, "IsBaseEditModel", false);
                        builder.AddComponentParameter(48, "ObjectModel", attachment);
                        builder.AddComponentParameter(49, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(50, "IsAction", true);
                        builder.AddComponentParameter(51, "Depth", Depth);
                        builder.CloseComponent();

                        builder.OpenComponent<SilverParameterSearchResult>(52);
                        builder.AddComponentParameter(53, "IsBaseEditModel", false);
                        builder.AddComponentParameter(54, "ObjectModel", attachment);
                        builder.AddComponentParameter(55, "ComponentHasLink", new Action<bool>(val => ComponentHasLink.Invoke(val)));
                        builder.AddComponentParameter(56, "UrlSegments", UrlSegments);
                        builder.AddComponentParameter(57, "IsAction", true);
                        builder.AddComponentParameter(58, "Depth", Depth);
                        builder.CloseComponent();
                    }
                }

                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private bool ShouldRenderComponent()
        {
            if (SendMailAction is not null)
            {
                // A null or empty SearchTerm never matches, and CheckModel is not called in that
                // case.
                bool result = !string.IsNullOrEmpty(SearchTerm) && uiSearchService.CheckModel(SendMailAction, SearchViewModel, SearchTerm, true);
                if (result)
                {
                    // Reports the match to the parent during rendering, before any child view has
                    // run. ComponentHasLink is invoked without a null check, so it must be set.
                    ComponentHasLink.Invoke(result);
                }

                return result;
            }

            return false;
        }

        /// <summary>
        /// Joins the solution's configuration ID and each URL segment under "/grapheditor". For
        /// example, ID 7 with segments ["a", "b"] gives "/grapheditor/7/a/b", and an empty segment
        /// array gives "/grapheditor/7".
        /// </summary>
        private string GenerateLink()
        {
            string result = "";
            result += "/grapheditor/" + Solution.Configuration.ID;
            foreach (var segment in UrlSegments)
            {
                result += "/" + segment;
            }

            return result;
        }
    }
}

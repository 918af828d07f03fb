/*
 * Renders one action as a search hit: a header row with a collapse toggle and a bold link, then a
 * detail row whose component type is picked from the runtime type of Action. OnParametersSet
 * derives the header text from the same type before BuildRenderTree uses it. The detail component
 * gets the action, a depth, the visibility flag, URL segments and a callback. Through that
 * callback the detail reports whether it has a link, which sets showToggle and shows or hides the
 * toggle icon. Clicking the toggle flips isVisible, which hides the detail wrapper and is also
 * passed down to the detail component.
 */
using Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.Actions;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.SearchComponents.ActionSearchResult
{
    public class ActionSearchResult : SilverSolutionComponentBase
    {
        [CascadingParameter(Name = "SearchTerm")] public string SearchTerm { get; set; }

        [CascadingParameter(Name = "SearchViewModel")] public SearchViewModel SearchViewModel { get; set; }

        /// <summary>
        /// Both type switches test this value, and only the matched cases read Action.ActionId. A
        /// null or unlisted Action therefore renders just the header, with no detail row.
        /// </summary>
        [Parameter] public IAction Action { get; set; }

        /// <summary>
        /// Used only by GetActionMainParentId to look up the main action that contains Action.
        /// </summary>
        [Inject] private IActionEditService actionEditService { get; set; }

        [Inject] private IUISearchService uiSearchService { get; set; }

        /// <summary>
        /// Written only in OnParametersSet and read as the header link text; it stays null until an
        /// Action of a listed type arrives.
        /// </summary>
        private string actionTitle;

        /// <summary>
        /// Starts true, so details appear expanded. Each toggle click flips it, and it drives both
        /// the d-none class on the detail wrapper and the IsVisible parameter of the detail
        /// component.
        /// </summary>
        private bool isVisible = true;

        /// <summary>
        /// Set to 0 and then 1 during BuildRenderTree. The detail fragments run later, when the
        /// CascadingValue renders its child content after this method returns, so they always read
        /// 1.
        /// </summary>
        private int depth;

        /// <summary>
        /// Stays false until a detail component calls ComponentHasLink with true. It only switches
        /// the toggle between visible and invisible; the element keeps its place either way.
        /// </summary>
        private bool showToggle = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "search-result");
            depth = 0;
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "style", "cursor: pointer;");
            // Uses invisible rather than d-none, so the link keeps the same indent whether or not
            // the toggle shows.
            builder.AddAttribute(6, "class", "m-0 p-0 mr-1 " + (showToggle ? "visible" : "invisible"));
            // An EventCallback created with this as receiver re-renders this component after the
            // lambda runs, so the icon and the detail wrapper update on the same click.
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => isVisible = !isVisible));
            builder.OpenElement(8, "i");
            // The minus icon means expanded and the plus icon means collapsed, both following
            // isVisible.
            builder.AddAttribute(9, "class", "far " + (isVisible ? "fa-minus-square" : "fa-plus-square"));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenComponent<MatchResultLink>(10);
            // This overload ignores the action, so every header links to the solution's action
            // list, e.g. ID 7 gives "/Editor/7/actions".
            builder.AddComponentParameter(11, "Href", GetActionLink());
            builder.AddComponentParameter(12, "IsBold", true);
            builder.AddComponentParameter(13, "Text", actionTitle);
            builder.CloseComponent();
            builder.CloseElement();
            // This is the value the detail component receives as Depth, because the fragments read
            // the field only after this assignment.
            depth = 1;
            // Only the first matching case runs. EventAction has a title in OnParametersSet but no
            // case here, so it shows a header without a detail row.
            switch (Action)
            {
                case UserAction userAction:
                    // Each kind uses its own outer sequence number, 14 to 44, so switching Action
                    // to another kind swaps the whole detail subtree instead of patching one
                    // component type into another.
                    RenderSearchProperty(builder, 14, childBuilder => RenderActionSearchResult<UserActionSearchResult>(childBuilder, "UserAction", userAction, userAction.ActionId));
                    break;
                case MethodAction methodAction:
                    // UserAction, MethodAction and BackgroundAction pass their own ActionId as the
                    // parent id, so both URL segments carry the same id.
                    RenderSearchProperty(builder, 15, childBuilder => RenderActionSearchResult<MethodActionSearchResult>(childBuilder, "MethodAction", methodAction, methodAction.ActionId));
                    break;
                case BackgroundAction backgroundAction:
                    RenderSearchProperty(builder, 16, childBuilder => RenderActionSearchResult<BackgroundActionSearchResult>(childBuilder, "BackgroundAction", backgroundAction, backgroundAction.ActionId));
                    break;
                case CreateEntityAction createEntityAction:
                    // From here on, the parent id comes from GetActionMainParentId. That call sits
                    // inside the lambda, so it runs each time the fragment renders, not once here.
                    RenderSearchProperty(builder, 17, childBuilder => RenderActionSearchResult<CreateEntityActionSearchResult>(childBuilder, "CreateEntityAction", createEntityAction, GetActionMainParentId()));
                    break;
                case CreateEntityFormAction createEntityFormAction:
                    RenderSearchProperty(builder, 18, childBuilder => RenderActionSearchResult<CreateFormActionSearchResult>(childBuilder, "CreateEntityFormAction", createEntityFormAction, GetActionMainParentId()));
                    break;
                case GetEntityAction getEntityAction:
                    RenderSearchProperty(builder, 19, childBuilder => RenderActionSearchResult<GetEntityActionSearchResult>(childBuilder, "GetEntityAction", getEntityAction, GetActionMainParentId()));
                    break;
                case GetEntityListAction getEntityListAction:
                    RenderSearchProperty(builder, 20, childBuilder => RenderActionSearchResult<GetEntityListActionSearchResult>(childBuilder, "GetEntityListAction", getEntityListAction, GetActionMainParentId()));
                    break;
                case UpdateEntityAction updateEntityAction:
                    RenderSearchProperty(builder, 21, childBuilder => RenderActionSearchResult<UpdateEntityActionSearchResult>(childBuilder, "UpdateEntityAction", updateEntityAction, GetActionMainParentId()));
                    break;
                case UpdateEntityListAction updateEntityListAction:
                    RenderSearchProperty(builder, 22, childBuilder => RenderActionSearchResult<UpdateEntityListActionSearchComponent>(childBuilder, "UpdateEntityListAction", updateEntityListAction, GetActionMainParentId()));
                    break;
                case UpdateEntityFormAction updateEntityFormAction:
                    RenderSearchProperty(builder, 23, childBuilder => RenderActionSearchResult<UpdateEnitytFormActionSearchResult>(childBuilder, "UpdateEntityFormAction", updateEntityFormAction, GetActionMainParentId()));
                    break;
                case DeleteEntityAction deleteEntityAction:
                    RenderSearchProperty(builder, 24, childBuilder => RenderActionSearchResult<DeleteEntityActionSearchResult>(childBuilder, "DeleteEntityAction", deleteEntityAction, GetActionMainParentId()));
                    break;
                case DeleteEntityListAction deleteEntityListAction:
                    RenderSearchProperty(builder, 25, childBuilder => RenderActionSearchResult<DeleteEntityListActionSearchResult>(childBuilder, "DeleteEntityListAction", deleteEntityListAction, GetActionMainParentId()));
                    break;
                case GetLookupAction getLookupAction:
                    RenderSearchProperty(builder, 26, childBuilder => RenderActionSearchResult<GetLookupActionSearchResult>(childBuilder, "GetLookupAction", getLookupAction, GetActionMainParentId()));
                    break;
                case DataParserAction dataParserAction:
                    RenderSearchProperty(builder, 27, childBuilder => RenderActionSearchResult<DataParserActionSearchResult>(childBuilder, "DataParserAction", dataParserAction, GetActionMainParentId()));
                    break;
                case ConfirmAction confirmAction:
                    RenderSearchProperty(builder, 28, childBuilder => RenderActionSearchResult<ConfirmActionSearchResult>(childBuilder, "ConfirmAction", confirmAction, GetActionMainParentId()));
                    break;
                case AlertAction alertAction:
                    RenderSearchProperty(builder, 29, childBuilder => RenderActionSearchResult<AlertActionSerachResult>(childBuilder, "AlertAction", alertAction, GetActionMainParentId()));
                    break;
                case ConvertorAction convertorAction:
                    RenderSearchProperty(builder, 30, childBuilder => RenderActionSearchResult<ConvertorActionSearchResult>(childBuilder, "ConvertorAction", convertorAction, GetActionMainParentId()));
                    break;
                case DownloadAction downloadAction:
                    RenderSearchProperty(builder, 31, childBuilder => RenderActionSearchResult<DownloadActionSearchResult>(childBuilder, "DownloadAction", downloadAction, GetActionMainParentId()));
                    break;
                case ExportAction exportAction:
                    RenderSearchProperty(builder, 32, childBuilder => RenderActionSearchResult<ExportActionSearchResult>(childBuilder, "ExportAction", exportAction, GetActionMainParentId()));
                    break;
                case IfAction ifAction:
                    RenderSearchProperty(builder, 33, childBuilder => RenderActionSearchResult<IfActionSearchResult>(childBuilder, "IfAction", ifAction, GetActionMainParentId()));
                    break;
                case InputAction inputAction:
                    RenderSearchProperty(builder, 34, childBuilder => RenderActionSearchResult<InputActionSearchResult>(childBuilder, "InputAction", inputAction, GetActionMainParentId()));
                    break;
                case LoadFileAction loadFileAction:
                    RenderSearchProperty(builder, 35, childBuilder => RenderActionSearchResult<LoadFileActionSearchResult>(childBuilder, "LoadFileAction", loadFileAction, GetActionMainParentId()));
                    break;
                case LoadingAction loadingAction:
                    RenderSearchProperty(builder, 36, childBuilder => RenderActionSearchResult<LoadingActionSearchResult>(childBuilder, "LoadingAction", loadingAction, GetActionMainParentId()));
                    break;
                case LoopAction loopAction:
                    RenderSearchProperty(builder, 37, childBuilder => RenderActionSearchResult<LoopActionSearchResult>(childBuilder, "LoopAction", loopAction, GetActionMainParentId()));
                    break;
                case MethodCallerAction methodCallerAction:
                    RenderSearchProperty(builder, 38, childBuilder => RenderActionSearchResult<MethodCallerActionSearchResult>(childBuilder, "MethodCallerAction", methodCallerAction, GetActionMainParentId()));
                    break;
                case NavigationAction navigationAction:
                    RenderSearchProperty(builder, 39, childBuilder => RenderActionSearchResult<NavigationActionSearchResult>(childBuilder, "NavigationAction", navigationAction, GetActionMainParentId()));
                    break;
                case SaveFileAction saveFileAction:
                    RenderSearchProperty(builder, 40, childBuilder => RenderActionSearchResult<SaveFileActionSearchResult>(childBuilder, "SaveFileAction", saveFileAction, GetActionMainParentId()));
                    break;
                case SendMailAction sendMailAction:
                    RenderSearchProperty(builder, 41, childBuilder => RenderActionSearchResult<SendMailActionSearchResult>(childBuilder, "SendMailAction", sendMailAction, GetActionMainParentId()));
                    break;
                case SetVariableAction setVariableAction:
                    RenderSearchProperty(builder, 42, childBuilder => RenderActionSearchResult<SetVariableActionSearchResult>(childBuilder, "SetVariableAction", setVariableAction, GetActionMainParentId()));
                    break;
                case ToastAction toastAction:
                    RenderSearchProperty(builder, 43, childBuilder => RenderActionSearchResult<ToastActionSearchResult>(childBuilder, "ToastAction", toastAction, GetActionMainParentId()));
                    break;
                case WhileLoopAction whileLoopAction:
                    RenderSearchProperty(builder, 44, childBuilder => RenderActionSearchResult<WhileLoopActionSearchResult>(childBuilder, "WhileLoopAction", whileLoopAction, GetActionMainParentId()));
                    break;
            }
            // Closes the outer search-result div opened at the top; the header row and the
            // optional detail row are its only children.
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps one detail fragment in a hideable div and cascades Action to everything inside it.
        /// The sequence argument is the only number that must differ per action kind.
        /// </summary>
        private void RenderSearchProperty(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            // The region gives its children their own sequence space, so the inner numbers 0 to 5
            // cannot clash with the outer 0 to 44.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            // For example, isVisible true yields " search-property" and false yields "d-none
            // search-property". Collapsing hides the detail with CSS while keeping the component
            // alive.
            builder.AddAttribute(1, "class", (isVisible ? "" : "d-none") + " search-property");
            // Cascades the same Action under the name "Action", so nested components can pick it
            // up with a named CascadingParameter without it being passed through each level.
            builder.OpenComponent<CascadingValue<IAction>>(2);
            builder.AddComponentParameter(3, "Name", "Action");
            builder.AddComponentParameter(4, "Value", Action);
            // content is the lambda built in BuildRenderTree. It runs when the CascadingValue
            // renders, which is when depth, isVisible and the parent id are read.
            builder.AddComponentParameter(5, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the kind-specific detail component with a fixed set of parameters. TComponent
        /// must declare parameters for every name passed here, including actionParameterName, or
        /// setting its parameters fails at runtime.
        /// </summary>
        private void RenderActionSearchResult<TComponent>(RenderTreeBuilder builder, string actionParameterName, BaseAction action, string parentActionId)
            where TComponent : IComponent
        {
            builder.OpenComponent<TComponent>(0);
            // The child reports through this callback whether it produced a link. SetAndRender
            // receives showToggle by ref, so the header toggle follows the child's report.
            builder.AddComponentParameter(1, "ComponentHasLink", new System.Action<bool>(val => SetAndRender(ref showToggle, val)));
            builder.AddComponentParameter(2, "Depth", depth);
            builder.AddComponentParameter(3, "IsVisible", isVisible);
            // The parameter name varies per kind, e.g. "UserAction" or "LoopAction", and the
            // action object is passed under it.
            builder.AddComponentParameter(4, actionParameterName, action);
            builder.AddComponentParameter(5, "SearchTitleText", action.Name);
            // Null ids become empty strings. For example, parent "p1" with an action id of null
            // yields ["p1", ""].
            builder.AddComponentParameter(6, "UrlSegments", new string[] { parentActionId ?? "", action.ActionId ?? "" });
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs before each render that follows a parameter change, so actionTitle already matches
        /// the new Action when BuildRenderTree reads it.
        /// </summary>
        protected override void OnParametersSet()
        {
            switch (Action)
            {
                case UserAction:
                    actionTitle = "UserAction";
                    return;
                case MethodAction:
                    actionTitle = "MethodAction";
                    return;
                case BackgroundAction:
                    actionTitle = "BackgroundAction";
                    return;
                case EventAction:
                    actionTitle = "EventAction";
                    return;
                case CreateEntityAction:
                    actionTitle = "CreateEntityAction";
                    return;
                case CreateEntityFormAction:
                    actionTitle = "CreateEntityFormAction";
                    return;
                case GetEntityAction:
                    actionTitle = "GetEntityAction";
                    return;
                case GetEntityListAction:
                    actionTitle = "GetEntityListAction";
                    return;
                case UpdateEntityAction:
                    actionTitle = "UpdateEntityAction";
                    return;
                case UpdateEntityListAction:
                    actionTitle = "UpdateEntityListAction";
                    return;
                case UpdateEntityFormAction:
                    actionTitle = "UpdateEntityFormAction";
                    return;
                case DeleteEntityAction:
                    actionTitle = "DeleteEntityAction";
                    return;
                case DeleteEntityListAction:
                    actionTitle = "DeleteEntityListAction";
                    return;
                case GetLookupAction:
                    actionTitle = "GetLookupAction";
                    return;
                case DataParserAction:
                    actionTitle = "DataParserAction";
                    return;
                case ConfirmAction:
                    actionTitle = "ConfirmAction";
                    return;
                case AlertAction:
                    actionTitle = "AlertAction";
                    return;
                case ConvertorAction:
                    actionTitle = "ConvertorAction";
                    return;
                case DownloadAction:
                    actionTitle = "DownloadAction";
                    return;
                case ExportAction:
                    actionTitle = "ExportAction";
                    return;
                case IfAction:
                    actionTitle = "IfAction";
                    return;
                case InputAction:
                    actionTitle = "InputAction";
                    return;
                case LoadFileAction:
                    actionTitle = "LoadFileAction";
                    return;
                case LoadingAction:
                    actionTitle = "LoadingAction";
                    return;
                case LoopAction:
                    actionTitle = "LoopAction";
                    return;
                case MethodCallerAction:
                    actionTitle = "MethodCallerAction";
                    return;
                case NavigationAction:
                    actionTitle = "NavigationAction";
                    return;
                case SaveFileAction:
                    actionTitle = "SaveFileAction";
                    return;
                case SendMailAction:
                    actionTitle = "SendMailAction";
                    return;
                case SetVariableAction:
                    actionTitle = "SetVariableAction";
                    return;
                case ToastAction:
                    actionTitle = "ToastAction";
                    return;
                case WhileLoopAction:
                    actionTitle = "WhileLoopAction";
                    return;
                // Any other type, including null, leaves actionTitle with whatever value it had
                // before.
                default:
                    return;
            }
        }

        private string GetActionLink()
        {
            return "/Editor/" + Solution.Configuration.ID.ToString() + "/actions";
        }

        private string GetActionLink(string actionId)
        {
            string actionLink = "";
            if (!string.IsNullOrEmpty(actionId))
                actionLink += "/grapheditor/" + Solution.Configuration.ID.ToString() + "/" + actionId;

            return actionLink;
        }

        /// <summary>
        /// Returns the ActionId of the main action that contains Action, as found by
        /// actionEditService for this solution. When the service finds none, it falls back to
        /// Action's own ActionId.
        /// </summary>
        private string GetActionMainParentId()
        {
            // Called once per render of each detail fragment, because it sits inside the render
            // lambda. Action is non-null here, since only a matched type case reaches this call.
            IAction parentMainAction = actionEditService.GetParentMainAction(this.Solution, Action.ActionId);
            if (parentMainAction != null)
            {
                return parentMainAction.ActionId;
            }
            // With no parent main action, both URL segments end up holding this same id.
            return Action.ActionId;
        }
    }
}

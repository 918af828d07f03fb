/*
 * Declares what every action exposes and how the solution file names its kind. Each object in the
 * Actions list, and each nested Action, is read through this interface, so its kind comes from the
 * "$type" value. That value must match one of the names registered here, each equal to its class
 * name. Program deserializes with default options, so "$type" must be the first property of each
 * action object. Because the nested Action is read the same way, a chain is read recursively, and
 * a new kind must be added as its own attribute before it can appear in the file.
 */
using System.Text.Json.Serialization;

namespace Silver.Models.Actions;

/// <summary>
/// A configured action. Read polymorphically from the solution file, the kind's type name as the
/// "$type" discriminator.
/// </summary>
[JsonPolymorphic]
[JsonDerivedType(typeof(UserAction), "UserAction")]
[JsonDerivedType(typeof(MethodAction), "MethodAction")]
[JsonDerivedType(typeof(BackgroundAction), "BackgroundAction")]
[JsonDerivedType(typeof(EventAction), "EventAction")]
[JsonDerivedType(typeof(CreateEntityAction), "CreateEntityAction")]
[JsonDerivedType(typeof(CreateEntityFormAction), "CreateEntityFormAction")]
[JsonDerivedType(typeof(GetEntityAction), "GetEntityAction")]
[JsonDerivedType(typeof(GetEntityListAction), "GetEntityListAction")]
[JsonDerivedType(typeof(UpdateEntityAction), "UpdateEntityAction")]
[JsonDerivedType(typeof(UpdateEntityListAction), "UpdateEntityListAction")]
[JsonDerivedType(typeof(UpdateEntityFormAction), "UpdateEntityFormAction")]
[JsonDerivedType(typeof(DeleteEntityAction), "DeleteEntityAction")]
[JsonDerivedType(typeof(DeleteEntityListAction), "DeleteEntityListAction")]
[JsonDerivedType(typeof(GetLookupAction), "GetLookupAction")]
[JsonDerivedType(typeof(DataParserAction), "DataParserAction")]
[JsonDerivedType(typeof(AlertAction), "AlertAction")]
[JsonDerivedType(typeof(ConfirmAction), "ConfirmAction")]
[JsonDerivedType(typeof(ConvertorAction), "ConvertorAction")]
[JsonDerivedType(typeof(DownloadAction), "DownloadAction")]
[JsonDerivedType(typeof(ExportAction), "ExportAction")]
[JsonDerivedType(typeof(IfAction), "IfAction")]
[JsonDerivedType(typeof(WhileLoopAction), "WhileLoopAction")]
[JsonDerivedType(typeof(InputAction), "InputAction")]
[JsonDerivedType(typeof(LoadFileAction), "LoadFileAction")]
[JsonDerivedType(typeof(LoadingAction), "LoadingAction")]
[JsonDerivedType(typeof(LoopAction), "LoopAction")]
[JsonDerivedType(typeof(MethodCallerAction), "MethodCallerAction")]
[JsonDerivedType(typeof(NavigationAction), "NavigationAction")]
[JsonDerivedType(typeof(SaveFileAction), "SaveFileAction")]
[JsonDerivedType(typeof(SendMailAction), "SendMailAction")]
[JsonDerivedType(typeof(SetVariableAction), "SetVariableAction")]
[JsonDerivedType(typeof(ToastAction), "ToastAction")]
public interface IAction
{
    string ActionId { get; set; }
    /// <summary>
    /// The next action of the chain.
    /// </summary>
    IAction Action { get; set; }
    // BaseAction gives these lists no initial value, so an action whose file entry omits them
    // holds null.
    List<ActionVariableMeta> OutgoingCascadedVariablesMeta { get; set; }
    List<ActionVariableMeta> OutgoingIndexVariablesMeta { get; set; }
}

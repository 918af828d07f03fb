/*
 * Defines the action kinds that the solution file can hold. Each kind extends BaseAction with only
 * the settings it needs, such as constraint models, parameter sets, button styles or variable
 * metadata. Kinds with no extra settings are still separate types, so the "$type" discriminator
 * can name them. ParserParameter and MailAttachmentMeta are helpers held in lists by the data
 * parser and send mail kinds.
 */
using Silver.Models.EditModel;
using Silver.Models.EditModel.CopyAction;
using Silver.Models.SilverModels;

namespace Silver.Models.Actions;

/// <summary>
/// Holds a display label and a button style, plus two separate constraint models,
/// VisibleConstraints and EnableConstraints.
/// </summary>
public class UserAction : BaseAction
{
    public SilverParameter DisplayLabel { get; set; }
    public SilverButtonStyle ButtonStyle { get; set; }
    public ConstraintsEditModel VisibleConstraints { get; set; }
    public ConstraintsEditModel EnableConstraints { get; set; }
}

/// <summary>
/// Adds incoming and return variable metadata to the outgoing lists inherited from BaseAction.
/// </summary>
public class MethodAction : BaseAction
{
    public List<ActionVariableMeta> RequiredIncomingVariablesMeta { get; set; }
    public List<ActionVariableMeta> ReturnVariablesMeta { get; set; }
}

public class BackgroundAction : BaseAction { }

public class EventAction : BaseAction { }

public class CreateEntityAction : BaseAction
{
    public SilverParameters CreateParameters { get; set; }
}

public class CreateEntityFormAction : BaseAction
{
    public SilverParameters CreateParameters { get; set; }
}

/// <summary>
/// Single-entity kinds carry a TargetIdentifier and the list kinds carry WhereConstraints; this
/// kind has both.
/// </summary>
public class GetEntityAction : BaseAction
{
    public SilverParameter TargetIdentifier { get; set; }
    public ConstraintsEditModel WhereConstraints { get; set; }
}

public class GetEntityListAction : BaseAction
{
    public ConstraintsEditModel WhereConstraints { get; set; }
}

public class UpdateEntityAction : BaseAction
{
    public SilverParameter TargetIdentifier { get; set; }
    public SilverParameters UpdateParameters { get; set; }
}

public class UpdateEntityListAction : BaseAction
{
    public ConstraintsEditModel WhereConstraints { get; set; }
    public SilverParameters UpdateParameters { get; set; }
}

public class UpdateEntityFormAction : BaseAction
{
    public SilverParameter TargetIdentifier { get; set; }
    public SilverParameters UpdateParameters { get; set; }
}

public class DeleteEntityAction : BaseAction
{
    public SilverParameter TargetIdentifier { get; set; }
}

public class DeleteEntityListAction : BaseAction
{
    public ConstraintsEditModel WhereConstraints { get; set; }
}

public class GetLookupAction : BaseAction
{
    public ConstraintsEditModel Constraints { get; set; }
}

public class DataParserAction : BaseAction
{
    public SilverParameter InputParameter { get; set; }
    public List<ParserParameter> ParseParameters { get; set; }
}

public class AlertAction : BaseAction
{
    public SilverButtonStyle ConfirmButtonStyle { get; set; }
}

/// <summary>
/// Derives from AlertAction, so it also has ConfirmButtonStyle; as a type of its own it keeps its
/// own discriminator and is not read as an alert.
/// </summary>
public class ConfirmAction : AlertAction
{
    public SilverButtonStyle DiscardButtonStyle { get; set; }
}

public class ConvertorAction : BaseAction { }

public class DownloadAction : BaseAction { }

public class ExportAction : BaseAction
{
    public SilverParameters TemplateParameters { get; set; }
}

/// <summary>
/// IfAction and WhileLoopAction have the same shape: a list of constraint models.
/// </summary>
public class IfAction : BaseAction
{
    public List<ConstraintsEditModel> OrConstraint { get; set; }
}

public class WhileLoopAction : BaseAction
{
    public List<ConstraintsEditModel> OrConstraint { get; set; }
}

public class InputAction : BaseAction
{
    public SilverButtonStyle ConfirmButtonStyle { get; set; }
    public SilverButtonStyle DiscardButtonStyle { get; set; }
}

public class LoadFileAction : BaseAction { }

public class LoadingAction : BaseAction { }

public class LoopAction : BaseAction { }

public class MethodCallerAction : BaseAction { }

public class NavigationAction : BaseAction { }

public class SaveFileAction : BaseAction { }

/// <summary>
/// Recipient groups are parameter sets, and attachments are listed by name only.
/// </summary>
public class SendMailAction : BaseAction
{
    public SilverParameters Recipients { get; set; }
    public SilverParameters BccRecipients { get; set; }
    public SilverParameters CCRecipients { get; set; }
    public List<MailAttachmentMeta> Attachments { get; set; }
}

public class MailAttachmentMeta
{
    public string Name { get; set; }
}

public class SetVariableAction : BaseAction
{
    public List<ISetVariableItem> Items { get; set; }
}

public class ToastAction : BaseAction { }

/// <summary>
/// Not an action: it implements only IBaseEditModel, and each parser parameter carries its own list
/// of constraints.
/// </summary>
public class ParserParameter : IBaseEditModel
{
    public string Name { get; set; }
    public List<ConstraintsEditModel> OrConstraint { get; set; }
}

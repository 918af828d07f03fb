using Silver.Models.EditModel.CopyAction;
using Silver.Models.EditModel.SilverBusinessEntity;

namespace Silver.Models.EditModel.Controller;

public class BusinessControllerEditModel : IBaseEditModel
{
    public string Name { get; set; }
    /// <summary>
    /// Names the silver business entity that the controller shows.
    /// </summary>
    public SilverBusinessEntities SilverBusinessEntities { get; set; }
    /// <summary>
    /// The named silver business entity, set by the search when it matches.
    /// </summary>
    public SilverBusinessEntityEditModel SilverBusinessEntity { get; set; }
    public List<SubController> SubControllers { get; set; }
    public Kanban Kanban { get; set; }
}

public class SilverBusinessEntities
{
    public SilverBusinessEntity SilverBusinessEntity { get; set; }
}

public class SilverBusinessEntity : IBaseEditModel
{
    public string Name { get; set; }
}

public class SubController : IBaseEditModel
{
    public string Id { get; set; }
    public ConstraintsEditModel WhereConstraints { get; set; }
}

public class Kanban : IBaseEditModel
{
    public string Name { get; set; }
    public KanbanColumns KanbanColumns { get; set; }
}

public class KanbanColumns
{
    public List<KanbanColumn> Columns { get; set; }
}

public class KanbanColumn : IBaseEditModel
{
    public string Name { get; set; }
}

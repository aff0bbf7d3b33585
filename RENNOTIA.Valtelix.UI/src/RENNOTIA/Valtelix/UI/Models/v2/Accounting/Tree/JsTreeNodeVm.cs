// Ignore Spelling: latin

namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Tree;

/// <summary>
/// Property names are written lowercase or with underscores, so a camelCase JSON policy leaves them
/// unchanged.
/// </summary>
public class JsTreeNodeVm
{
    public string? code { get; set; }

    /// <summary>
    /// Declared non-nullable but null until assigned; the null-forgiving initializer only silences
    /// the compiler warning.
    /// </summary>
    public string id { get; set; } = null!;
    public string? mainId { get; set; }

    public string? text { get; set; }

    public int depth { get; set; }

    public bool skip_rename { get; set; }

    public bool hasChild { get; set; }

    public bool children { get; set; }

    public string? icon { get; set; }

    public string? textParent { get; set; }

    public string? latinName { get; set; }

    public int level { get; set; }
    
    public string? codeParent { get; set; }

    public bool find { get; set; }

    public string? currencyTypeName { get; set; }

    public int currencyTypeCode { get; set; }
}

/// <summary>
/// Root of a chain: NodeDepthVm adds Depth, and NodeVm adds Text and an int ParentId.
/// </summary>
public class NodeIdVm
{
    public long Id { get; set; }
}
public class NodeDepthVm : NodeIdVm
{
    public int Depth { get; set; }
}

public class NodeVm : NodeDepthVm
{
    public string Text { get; set; } = null!;
    public int ParentId { get; set; }
}

public class SearchTreeVm
{
    public string? Text { get; set; }
    /// <summary>
    /// Node and its three levels are created with each instance, so Node.Level1 to Level3 are
    /// non-null right after construction.
    /// </summary>
    public NodeLevelsVm Node { get; set; } = new();
}

public class NodeLevelsVm
{
    public FindNodeVm Level1 { get; set; } = new();
    public FindNodeVm Level2 { get; set; } = new();
    public FindNodeVm Level3 { get; set; } = new();
}

/// <summary>
/// Id comes from NodeIdVm; EndSearch is false unless set.
/// </summary>
public class FindNodeVm : NodeIdVm
{
    public bool EndSearch { get; set; }
}

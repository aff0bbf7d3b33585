namespace RENNOTIA.Valtelix.Application.DTOs.Common.Database;

/// <summary>
/// One database change of the change list (Gn_DbChanges), with its command, parameters and its
/// state in the target database: 1 not applied, 2 applied, 3 failed (ErrorMessage then lists the
/// errors, comma separated).
/// </summary>
public class DatabaseChangeDto
{
    public int Code { get; set; }
    /// <summary>
    /// The kind of change, such as CADC (add a column), CAAR (add a relation), CAAT (add a table),
    /// Esql (run commands) or RObj (general change).
    /// </summary>
    public string Cmd { get; set; }
    public string Param1 { get; set; }
    public string Param2 { get; set; }
    public string Param3 { get; set; }
    public string Param4 { get; set; }
    public string Param5 { get; set; }
    public string Param6 { get; set; }
    public int State { get; set; }
    public string Caption { get; set; }
    public string ErrorMessage { get; set; }
}

namespace RENNOTIA.Valtelix.Domain.Enums.Accounting;

/// <summary>
/// Values are explicit and not in declaration order (CostCenter 20, Detail 21, Project 22), so
/// compare levels by name, never by position.
/// </summary>
public enum DetailAccountLevel
{
    None = -1,
    /// <summary>
    /// معین
    /// </summary>
    Detail = 21,
    /// <summary>
    /// مرکز ریالی
    /// </summary>
    CostCenter = 20,
    /// <summary>
    /// پروژه
    /// </summary>
    Project = 22,

    // Other names callers give the same three levels (Ko_State / Kol_State 20, 21, 22 in the
    // SQL: detail postings are grouped on Hasab_No, cost centers on Mhazineh_no, projects on
    // Project_No).
    DetailAccount = Detail,
    Tafsil = Detail,
    CostCenterAccount = CostCenter,
    Cost_Center = CostCenter,
    ProjectAccount = Project,
    // The detail account is the fourth level of the account tree (CodeTafsil4 = Hasab_No in the
    // SQL, beside CodeTafsil5/CodeTafsil6 for project and cost center).
    DetailAccount4 = Detail,

    // A detail account group carries the level of the accounts it holds (VTblMoain.Ko_State).
    GroupDetail = Detail,
    GroupCostCenter = CostCenter,
    GroupProject = Project,

    // Names the group-code handlers switch on: they give the project level the group prefix 992,
    // the cost center level 991 and the detail level 990.
    Reference = CostCenter,
    POS = Detail,
    HumanResource = Detail,
    A = Project,
    S = CostCenter,
    D = Detail,

    /// <summary>
    /// All three levels at once (Ko_State IN (20, 21, 22)); no row is stored with it.
    /// </summary>
    Both = 23
}

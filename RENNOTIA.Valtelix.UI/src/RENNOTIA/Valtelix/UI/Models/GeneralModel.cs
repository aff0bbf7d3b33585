/*
 * Plain property classes that carry year, branch, column-layout and report data. None of them
 * holds logic, checks its input or keeps shared state, so every rule lives in the code that fills
 * or reads them. The report types nest: ReportModel holds ReportGroupModel lists, and each group
 * holds ReportChildModel lists. ReportParamModel pairs ReportParamDetailModel entries with
 * ReportParamTypeModel entries. ReportParamValueModel is the value form used inside the export and
 * save requests. Nullable collections start as null; ReportAutoPrintModel.Users is the one
 * exception.
 */
using RENNOTIA.Valtelix.Application.Enums;
namespace RENNOTIA.Valtelix.UI.Models
{
    /// <summary>
    /// Each date exists both as a nullable DateTime and as a separate string, and nothing keeps the
    /// two in step, so code that sets one must set the other. Active and IsCurrent are independent
    /// flags.
    /// </summary>
    public class YearModel
    {
        public long Code { get; set; }
        public string? Name { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string? FromDatePersian { get; set; }
        public string? ToDatePersian { get; set; }
        public bool Active { get; set; }
        public bool IsCurrent { get; set; }
    }

    /// <summary>
    /// TafsilCode is nullable, so a branch may carry none, while Code always has a value and
    /// defaults to 0.
    /// </summary>
    public class BranchModel
    {
        public long Code { get; set; }
        public string? Name { get; set; }
        public bool IsActive { get; set; }
        public long? TafsilCode { get; set; }
    }

    public class TempImageParamModel
    {
        public string? PictureUrl { get; set; }
    }

    /// <summary>
    /// Columns, Captions, Widths, Commas and Images are each one string rather than a list. This
    /// class never splits or aligns them, so any per-column pairing depends on the code that builds
    /// and reads them.
    /// </summary>
    public class CustomizeColumnParamModel
    {
        public string? PageAddress { get; set; }
        public string? GridName { get; set; }
        public string? Columns { get; set; }
        public string? Captions { get; set; }
        public string? Widths { get; set; }
        public string? Commas { get; set; }
        public string? Images { get; set; }
        public bool Restore { get; set; }
    }

    public class ReportParamTypeModel
    {
        public string? Code { get; set; }
        public string? Name { get; set; }
        public string? Id { get; set; }
        /// <summary>
        /// This is an int, not a bool, so values other than 0 and 1 pass through unchecked.
        /// </summary>
        public int IsSystemic { get; set; }
    }

    public class ReportAutoPrintModel
    {
        /// <summary>
        /// Users starts as an empty list, so it is non-null on a new instance unless a caller
        /// assigns null. UserNames is a separate string and is not built from Users.
        /// </summary>
        public List<int> Users { get; set; } = new List<int>();
        public int? Code { get; set; }
        public string? Name { get; set; }
        public int PrintType { get; set; }
        public string? PrintName { get; set; }
        public string? ReportCode { get; set; }
        public string? ReportName { get; set; }
        public string? PrinterName { get; set; }
        public int PrintCount { get; set; }
        public int? InventoryCode { get; set; }
        public int? HallCode { get; set; }
        public int? SaleModelCode { get; set; }
        public string? UserNames { get; set; }
        public string? Tozihat { get; set; }

    }

    /// <summary>
    /// Code and DoneState are nullable. CodeYear, IdFactor and ResendCount are plain ints and read
    /// as 0 when not set.
    /// </summary>
    public class AutoPrintReportsModel
    {
        public int? Code { get; set; }
        public int CodeAutoPrint { get; set; }
        public int CodeYear { get; set; }
        public int IdFactor { get; set; }
        public int? DoneState { get; set; }
        public string? Name { get; set; }
        public string? NameState { get; set; }
        public string? PrinterName { get; set; }
        public int ResendCount { get; set; }
        public string? FarsiDateTime { get; set; }
        public long TableCode { get; set; }
        public long CodeAtf { get; set; }

    }

    /// <summary>
    /// Adds two string dates and PrintState to the inherited filter members. The dates are not
    /// parsed here, so any text is accepted.
    /// </summary>
    public class ReportFilterParamModel : FilterParamModel
    {
        public string? FromDate { get; set; }
        public string? ToDate { get; set; }
        public int PrintState { get; set; }
    }

    public class ReportParamValueModel
    {
        /// <summary>
        /// This CtrlType uses the ControlType enum, while ReportParamDetailModel.CtrlType is a
        /// string, so moving a control type between the two needs a conversion.
        /// </summary>
        public ControlType CtrlType { get; set; }
        public string? Name { get; set; }
        public string? Value { get; set; }
        public string? Caption { get; set; }
    }


    public class ReportParamDetailModel
    {
        public long Code { get; set; }
        public long SystemId { get; set; }
        public string? Name { get; set; }
        public string? Caption { get; set; }
        public string? CtrlType { get; set; }
        public string? ListSql { get; set; }
        public string? DefValue { get; set; }
        public long CtrlLeft { get; set; }
        public long CtrlTop { get; set; }
        public long CtrlHeight { get; set; }
        public long CtrlWidth { get; set; }
        public bool IsEnabled { get; set; }
        public bool NeedInit { get; set; }
        public string? Tozihat { get; set; }
        public int OrderView { get; set; }
        /// <summary>
        /// Null unless a caller fills it, so readers must handle null. Nothing here links it to
        /// ListSql.
        /// </summary>
        public List<CodeNameStringModel>? ComboValues { get; set; }
    }


    public class ReportParamModel
    {
        public List<ReportParamDetailModel>? Parameters { get; set; }
        public List<ReportParamTypeModel>? ReportTypes { get; set; }
    }

    public class GetReportParamsModel
    {
        public string? ReportGroupName { get; set; }
    }


    /// <summary>
    /// Has the same request members as SaveReportParamModel, minus reportName and modelName. format
    /// falls back to "pdf" when the caller leaves it unset. The names are lower-case, unlike the
    /// other models, so renaming one changes the member name that any binder or serializer matches.
    /// </summary>
    public class ExportedReportParamModel
    {
        public string? reportId { get; set; }
        public List<ReportParamValueModel>? parameters { get; set; }
        public string? dynamicParameters { get; set; }
        public string? filter { get; set; }
        public string? sort { get; set; }
        public string format { get; set; } = "pdf";
    }

    public class ReportModel
    {
        public string? Id { get; set; }
        public string? Name { get; set; }
        public List<ReportGroupModel>? ReportGroups { get; set; }
    }

    public class ReportGroupModel
    {
        public string? Name { get; set; }
        public List<ReportChildModel>? ReportChildren { get; set; }
    }

    public class ReportChildModel
    {
        public string? Name { get; set; }
        /// <summary>
        /// Repeats a group name as a plain string. Nothing ties it to the Name of the
        /// ReportGroupModel that holds this child.
        /// </summary>
        public string? GroupName { get; set; }
        public string? Icon { get; set; }
    }

    /// <summary>
    /// A separate class that repeats the export members rather than inheriting them, so a change to
    /// one class's members is not carried over to the other. format again defaults to "pdf".
    /// </summary>
    public class SaveReportParamModel
    {
        public string? reportId { get; set; }
        public List<ReportParamValueModel>? parameters { get; set; }
        public string? dynamicParameters { get; set; }
        public string? filter { get; set; }
        public string? sort { get; set; }
        public string? reportName { get; set; }
        public string format { get; set; } = "pdf";
        public string? modelName { get; set; }
    }

    public class ReportComboInnerParamModel
    {
        public long ComboCode { get; set; }
        public string? Search { get; set; }
        public string? SelectedCode { get; set; }
        /// <summary>
        /// Reads as 0 when the caller sends no page number.
        /// </summary>
        public int PageNo { get; set; }
        public string? Name { get; set; }
    }

    public class GetFactorPrintParamModel
    {
        public long Code { get; set; }
        public string? ReportId { get; set; }
    }
}

/*
 * Loads the parameter definitions for a named report group and prepares them for display. The
 * handler resolves the group name to a group code and fetches the parameters for that code and the
 * systemic flag. It fills placeholders in default values from the current login, translates
 * captions, and replaces each textual control type with the numeric code of a ControlType value
 * written as a string. ReplaceValues does the placeholder substitution, and it reads the login
 * through ITokenHelper on each call.
 */
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Report;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.General.Report.Queries;

internal sealed class GetReportParametersQueryHandler : IRequestHandler<GetReportParametersQuery, BaseCommandResponse<IEnumerable<ReportParameterDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public GetReportParametersQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<IEnumerable<ReportParameterDto>>> Handle(GetReportParametersQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The group code from this lookup is the filter for the parameter query that follows.
        var reportGroupCode = await unitOfWork.ReportRepository.GetReportGroupCodeAsync(request.GroupName);

        var reportParameters = await unitOfWork.ReportRepository.GetReportParametersAsync(request.IsSystemic, reportGroupCode);

        // Only non-empty default values are rewritten. ReplaceValues changes the parameter objects
        // in place, and the loop below changes the same objects.
        reportParameters.Where(x => x.DefaultValue.IsNotEmpty()).ToList().ForEach(x => x.DefaultValue = ReplaceValues(x.DefaultValue));

        foreach(var reportParameter in reportParameters)
        {
            reportParameter.Caption = _translate.GetValue(reportParameter.Caption);

            // This test comes before the plain "Text" branch, so a text control with a list query
            // becomes ComboText. Empty or unknown types end up as Text.
            if (reportParameter.ListSql.IsNotEmpty() && reportParameter.CtrlType == "Text")
                reportParameter.CtrlType = ControlType.ComboText.ToInt().ToString();
            else if (reportParameter.CtrlType.IsEmpty())
                reportParameter.CtrlType = ControlType.Text.ToInt().ToString();
            else if (reportParameter.CtrlType == "Combo")
                reportParameter.CtrlType = ControlType.Combo.ToInt().ToString();
            else if (reportParameter.CtrlType == "CheckBox")
                reportParameter.CtrlType = ControlType.CheckBox.ToInt().ToString();
            else if (reportParameter.CtrlType == "Date")
                reportParameter.CtrlType = ControlType.Date.ToInt().ToString();
            else if (reportParameter.CtrlType == "DateM")
                reportParameter.CtrlType = ControlType.DateM.ToInt().ToString();
            else if (reportParameter.CtrlType == "Text")
                reportParameter.CtrlType = ControlType.Text.ToInt().ToString();
            else if (reportParameter.CtrlType == "TimeHHMM")
                reportParameter.CtrlType = ControlType.TimeHHMM.ToInt().ToString();
            else if (reportParameter.CtrlType == "ComboText")
                reportParameter.CtrlType = ControlType.ComboText.ToInt().ToString();
            else
                reportParameter.CtrlType = ControlType.Text.ToInt().ToString();

        }

        return new BaseCommandResponse<IEnumerable<ReportParameterDto>>() { Data = reportParameters };
    }

    /// <summary>
    /// Returns str with user, fiscal-year, date and branch placeholders filled in. Missing login
    /// values give empty or null replacements.
    /// </summary>
    private string ReplaceValues(string str, bool quoted = false)
    {
        var loginInfo = _tokenHelper.LoginInfo;

        var branchId = loginInfo?.BranchCode;
        var currentYear = loginInfo?.CurrentYear;
        var startYearDate = loginInfo?.CurrentYearFromDate;
        var endYearDate = loginInfo?.CurrentYearToDate;
        var today = DateTime.Now.GetSystemDate();

        // Only this placeholder is matched without regard to case. The others use ordinal
        // matching. With no login, the replacement is null, and string.Replace then removes the
        // placeholder.
        str = str.Replace("@@CodeUser", loginInfo?.UserCode.ToString(), StringComparison.CurrentCultureIgnoreCase);

        // If currentYear is null, ToString gives an empty string and the placeholder is simply
        // removed.
        str = str.Replace("@@SalMali", currentYear.ToString());
        str = str.Replace("<#SalMali#>", currentYear.ToString());

        str = str.Replace("@@Date_StartSalMali10", quoted ? startYearDate.NullIf("null") : startYearDate);
        str = str.Replace("@@Date_EndSalMali10", quoted ? endYearDate.NullIf("null") : endYearDate);

        str = str.Replace("@@StartSalMali", quoted ? startYearDate.NullIf("null") : startYearDate);
        str = str.Replace("@@EndSalMali", quoted ? endYearDate.NullIf("null") : endYearDate);

        // The longer forms must be replaced before "@@DateJari". Otherwise "@@DateJari8" would
        // become today's date followed by "8".
        str = str.Replace("@@DateJari8", quoted ? today.NullIf("null") : today);
        str = str.Replace("@@DateJari10", quoted ? today.NullIf("null") : today);
        str = str.Replace("@@DateJari", quoted ? today.NullIf("null") : today);

        // A null or non-positive branch gives "0" and "NULL". Branch 3 gives "1" and "3".
        str = str.Replace("<#Has_Shobeh#>", (branchId > 0) ? "1" : "0");
        str = str.Replace("<#CodeBranch#>", (branchId > 0) ? branchId.ToString() : "NULL");

        return str;

    }
}

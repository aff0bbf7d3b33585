/*
 * Builds the parameter list for a report group. The handler first resolves the group name to a
 * group id, then loads that group's parameters for the systemic flag. Next it fills login-based
 * placeholders into each non-empty default value, translates each caption, and turns each textual
 * control name into the integer of the matching ControlType, written as a string. Placeholder
 * filling reads the login info from ITokenHelper on every call.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Report;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Report.Queries;

public class GetReportParametersQuery : IRequest<BaseCommandResponse<IEnumerable<ReportParameterDto>>>
{
    public string GroupName { get; set; }
    public bool IsSystemic { get; set; }
}

internal sealed class GetReportParametersQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    : IRequestHandler<GetReportParametersQuery, BaseCommandResponse<IEnumerable<ReportParameterDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;
    private readonly ITokenHelper _tokenHelper = tokenHelper;

    public async Task<BaseCommandResponse<IEnumerable<ReportParameterDto>>>
    Handle(GetReportParametersQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The group id must be resolved first, because GetReportParametersAsync is keyed by the id
        // and not by the name.
        var groupId = await unitOfWork.ReportRepository.GetReportGroupCodeAsync(request.GroupName);
        var result = await unitOfWork.ReportRepository.GetReportParametersAsync(request.IsSystemic, groupId);
        // Only parameters with a non-empty default go through ReplaceValues. Empty defaults are
        // left as they are.
        result.Where(x => x.DefaultValue.IsNotEmpty()).ToList().ForEach(x =>
        {
            x.DefaultValue = ReplaceValues(x.DefaultValue, false);
        });
        foreach (var param in result)
        {
            param.Caption = _translate.GetValue(param.Caption);
            // This test comes before the plain "Text" branch, so a "Text" control that has list
            // SQL becomes ComboText. A "Text" control without list SQL stays Text. Names are
            // compared exactly, with case counting.
            if (param.ListSql.IsNotEmpty() && param.CtrlType == "Text")
            {
                param.CtrlType = ControlType.ComboText.ToInt().ToString();
            }
            else if (param.CtrlType.IsEmpty())
            {
                param.CtrlType = ControlType.Text.ToInt().ToString();
            }
            else if (param.CtrlType == "Combo")
            {
                param.CtrlType = ControlType.Combo.ToInt().ToString();
            }
            else if (param.CtrlType == "CheckBox")
            {
                param.CtrlType = ControlType.CheckBox.ToInt().ToString();
            }
            else if (param.CtrlType == "Date")
            {
                param.CtrlType = ControlType.Date.ToInt().ToString();
            }
            else if (param.CtrlType == "DateM")
            {
                param.CtrlType = ControlType.DateM.ToInt().ToString();
            }
            else if (param.CtrlType == "Text")
            {
                param.CtrlType = ControlType.Text.ToInt().ToString();
            }
            else if (param.CtrlType == "TimeHHMM")
            {
                param.CtrlType = ControlType.TimeHHMM.ToInt().ToString();
            }
            else if (param.CtrlType == "ComboText")
            {
                param.CtrlType = ControlType.ComboText.ToInt().ToString();
            }
            else
            {
                // An unrecognised control name falls back to Text, so every parameter leaves the
                // loop with a numeric CtrlType.
                param.CtrlType = ControlType.Text.ToInt().ToString();
            }
        }

        return new BaseCommandResponse<IEnumerable<ReportParameterDto>>()
        {
            Data = result,
        };
    }

    /// <summary>
    /// Replaces placeholders with values from the current login. When quoted is true, the date
    /// values are passed through NullIf("null"). Handle calls it with false, so raw values are
    /// inserted. With no login info, the user code expression is null, and string.Replace with a
    /// null replacement removes the placeholder.
    /// </summary>
    private string ReplaceValues(string str, bool quoted)
    {
        var loginInfo = _tokenHelper.LoginInfo;
        var branchCode = loginInfo?.BranchCode;
        var currentYear = loginInfo?.CurrentYear;
        var startDate = loginInfo?.CurrentYearFromDate;
        var endDate = loginInfo?.CurrentYearToDate;
        var todayDate = DateTime.Now.GetSystemDate();

        // Only this placeholder is matched without regard to case. All the other Replace calls
        // here are ordinal and case-sensitive.
        str = str.Replace("@@CodeUser", loginInfo?.UserCode.ToString(), StringComparison.CurrentCultureIgnoreCase);
        str = str.Replace("@@SalMali", currentYear.ToString());
        str = str.Replace("<#SalMali#>", currentYear.ToString());

        str = str.Replace("@@Date_StartSalMali10", quoted ? startDate.NullIf("null") : startDate);
        str = str.Replace("@@Date_EndSalMali10", quoted ? endDate.NullIf("null") : endDate);
        str = str.Replace("@@StartSalMali", quoted ? startDate.NullIf("null") : startDate);
        str = str.Replace("@@EndSalMali", quoted ? endDate.NullIf("null") : endDate);

        // The longer "@@DateJari8" and "@@DateJari10" must be replaced before "@@DateJari".
        // Otherwise the shorter token would consume their prefix and leave a stray "8" or "10"
        // behind.
        str = str.Replace("@@DateJari8", quoted ? todayDate.NullIf("null") : todayDate);
        str = str.Replace("@@DateJari10", quoted ? todayDate.NullIf("null") : todayDate);
        str = str.Replace("@@DateJari", quoted ? todayDate.NullIf("null") : todayDate);

        // A branch code of 5 yields "1" here and "5" below. A null or zero branch code yields "0"
        // and the literal "NULL".
        str = str.Replace("<#Has_Shobeh#>", (branchCode > 0 ? 1 : 0).ToString());
        str = str.Replace("<#CodeBranch#>", (branchCode > 0 ? branchCode.ToString() : "NULL"));

        return str;
    }
}

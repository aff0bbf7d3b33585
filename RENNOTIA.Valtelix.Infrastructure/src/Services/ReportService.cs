using System.Globalization;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.General.Report;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Services;

internal sealed class ReportService : IReportService
{
    private readonly ITokenHelper _tokenHelper;
    private readonly IConfiguration _configuration;

    public ReportService(ITokenHelper tokenHelper, IConfiguration configuration)
    {
        _tokenHelper = tokenHelper;
        _configuration = configuration;
    }

    /// <summary>
    /// Address of the report renderer, from Configuration:ReportAddress.
    /// </summary>
    private string ReportAddress => _configuration.GetSection("Configuration")["ReportAddress"];

    /// <summary>
    /// Asks the report renderer for the report in the given format. The parameters go as two
    /// strings, values and captions, each "type:name=..." joined with '|'. The renderer opens the
    /// database through dllSessionId and answers with the file as base64. A renderer that can't be
    /// reached, or answers with an error, gives an error response with its message.
    /// </summary>
    public async Task<BaseCommandResponse<string>> GetBase64(string reportCode, IEnumerable<ReportParameterValueDto> parameters, string format, string dllSessionId)
    {
        var response = new BaseCommandResponse<string>();
        try
        {
            var parameterList = parameters?.ToList() ?? [];
            var request = new
            {
                reportCode,
                format,
                sessionId = dllSessionId,
                lockSerial = _tokenHelper.LoginInfo?.LockSerial,
                paramValues = GenerateParametersValueStr(parameterList),
                paramCaptions = GenerateParametersCaptionStr(parameterList)
            };
            response.Data = await TeamTools.ExecuteWebApiAsync<string>(ReportAddress, request);
            if (response.Data.IsEmpty())
            {
                response.Error = true;
            }
        }
        catch (Exception e)
        {
            response.Error = true;
            response.Message = e.Message;
        }
        return response;
    }

    public string WriteReport(string base64, string path, string format)
    {
        var fileName = Guid.NewGuid() + "." + format;

        // Path is joined with Path.Combine here and in the return, so the written file and
        // the returned path are the same on every host.
        File.WriteAllBytes(Path.Combine(path, fileName), base64.FromBase64());

        return Path.Combine(path, fileName);
    }

    private static string GenerateParametersValueStr(IEnumerable<ReportParameterValueDto> parameters)
    {
        var paramValues = "";

        foreach (var param in parameters)
        {
            var value = param.Value;

            // Keywords are matched against the original value, so at most one applies; a replaced
            // date never equals a later keyword. Matching uses the current culture, so results can
            // vary with the server locale.
            if (value.Equals("currentday", StringComparison.CurrentCultureIgnoreCase))
                value = DateTime.Now.GetSystemDate();
            if (value.Equals("nextday", StringComparison.CurrentCultureIgnoreCase))
                value = DateTime.Now.AddDays(1).GetSystemDate();
            if (value.Equals("previousday", StringComparison.CurrentCultureIgnoreCase))
                value = DateTime.Now.AddDays(-1).GetSystemDate();
            if (value.Equals("previousweek", StringComparison.CurrentCultureIgnoreCase))
                value = DateTime.Now.AddDays(-7).GetSystemDate();
            // "previous" means 30 days back, not one period; only an exact match counts, so
            // "previousweek" never reaches here.
            if (value.Equals("previous", StringComparison.CurrentCultureIgnoreCase))
                value = DateTime.Now.AddDays(-30).GetSystemDate();

            if (paramValues.IsNotEmpty())
                paramValues = paramValues + "|";

            // Text parameters are emitted with the hidden prefix; every other control type uses
            // its own lower-cased enum name.
            paramValues = paramValues + (param.CtrlType == ControlType.Text
                ? ControlType.Hidden.ToString().ToLower()
                : param.CtrlType.ToString().ToLower()) + ":";

            paramValues = paramValues + param.Name + "=";

            // For a DateM control, a "tadate" parameter (any casing) is pushed to 23:59:00 so the
            // day is included in full. A value that fails to parse appends nothing after "=".
            if (param.CtrlType == ControlType.DateM && value.IsNotEmpty())
                paramValues = paramValues + (param.Name.ToLower() == "tadate"
                        ? value.GetSystemDate("23:59:00")
                            ?.ToString("yyyy/MM/dd HH:mm:ss", new CultureInfo("en-US"))
                        : value.GetSystemDate()?.ToString("yyyy/MM/dd", new CultureInfo("en-US")))
                    ;
            else
                paramValues = paramValues + value;
        }

        return paramValues;
    }

    private static string GenerateParametersCaptionStr(IEnumerable<ReportParameterValueDto> parameters)
    {
        var paramCaptions = "";

        foreach (var param in parameters)
        {
            if (paramCaptions.IsNotEmpty())
                paramCaptions = paramCaptions + "|";

            paramCaptions = paramCaptions + (param.CtrlType == ControlType.Text
                ? ControlType.Hidden.ToString().ToLower()
                : param.CtrlType.ToString().ToLower()) + ":";

            paramCaptions = paramCaptions + param.Name + "=" + param.Caption;
        }

        return paramCaptions;
    }
}

using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.SmsTemplate.Queries;

/// <summary>
/// Asks for the SMS templates matching Filter and Sort as an Excel file with the given Columns.
/// </summary>
public sealed class GetExcelSmsTemplateQuery : ExportExcelModel, IRequest<BaseCommandResponse<string>>
{
}

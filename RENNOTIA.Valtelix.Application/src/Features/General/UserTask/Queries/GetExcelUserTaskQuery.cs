using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;

/// <summary>
/// Asks for the user tasks matching Filter and Sort as an Excel file with the given Columns.
/// </summary>
public sealed class GetExcelUserTaskQuery : ExportExcelModel, IRequest<BaseCommandResponse<string>>
{
}

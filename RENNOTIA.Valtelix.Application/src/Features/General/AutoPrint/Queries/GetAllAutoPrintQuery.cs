/*
 * Paged request for auto-print records. It takes Filter, Sort and PageNo from FilterModel and may
 * be narrowed by a nullable print type.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrint.Queries;

public class GetAllAutoPrintQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<AutoPrintDto>>>
{
    public int? PrintType { get; set; }
}

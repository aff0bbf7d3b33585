/*
 * MediatR request for one auto-print record, selected by code and an optional print type.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrint.Queries;

public class GetAutoPrintQuery : IRequest<BaseCommandResponse<AutoPrintDto>>
{
    public long Code { get; set; }
    public int? PrintType { get; set; }
}

/*
 * Request to set the DoneState of one auto-print report, identified by Code; DoneState may be
 * null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Commands;

public class UpdateAutoPrintStatusCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
    public short? DoneState { get; set; }
}

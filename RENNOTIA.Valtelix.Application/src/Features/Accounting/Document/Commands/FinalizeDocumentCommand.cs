/*
 * Request to finalize vouchers up to a local date given as a string, with an auto-certain flag,
 * answered by a bool response.
 */
using RENNOTIA.Valtelix.Domain.Enums;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

public class FinalizeDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public string ToDateLocal { get; set; }
    public bool AutoCertain { get; set; }
}

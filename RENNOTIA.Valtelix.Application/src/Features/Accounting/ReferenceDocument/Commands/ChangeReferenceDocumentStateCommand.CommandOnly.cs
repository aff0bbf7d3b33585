/*
 * Carries the reference document codes to confirm or unconfirm, with the target state, to its
 * handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;

public class ChangeReferenceDocumentStateCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Codes { get; set; }
    public bool State { get; set; }
}

/*
 * Request naming reference documents to delete by code, answered with a bool response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;

public class DeleteReferenceDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Codes { get; set; }
}

/*
 * Carries the codes of the document items to move out into a new document.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

public class SplitDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long>? DocumentItemCodes { get; set; }
}

/*
 * Carries the numbers of the documents to merge into a single document.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

public class MergeDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long>? Numbers { get; set; }
}

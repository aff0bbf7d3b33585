/*
 * Deletion request holding a fiscal year, document numbers, the requesting system and two flags,
 * with Recycle defaulting to false.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
public class DeleteDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public short FiscalYear { get; set; }
    public IEnumerable<long> Numbers { get; set; }
    public SystemModule RequesterSystem { get; set; }
    public bool DeleteAttachment { get; set; }
    public bool Recycle { get; set; } = false;
}

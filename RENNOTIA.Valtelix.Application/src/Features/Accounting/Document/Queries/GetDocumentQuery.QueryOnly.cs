/*
 * Holds the Number, FiscalYear and IsNote values of a mediator request asking for one DocumentDto.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public class GetDocumentQuery : IRequest<BaseCommandResponse<DocumentDto>>
{
    public long Number { get; set; }
    public bool IsNote { get; set; }
    public short FiscalYear { get; set; }
}

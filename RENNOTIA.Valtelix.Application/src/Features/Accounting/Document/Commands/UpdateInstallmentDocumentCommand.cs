/*
 * A mediator request that identifies an accounting document by its number and fiscal year and
 * carries its installment items. Its response wraps a bool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

public class UpdateInstallmentDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Number { get; set; }

    public short FiscalYear { get; set; }


    public IEnumerable<DocumentItemParamDto> Installments { get; set; }
}

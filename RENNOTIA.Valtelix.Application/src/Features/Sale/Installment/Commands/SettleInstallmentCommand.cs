/*
 * Carries the input for settling installments: the debit article codes that pick them, settlement
 * items and a date.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands;

public class SettleInstallmentCommand : IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// The validator needs this to be non-empty.
    /// </summary>
    public IEnumerable<long> DebitAccArticleCodes { get; set; }
    public IEnumerable<SettleInstallmentItemParamDto> Items { get; set; }
    public DateTime Date { get; set; }
}

/*
 * MediatR request that pairs a set of invoice serials with one flag value and is answered by a
 * response wrapping a bool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

public class ChangeTaxPayersControlInvoiceCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> InvoiceSerials { get; set; }
    public bool TaxPayersIsControled { get; set; }
}

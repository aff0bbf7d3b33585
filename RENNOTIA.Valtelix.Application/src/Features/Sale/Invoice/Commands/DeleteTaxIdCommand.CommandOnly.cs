/*
 * Request naming one invoice by serial; answered with a bool response.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

public class DeleteTaxIdCommand : IRequest<BaseCommandResponse<bool>>
{
    public long InvoiceSerial { get; set; }
}

/*
 * Invoice creation request whose fields all come from InvoiceParamDto; it answers with a long.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

public class CreateInvoiceCommand : InvoiceParamDto,
                                    IRequest<BaseCommandResponse<long>>
{
}

/*
 * Parameterless request; its handler takes scope from the login.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

public class ClearErrorsInvoiceCommand : IRequest<BaseCommandResponse<bool>>
{
}

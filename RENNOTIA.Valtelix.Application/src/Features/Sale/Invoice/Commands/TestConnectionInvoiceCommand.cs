/*
 * Checks the connection to the tax payers system by passing the request's memory id, private key
 * and send type to the tax payers service. The service's response is returned directly.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands
{
    /// <summary>
    /// Carries the credentials to test and the send type that selects how the service connects.
    /// </summary>
    public class TestConnectionInvoiceCommand : IRequest<BaseCommandResponse<bool>>
    {
        public string MemoryId { get; set; }
        public string PrivateKey { get; set; }
        public TaxSendType SendType { get; set; }
    }

    internal sealed class TestConnectionInvoiceCommandHandler : IRequestHandler<TestConnectionInvoiceCommand, BaseCommandResponse<bool>>
    {
        private ITaxPayersService _taxPayersService;
        public TestConnectionInvoiceCommandHandler(ITaxPayersService taxPayersService)
        {
            _taxPayersService = taxPayersService;
        }

        public async Task<BaseCommandResponse<bool>> Handle(TestConnectionInvoiceCommand request, CancellationToken cancellationToken)
        {
            // Only the memory id goes through CodeStringDotNet. The private key is passed exactly
            // as entered in the request.
            return await _taxPayersService.TestConnectionAsync(request.MemoryId.CodeStringDotNet(), request.PrivateKey, request.SendType);
        }
    }
}

/*
 * Switches the taxpayers control flag on or off for a batch of invoices and reports the result
 * through MediatR. The handler takes one unit of work from the context and asks the invoice
 * repository to change each serial in turn. It calls Complete only after every change has
 * succeeded, and it picks the success message from the requested flag value.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Common.Exceptions;
using RENNOTIA.Shared.Common.Extensions;
using System;
namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;
#region Request
public class ChangeTaxPayersControlInvoiceCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> InvoiceSerials { get; set; }

    public bool TaxPayersIsControled { get; set; }
}
#endregion
#region Handler
/// <summary>
/// Represents the handler for the ChangeTaxPayersControlInvoiceCommand request.
/// </summary>
internal sealed class ChangeTaxPayersControlInvoiceCommandHandler : IRequestHandler<ChangeTaxPayersControlInvoiceCommand,BaseCommandResponse<bool>>
{
    #region Private Fields
    private readonly IUnitOfWorkContext unitOfWorkContext;
    #endregion

    #region Ctor
    /// <summary>
    /// Initializes a new instance of the ChangeTaxPayersControlInvoiceCommandHandler class.
    /// </summary>
    /// <param name="unitOfWorkContext">The unit of work context</param>
    public ChangeTaxPayersControlInvoiceCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }
    #endregion

    public async Task<BaseCommandResponse<bool>> Handle(ChangeTaxPayersControlInvoiceCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // A null InvoiceSerials makes foreach throw. An empty one skips the loop, still calls
        // Complete and reports success.
        foreach (var invoiceSerial in request.InvoiceSerials)
        {
          var success=await unitOfWork.InvoiceRepository.ChangeTaxPayersControl(invoiceSerial, request.TaxPayersIsControled);
          // The first serial that the repository reports as unchanged throws NotFoundException, so
          // Complete below is never reached for that request.
          if(!success)
            throw new NotFoundException("Invoice Not Found");
        }
        unitOfWork.Complete();
        return new()
        {
            Message=request.TaxPayersIsControled?"کنترل با موفقیت انجام شد": "کنترل با موفقیت لغو شد",
            Success=true
        };
    }
}
#endregion

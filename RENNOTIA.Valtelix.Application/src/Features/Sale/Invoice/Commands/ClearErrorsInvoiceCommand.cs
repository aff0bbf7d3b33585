/*
 * Deletes every stored taxpayers-system error for the logged-in user's current fiscal year, and
 * returns Data true. The command has no parameters, so the clear cannot be narrowed to certain
 * invoices.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

public class ClearErrorsInvoiceCommand : IRequest<BaseCommandResponse<bool>>
{
}

public sealed class ClearErrorsInvoiceCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITokenHelper tokenHelper)
    : IRequestHandler<ClearErrorsInvoiceCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper = tokenHelper;

    public async Task<BaseCommandResponse<bool>> Handle(ClearErrorsInvoiceCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The year is passed as CurrentYear as it stands, without the short conversion the control
        // handler applies.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear;

        await unitOfWork.InvoiceRepository.ClearTaxPayersErrorsAsync(fiscalYear);

        return new BaseCommandResponse<bool>
        {
            Data = true,
        };
    }
}

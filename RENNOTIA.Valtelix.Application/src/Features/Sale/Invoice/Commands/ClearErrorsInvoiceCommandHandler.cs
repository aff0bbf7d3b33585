/*
 * Clears the stored tax-payers errors for the logged-in user's current fiscal year and returns
 * Data true.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

public sealed class ClearErrorsInvoiceCommandHandler : IRequestHandler<ClearErrorsInvoiceCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public ClearErrorsInvoiceCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                            ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ClearErrorsInvoiceCommand request, CancellationToken cancellationToken)
    {
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear;
        // Only the fiscal year is passed, so clearing is not narrowed to any invoice serial; the
        // command itself carries no fields.
        await _unitOfWorkContext.GetUnitOfWork().InvoiceRepository.ClearTaxPayersErrorsAsync(fiscalYear);

        return new BaseCommandResponse<bool>
                   {
                       Data = true
                   };
    }
}

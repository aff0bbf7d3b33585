/*
 * Clears the tax identifier stored on a sale invoice for the logged-in user's current fiscal year
 * and records an edit log entry holding the removed value. Handle reads the old identifier first,
 * nulls it and a second field through the invoice repository, then logs under a "serial;year" key.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

internal sealed class DeleteTaxIdCommandHandler : IRequestHandler<DeleteTaxIdCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public DeleteTaxIdCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                     ITranslate translate,
                                     ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteTaxIdCommand request, CancellationToken cancellationToken)
    {
        // All three repository calls below go through this one unit of work.
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The short year is used for the read and the log key, while the update receives
        // CurrentYear unconverted.
        short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        // اطلاعات قبلی صورتحساب
        var taxId = await unitOfWork.InvoiceRepository.GetTaxPayersIdAsync(request.InvoiceSerial, fiscalYear);

        // دادن مقدار نال به شناسه مالیاتی
        await unitOfWork.InvoiceRepository.UpdateTaxIdAsync(_tokenHelper.LoginInfo.CurrentYear, request.InvoiceSerial, null, null);

        // Log key is "serial;year", for example "1024;1403".
        await unitOfWork.BaseFactorRepository.InsertLogAsync(_translate.GetValue("حذف شناسه مالیاتی")
                                                                 + " TaxId:" + taxId, "Edit", request.InvoiceSerial + ";" + fiscalYear);

        // Data is true whenever the handler completes; no path returns false, so repository
        // failures surface as exceptions.
        return new BaseCommandResponse<bool>
                   {
                       Data = true,
                       Message = _translate.GetValue("شناسه مالیاتی با موفقیت حذف شد")
                   };
    }
}

using MediatR;
using FluentValidation;
using RENNOTIA.Valtelix.Domain.Common;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

public class DeleteTaxIdCommand : IRequest<BaseCommandResponse<bool>>
{
    public long InvoiceSerial { get; set; }
}

/// <summary>
/// Clears an invoice's tax id and writes an Edit log entry that records the removed id.
/// </summary>
internal sealed class DeleteTaxIdCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    ITokenHelper tokenHelper)
    : IRequestHandler<DeleteTaxIdCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;
    private readonly ITokenHelper _tokenHelper = tokenHelper;

    public async Task<BaseCommandResponse<bool>> Handle(DeleteTaxIdCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        // The id is read before it is cleared, so the log can still show the old value.
        var taxPayersId = await unitOfWork.InvoiceRepository.GetTaxPayersIdAsync(request.InvoiceSerial, fiscalYear);

        // Passing null for both values clears the tax id fields.
        await unitOfWork.InvoiceRepository.UpdateTaxIdAsync(_tokenHelper.LoginInfo.CurrentYear, request.InvoiceSerial, null, null);

        // The log key is "serial;year", for example "1052;1403".
        await unitOfWork.BaseFactorRepository.InsertLogAsync(_translate.GetValue("حذف شناسه مالیاتی") + " TaxId:" + taxPayersId, "Edit", request.InvoiceSerial + ";" + fiscalYear);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("شناسه مالیاتی با موفقیت حذف شد")
        };
    }
}


public sealed class DeleteTaxIdCommandValidator : AbstractValidator<DeleteTaxIdCommand>
{
    public DeleteTaxIdCommandValidator(
        IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate,
        ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Zero or negative serials are rejected before the handler runs.
        RuleFor(c => c.InvoiceSerial).GreaterThan(0).WithMessage(translate.GetValue("لطفا سریال فاکتور را وارد نمایید"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
        });
    }
}

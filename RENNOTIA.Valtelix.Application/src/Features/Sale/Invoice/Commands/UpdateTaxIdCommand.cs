/*
 * Sets the tax id and referenced tax id of one sales invoice in the current fiscal year. The
 * validator requires a positive invoice serial and a tax id of at least 10 characters. It rejects
 * invoices that are already recorded as sent to the tax payers system. Once validation passes, the
 * handler writes through the invoice repository and reports success.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands
{
    public class UpdateTaxIdCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long InvoiceSerial { get; set; }
        public string TaxId { get; set; }
        public string ReferencedTaxId { get; set; }
    }

    internal sealed class UpdateTaxIdCommandHandler : IRequestHandler<UpdateTaxIdCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly ITokenHelper _tokenHelper;

        public UpdateTaxIdCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateTaxIdCommand request, CancellationToken cancellationToken)
        {
            // Passed to the repository as read from the login info. The validator converts the
            // same value with ToShort(-1).
            var currentYear = _tokenHelper.LoginInfo.CurrentYear;
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            await unitOfWork.InvoiceRepository.UpdateTaxIdAsync(currentYear, request.InvoiceSerial, request.TaxId, request.ReferencedTaxId);

            // Data is true whenever the repository call returns without throwing.
            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("شناسه مالیاتی با موفقیت ویرایش شد") };
        }
    }
    public sealed class UpdateTaxIdCommandValidator : AbstractValidator<UpdateTaxIdCommand>
    {
        public UpdateTaxIdCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // A serial of 0 or below is rejected, including the default 0 when the field is
            // omitted.
            RuleFor(c => c.InvoiceSerial).GreaterThan(0).WithMessage(translate.GetValue("لطفا سریال فاکتور را وارد نمایید"));
            // A six-character id fails only the length check. An empty string fails both checks,
            // so both messages can appear. A null id fails only NotEmpty.
            RuleFor(c => c.TaxId).NotEmpty().WithMessage(translate.GetValue("شناسه مالیاتی را وارد نمایید"))
                .MinimumLength(10).WithMessage(translate.GetValue("شناسه مالیاتی نامعتبر است"));
            
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                // A current year that cannot become a short is sent as -1. The failure message
                // includes the invoice serial through the {0} placeholder.
                if (await unitOfWork.InvoiceRepository.IsSendToTaxPayersAsync(command.InvoiceSerial, tokenHelper.LoginInfo.CurrentYear.ToShort(-1)))
                    context.AddFailure(string.Format(translate.GetValue("فاکتور سریال {0} به سامانه مودیان ارسال شده امکان ثبت شناسه وجود ندارد"), command.InvoiceSerial));
            });
        }
    }
}

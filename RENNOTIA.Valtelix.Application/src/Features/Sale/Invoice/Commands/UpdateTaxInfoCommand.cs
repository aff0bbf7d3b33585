/*
 * Saves the supplementary tax office details of one sales invoice. The handler builds a minimal
 * Invoice entity from only the serial, the current fiscal year and an empty time. It fills the
 * entity through SetTaxInfo and persists just its TaxInfo through the invoice repository. The
 * validator limits the customs declaration number to 14 characters.
 */
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.Sale;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands
{
    /// <summary>
    /// Every field after InvoiceSerial is passed unchanged to SetTaxInfo, in the order declared
    /// here.
    /// </summary>
    public class UpdateTaxInfoCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long InvoiceSerial { get; set; }
        public string Tins { get; set; }
        public short? Ft { get; set; }
        public byte Tob { get; set; }
        public string Tinb { get; set; }
        public string Bpn { get; set; }
        public string Scln { get; set; }
        public string Scc { get; set; }
        public string Crn { get; set; }
        public string Billid { get; set; }
        public string Sbc { get; set; }
        public string Bbc { get; set; }
        public string Cdcn { get; set; }
        public string Cdcd { get; set; }
    }

    internal sealed class UpdateTaxInfoCommandHandler : IRequestHandler<UpdateTaxInfoCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly ITokenHelper _tokenHelper;

        public UpdateTaxInfoCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateTaxInfoCommand request, CancellationToken cancellationToken)
        {
            var currentYear = _tokenHelper.LoginInfo.CurrentYear;
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            
            // No stored invoice is loaded. The entity only carries the serial and year, with the
            // fiscal year becoming -1 if the current year cannot be converted to a short.
            var invoice = new Domain.Entities.Sale.Invoice(new InvoiceHeaderParam { Serial = request.InvoiceSerial, FiscalYear = currentYear.ToShort(-1), Time = "" });
            // Arguments are positional, and most of them are strings. Swapping two of them still
            // compiles but stores values in the wrong fields.
            invoice.SetTaxInfo(request.Tins, request.Ft, request.Tob, request.Tinb, request.Bpn, request.Scln, request.Scc, request.Crn, request.Billid, request.Sbc, request.Bbc, request.Cdcn, request.Cdcd);
            // Only the TaxInfo built by SetTaxInfo is written. The rest of the entity is not
            // persisted here.
            await unitOfWork.InvoiceRepository.UpdateTaxInfoAsync(invoice.TaxInfo);

            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("اطلاعات تکمیلی اداره مالیات با موفقیت ثبت شد") };
        }
    }
    public class UpdateTaxInfoCommandValidator : AbstractValidator<UpdateTaxInfoCommand>
    {
        public UpdateTaxInfoCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            var _ = unitOfWorkContext.GetUnitOfWork();

            // A 15-character value is rejected. A null value passes, because the length rule skips
            // null.
            RuleFor(a => a.Cdcn).MaximumLength(14).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای شماره کوتاژ اظهارنامه گمرکی بیش از حد مجاز (14) است"));
        }
    }
}

/*
 * Assigns one tax type and tax template to a batch of sales invoices in the current fiscal year.
 * The validator only requires a non-empty serial list. The handler passes the serials, the year
 * and both integers to the invoice repository in one call, then reports success.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands
{
    public class UpdateTaxTypeAndTemplateCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Every serial in the list receives the same TaxType and TaxTemplate values.
        /// </summary>
        public IEnumerable<long> InvoiceSerials { get; set; }
        public int TaxType { get; set; }
        public int TaxTemplate { get; set; }
    }

    internal sealed class UpdateTaxTypeAndTemplateCommandHandler : IRequestHandler<UpdateTaxTypeAndTemplateCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly ITokenHelper _tokenHelper;

        public UpdateTaxTypeAndTemplateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateTaxTypeAndTemplateCommand request, CancellationToken cancellationToken)
        {
            var invoiceRepository = _unitOfWorkContext.GetUnitOfWork().InvoiceRepository;
            // Becomes -1 when the current year cannot be converted to a short.
            var currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
            // Tax type and template reach the repository exactly as given. No rule in this file
            // checks their values.
            await invoiceRepository.UpdateTaxTypeAndTemplateAsync(request.InvoiceSerials, currentYear, request.TaxType, request.TaxTemplate);

            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("نوع و الگوی مالیاتی فاکتور با موفقیت ویرایش شد") };
        }
    }
    public sealed class UpdateTaxTypeAndTemplateCommandValidator : AbstractValidator<UpdateTaxTypeAndTemplateCommand>
    {
        public UpdateTaxTypeAndTemplateCommandValidator(ITranslate translate)
        {
            // A null list and an empty list both fail this rule.
            RuleFor(c => c.InvoiceSerials).NotEmpty().WithMessage(translate.GetValue("شماره سریال فاکتور وارد نشده"));
        }
    }
}

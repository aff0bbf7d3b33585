/*
 * Declares the request to remove the settlements of a shop invoice, named by its serial and fiscal
 * year, and a validator for it. Only the fiscal year is checked, and it must both exist and be
 * active; the invoice serial is not validated here.
 */
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Constants;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;

public class DeleteShopInvoiceSettlementCommand : IRequest<BaseCommandResponse<bool>>
{
    public long InvoiceSerial { get; set; }
    public short FiscalYear { get; set; }
}
public class DeleteShopInvoiceSettlementCommandValidator : AbstractValidator<DeleteShopInvoiceSettlementCommand>
{
    public DeleteShopInvoiceSettlementCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // A code that exists but is inactive fails with the same message as an unknown code.
        _ = RuleFor(x => x.FiscalYear)
              .MustAsync(async (r, FiscalYear, cancellationToken)
                      => await unitOfWorkContext.GetUnitOfWork().FiscalYearRepository
                              .IsExiteAsync(x => x.Code == r.FiscalYear && x.IsActive, cancellationToken))
              .WithMessage(translate.GetValue("سال مالی صحیح نمی باشد"));
    }
}

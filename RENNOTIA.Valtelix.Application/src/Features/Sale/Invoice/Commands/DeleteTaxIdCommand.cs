/*
 * Defines a request that carries one invoice serial and returns a bool, plus a FluentValidation
 * validator that checks the serial before any handler sees the request.
 */
using MediatR;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

public class DeleteTaxIdCommand : IRequest<BaseCommandResponse<bool>>
{
    public long InvoiceSerial { get; set; }
}


public sealed class DeleteTaxIdCommandValidator : AbstractValidator<DeleteTaxIdCommand>
{
    /// <summary>
    /// Dependencies arrive through the constructor, and the rejection message is translated once,
    /// when the validator is built.
    /// </summary>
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

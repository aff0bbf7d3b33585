/*
 * Defines an update request that carries a commercial book both as an inherited DTO and as the
 * nested CommercialBookIn, and a validator that checks only the nested copy's dates.
 */
using AutoMapper;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Command;

public class UpdateCommercialBookCommand : CommercialBookDto,
    IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// The validator reads dates only from this nested DTO, so it must not be null when validation
    /// runs.
    /// </summary>
    public CommercialBookDto CommercialBookIn { get; set; }
}

public sealed class CommercialBookCommandValidator : AbstractValidator<UpdateCommercialBookCommand>
{
    public CommercialBookCommandValidator(IUnitOfWorkContext unitOfWorkContext,ITranslate translate,ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c)
        .CustomAsync(async (c, context, token) =>
        {
            // Each date check runs on its own, so an invalid start and an invalid end date are
            // both reported at once.
            if (!c.CommercialBookIn.FromDate.IsValidDate())
            {
                context.AddFailure(translate.GetValue("تاریخ شروع معتبر نیست"));
            }
            if (!c.CommercialBookIn.ToDate.IsValidDate())
            {
                context.AddFailure(translate.GetValue("تاریخ اتمام معتبر نیست"));
            }


            return;
        });

    }
}

/*
 * Creates a shopping center. A validator checks the request first: it holds no rules of its own
 * and pulls in the shared ShoppingCenterCommandValidator rules on name, summary and detail
 * account. The handler builds the domain entity from the request, inserts it through the unit of
 * work's ShoppingCenterRepository, and returns the entity's code with a translated success
 * message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.ShoppingCenterAggregate;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Commands
{
    /// <summary>
    /// Inherits the shared fields from ShoppingCenterCommandDto and adds an optional Code, which
    /// may be left null when creating.
    /// </summary>
    public class CreateShoppingCenterCommand : ShoppingCenterCommandDto, IRequest<BaseCommandResponse<long>>
    {
        public short? Code { get; set; }
    }

    internal sealed class CreateShoppingCenterCommandHandler : IRequestHandler<CreateShoppingCenterCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CreateShoppingCenterCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate )
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateShoppingCenterCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();


            // Value throws InvalidOperationException if DetailAccountCode is null, so this handler
            // depends on the validator having rejected such requests first.
            var entity = new Domain.Entities.Sale.ShoppingCenterAggregate.ShoppingCenter(
                name:                   request.Name,
                type:                   request.Type,
                summary:                request.Summary,
                detailAccountCode:      request.DetailAccountCode!.Value,
                userCodes:              request.UserCodes,
                code:                   request.Code);

               // The Code returned below is read from the entity after InsertAsync completes, so
               // it is whatever value the entity holds once the insert is done.
               await unitOfWork.ShoppingCenterRepository.InsertAsync(entity);

            return new BaseCommandResponse<long>
            {
                Data = entity.Code,
                Message = string.Format(_translate.Format_ShoppingCenter_InsertSuccessfully, entity.Name)
            };
        }
    }


    /// <summary>
    /// Holds no rules of its own; all checks come from the shared validator it includes.
    /// </summary>
    public sealed class CreateShoppingCenterCommandValidator : AbstractValidator<CreateShoppingCenterCommand>
    {
        public CreateShoppingCenterCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            Include(new ShoppingCenterCommandValidator(unitOfWorkContext, translate));
        }

    }

    /// <summary>
    /// Typed on the base DTO so that both the create and the update validators can Include the same
    /// rules.
    /// </summary>
    internal sealed class ShoppingCenterCommandValidator : AbstractValidator<ShoppingCenterCommandDto>
    {

        public ShoppingCenterCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {


            // An empty or whitespace name fails NotEmpty, and a name over 100 characters fails the
            // length rule; messages go through translate.GetValue.
            RuleFor(c => c.Name)
               .NotEmpty()
               .WithMessage(translate.ShoppingCenterCodeNotEnteredCorrectly)
               .MaximumLength(100).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام مرکز خرید و فروش بیش از حد مجاز است"));

            // Summary is optional: MaximumLength lets null pass and only rejects text longer than
            // 500 characters.
            RuleFor(c => c.Summary)
                .MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات مرکز خرید و فروش بیشتر از حد مجاز است"));

            // A null code fails NotNull here (GreaterThan lets null pass), which is what makes
            // the handlers' Value read hold.
            RuleFor(c => c.DetailAccountCode)
                .NotNull().WithMessage(translate.GetValue("حساب تفصیل وارد نشده است"))
                .GreaterThan(0L).WithMessage(translate.GetValue("حساب تفصیل وارد نشده است"));

     

       }
    }
}

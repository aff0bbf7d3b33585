/*
 * Updates a shopping center identified by Code. The handler builds a new ShoppingCenter entity
 * from the request, hands it to the repository's UpdateAsync, and returns true with a translated
 * message. The validator requires a positive Code and then includes the shared field rules from
 * ShoppingCenterCommandValidator.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.ShoppingCenterAggregate;
using MediatR;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Commands
{
    public class UpdateShoppingCenterCommand : ShoppingCenterCommandDto, IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Unlike the create command, Code is not nullable here, so a missing value arrives as 0.
        /// </summary>
        public short Code { get; set; }
    }

    internal sealed class UpdateShoppingCenterCommandHandler : IRequestHandler<UpdateShoppingCenterCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public UpdateShoppingCenterCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateShoppingCenterCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The entity is built from the request alone and is not loaded from storage. Any field
            // the caller leaves empty is therefore passed to UpdateAsync empty.
            var entity = new Domain.Entities.Sale.ShoppingCenterAggregate.ShoppingCenter(
                request.Name,
                request.Type,
                request.Summary,
                request.DetailAccountCode.Value,
                request.UserCodes,
                request.Code
                );

            await unitOfWork.ShoppingCenterRepository.UpdateAsync(entity);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = string.Format(_translate.Format_ShoppingCenter_InsertSuccessfully, entity.Name)
            };
        }
    }

    public sealed class UpdateShoppingCenterCommandValidator : AbstractValidator<UpdateShoppingCenterCommand>
    {
        public UpdateShoppingCenterCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // Because Code defaults to 0, this rule is what catches a request sent without a code.
            RuleFor(c => c.Code)
                .GreaterThan(0.ToShort())
                .WithMessage(translate.GetValue("کد مرکز خرید و فروش وارد نشده است"));

            Include(new ShoppingCenterCommandValidator(unitOfWorkContext, translate));
        }
    }
}

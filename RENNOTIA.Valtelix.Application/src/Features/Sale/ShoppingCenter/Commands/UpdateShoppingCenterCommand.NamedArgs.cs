/*
 * Updates a shopping center. The validator requires a positive Code and then adds the shared name,
 * summary and detail account rules. The handler builds a new entity from the request fields and
 * passes it to ShoppingCenterRepository.UpdateAsync, returning true with a translated message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Commands
{
    /// <summary>
    /// Unlike the create command, Code here is a non-nullable short; it defaults to 0 when omitted,
    /// which the validator rejects.
    /// </summary>
    public class UpdateShoppingCenterCommand : ShoppingCenterCommandDto, IRequest<BaseCommandResponse<bool>>
    {
        public short Code { get; set; }
    }

    internal sealed class UpdateShoppingCenterCommandHandler : IRequestHandler<UpdateShoppingCenterCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public UpdateShoppingCenterCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate )
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateShoppingCenterCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

     

            // The entity is built fresh from the request instead of being loaded first, so every
            // field given to the constructor comes from the caller.
            var entity = new Domain.Entities.Sale.ShoppingCenterAggregate.ShoppingCenter(
                name:                   request.Name,
                type:                   request.Type,
                summary:                request.Summary,
                detailAccountCode:      request.DetailAccountCode!.Value,
                userCodes:              request.UserCodes,
                code:                   request.Code);

               await unitOfWork.ShoppingCenterRepository.UpdateAsync(entity);

            // Data is set to true whenever UpdateAsync returns without throwing; this handler
            // checks no other outcome.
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

            // Code must be greater than zero, so a missing code (0) or a negative one is rejected
            // before the shared rules' messages.
            RuleFor(c => c.Code).GreaterThan(((Int16)0).ToShort()!).WithMessage(translate.GetValue("کد مرکز خرید و فروش وارد نشده است"));
     


            Include(new ShoppingCenterCommandValidator(unitOfWorkContext, translate));

       }
    }
}

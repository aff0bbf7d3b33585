/*
 * Deletes a shopping center by code through the repository and replies with a translated success
 * message that names the deleted code.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Commands
{

    internal sealed class DeleteShoppingCenterCommandHandler : IRequestHandler<DeleteShoppingCenterCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeleteShoppingCenterCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        /// <summary>
        /// Existence and invoice-link checks are all in DeleteShoppingCenterCommandValidator, so
        /// this handler deletes without checking.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(DeleteShoppingCenterCommand request, CancellationToken cancellationToken)
        {
            // The delete goes through the current unit of work. Any exception from DeleteAsync
            // propagates, since nothing here catches it.
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            await unitOfWork.ShoppingCenterRepository.DeleteAsync(request.Code);
            // Data is true whenever DeleteAsync returns. The message is the translated template
            // filled with the code by string.Format.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = string.Format(_translate.Format_ShoppingCenter_DeleteSuccessfully, request.Code)
            };
        }
    }
}

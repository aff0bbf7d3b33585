/*
 * Deletes a subsidiary account by code through the unit of work's repository, then writes a "Del"
 * log entry and returns true with a translated message. The log call runs only if the delete does
 * not throw.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands
{

    internal sealed class DeleteSubsidiaryAccountCommandHandler : IRequestHandler<DeleteSubsidiaryAccountCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITranslate _translate;

        public DeleteSubsidiaryAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        /// <summary>
        /// Data is always true once both awaits complete.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(DeleteSubsidiaryAccountCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            await unitOfWork.SubsidiaryAccountRepository.DeleteAsync(request.Code);

            await unitOfWork.SubsidiaryAccountRepository.InsertLogAsync(_translate.GetValue("حذف حساب معین"), "Del", request.Code.ToString());

            // The message is filled with the code, because a delete request supplies no name.
            return new BaseCommandResponse<bool>() { Data = true, Message = string.Format(_translate.GetValue("حساب معین {0} با موفقیت حذف شد"), request.Code) };
        }
    }
}

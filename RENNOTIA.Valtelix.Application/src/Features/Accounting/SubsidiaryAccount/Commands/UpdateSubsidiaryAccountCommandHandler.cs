/*
 * Updates a subsidiary account from a MediatR command. The handler rebuilds the domain entity from
 * the request, re-adds any detail-account-group codes, passes it to the repository's UpdateAsync,
 * logs an "Edit" entry and returns true with a translated message. The entity is built fresh
 * rather than loaded, so the repository receives only what the request supplies.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands
{

    internal sealed class UpdateSubsidiaryAccountCommandHandler : IRequestHandler<UpdateSubsidiaryAccountCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITranslate _translate;

        public UpdateSubsidiaryAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateSubsidiaryAccountCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Unlike create, only six arguments are passed, so no ledger account code goes in. The
            // boolean is derived the same way, true when the year converts to zero or less.
            global::RENNOTIA.Valtelix.Domain.Entities.Accounting.SubsidiaryAccountAggregate.SubsidiaryAccount account = new(
                request.Code,
                request.Name,
                request.LatinName,
                request.AccountNature.ToInt(-1),
                request.InactivateYear,
                request.InactivateYear.ToLong(-1) <= 0
            );


            // A null list leaves the entity with no added groups, and each given code is added in
            // order.
            if (request.DetailAccountGroupCodes != null)
            {
                foreach (var code in request.DetailAccountGroupCodes)
                {
                    account.AddDetailAccountGroup(code);
                }
            }

            // Update runs before logging, so a failed update writes no log entry.
            await unitOfWork.SubsidiaryAccountRepository.UpdateAsync(account);

            await unitOfWork.SubsidiaryAccountRepository.InsertLogAsync(_translate.GetValue("ویرایش حساب معین"), "Edit", request.Code.ToString());

            // Data is always true when both awaits complete; the message uses the request name.
            return new BaseCommandResponse<bool>() { Data = true, Message = string.Format(_translate.GetValue("حساب معین {0} با موفقیت ویرایش شد"), request.Name) };
        }
    }
}

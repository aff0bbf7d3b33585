/*
 * Loads one subsidiary account by code and fills display-only fields on the returned DTO. The
 * handler reads the account, fetches the codes of its linked detail-account groups, and loads
 * those groups onto the DTO. It then sets an active or inactive label by comparing the
 * inactivation year with the logged-in user's current year, and sets a nature label from the
 * nature enum.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;

using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;

using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Enums;
using System;
using System.Threading;
using System.Threading.Tasks;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries
{
    public class GetSubsidiaryAccountQuery : IRequest<BaseCommandResponse<SubsidiaryAccountDto>>
    {
        public long Code { get; set; }
    }
    internal sealed class GetSubsidiaryAccountQueryHandler : IRequestHandler<GetSubsidiaryAccountQuery, BaseCommandResponse<SubsidiaryAccountDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly ITokenHelper _tokenHelper;

        public GetSubsidiaryAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _tokenHelper = tokenHelper;
        }
        public async Task<BaseCommandResponse<SubsidiaryAccountDto>> Handle(GetSubsidiaryAccountQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Every later step writes onto this same DTO instance.
            var result = await unitOfWork.SubsidiaryAccountRepository.GetAsync(request.Code);

            // These codes restrict the group lookup below to the groups linked to this account.
            var linked=await unitOfWork.SubsidiaryAccountRepository.GetAllLinkedDetailAccountGroupCodeAsync(request.Code);

            // Groups are fetched at the DetailAccountType level and limited to the linked codes,
            // with the last two arguments left at their defaults; only the Result part of the
            // returned value is kept.
            result.DetailAccountGroups = (await unitOfWork.DetailAccountGroupRepository.GetAllAsync(Domain.Enums.Accounting.DetailAccountLevel.DetailAccountType,
                linked, default, default)).Result;
            // The account counts as active when it has no inactivation year or that year comes
            // after the current one: with a current year of 10, null or 11 gives Active, while 10
            // or 9 gives InActive.
            result.ActiveStatus = result.InactivateYear is null || result.InactivateYear > _tokenHelper.LoginInfo.CurrentYear ? _translate.Active : _translate.InActive;

            // Each of the three named natures maps to a translated label; any other value falls to
            // the empty string.
            result.AccountNatureName = result.AccountNature switch
            {
                AccountNature.None => _translate.InEffective,
                AccountNature.Debit => _translate.DebtorDuringThePeriod,
                AccountNature.Credit => _translate.CreditorDuringThePeriod,
                _ => ""
            };

            return new BaseCommandResponse<SubsidiaryAccountDto>
            {
                Data = result
            };

        }
    }
}

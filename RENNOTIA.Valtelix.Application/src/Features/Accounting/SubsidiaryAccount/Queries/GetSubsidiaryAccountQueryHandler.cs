/*
 * Returns one subsidiary account as a DTO. The handler loads the account by code, then the codes
 * of its linked detail-account groups, then those groups' DTOs, which it attaches to the result.
 * It then fills two display fields: an active/inactive label compared against the logged-in user's
 * current year, and a translated account-nature name.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using RENNOTIA.Valtelix.Domain.IRepositories.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries
{
    internal sealed class GetSubsidiaryAccountQueryHandler : IRequestHandler<GetSubsidiaryAccountQuery, BaseCommandResponse<SubsidiaryAccountDto>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITranslate _translate;
        private ITokenHelper _tokenHelper;

        public GetSubsidiaryAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _tokenHelper = tokenHelper;
        }

        /// <summary>
        /// The three repository calls are sequential because each depends on the previous result's
        /// code or code list.
        /// </summary>
        public async Task<BaseCommandResponse<SubsidiaryAccountDto>> Handle(GetSubsidiaryAccountQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            SubsidiaryAccountDto result = await unitOfWork.SubsidiaryAccountRepository.GetAsync(request.Code);
            IEnumerable<long> detailGroupCodes = await unitOfWork.SubsidiaryAccountRepository.GetAllLinkedDetailAccountGroupCodeAsync(request.Code);
            // DetailAccountLevel.None is passed together with the linked codes, and only the
            // Result collection of the returned set is kept.
            ResultSet<DetailAccountGroupDto> detailAccountGroups = await unitOfWork.DetailAccountGroupRepository.GetAllAsync(DetailAccountLevel.None, detailGroupCodes);
            result.DetailAccountGroups = detailAccountGroups.Result;
            // The account counts as inactive only when InactivateYear is set and is at or before
            // the login's current year. With a current year of 1403, 1402 or 1403 gives InActive,
            // while 1404 or null gives Active.
            result.ActiveStatus = ((result.InactivateYear.HasValue && result.InactivateYear <= _tokenHelper.LoginInfo.CurrentYear) ? _translate.InActive : _translate.Active);
            // Each known nature maps to a translated label.
            switch (result.AccountNature)
            {
                case AccountNature.None:
                    result.AccountNatureName = _translate.InEffective;
                    break;
                case AccountNature.Debit:
                    result.AccountNatureName = _translate.DebtorDuringThePeriod;
                    break;
                case AccountNature.Credit:
                    result.AccountNatureName = _translate.CreditorDuringThePeriod;
                    break;
                default:
                    // Any other enum value gets an empty name, not an error.
                    result.AccountNatureName = "";
                    break;
            }
            return new BaseCommandResponse<SubsidiaryAccountDto> { Data = result };
        }
    }
}

/*
 * Loads a single subsidiary account by code and decorates it for display. After fetching the DTO,
 * the handler attaches the detail account groups tied to that code. It then sets a translated
 * active or inactive label from the login's current year and a translated label for the account
 * nature.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

internal sealed class GetSubsidiaryAccountHandler : IRequestHandler<GetSubsidiaryAccountQuery, BaseCommandResponse<SubsidiaryAccountDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;


    public GetSubsidiaryAccountHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }
    public async Task<BaseCommandResponse<SubsidiaryAccountDto>> Handle(GetSubsidiaryAccountQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var queryResult = await unitOfWork.SubsidiaryAccountRepository.GetAsync(request.Code);

        // result and queryResult refer to the same DTO, so the AccountNatureName set through
        // queryResult below also appears in the returned result.
        var result = queryResult;

        // گروه تفصیل بستگی دارد به گروه حساب معین
        
        result.DetailAccountGroups = (await unitOfWork.SubsidiaryFloatingRepository.GetAllDetailAccountGroupRelevantToSubsidiaryAccountAsync(request.Code)).ToList();

        // An account counts as inactive once its inactivation year is reached. With an
        // InactivateYear of 5, a CurrentYear of 5 or 6 gives InActive, and a CurrentYear of 4
        // gives Active.
        result.ActiveStatus = result.InactivateYear <= _tokenHelper.LoginInfo.CurrentYear ? _translate.InActive : _translate.Active;

        // Each known AccountNature maps to a translated label, and any other enum value yields an
        // empty string.
        queryResult.AccountNatureName = result.AccountNature switch
        {
            AccountNature.None => _translate.InEffective,
            AccountNature.Debit => _translate.DebtorDuringThePeriod,
            AccountNature.Credit => _translate.CreditorDuringThePeriod,
            _ => ""
        };

        return new BaseCommandResponse<SubsidiaryAccountDto> { Data = result };
    }
}

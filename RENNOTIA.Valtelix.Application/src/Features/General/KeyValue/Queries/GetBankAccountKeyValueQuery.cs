/*
 * Reads the bank-related link settings from section "LinkHesab" of the key-value store and returns
 * them in one BankAccountKeyValueDto. The handler awaits five separate lookups on one unit of work
 * and converts each with ToLong. Four lookups are subsidiary account codes and one is a detail
 * account group code. Any value that is not positive becomes null in the result, which is then
 * wrapped in a BaseCommandResponse.
 */
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

public class GetBankAccountKeyValueQuery : IRequest<BaseCommandResponse<BankAccountKeyValueDto>>
{
}

internal sealed class GetBankAccountKeyValueQueryHandler : IRequestHandler<GetBankAccountKeyValueQuery, BaseCommandResponse<BankAccountKeyValueDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetBankAccountKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<BankAccountKeyValueDto>> Handle(GetBankAccountKeyValueQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var cashSubsidiaryAccountCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Bankha_Moain")).ToLong();
        var payableChequeSubsidiaryAccountCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "As_Pardakhtani_Moain")).ToLong();
        var floatingChequeSubsidiaryAccountCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "CHK_Jaryan_Vosol_Moain")).ToLong();
        var guaranteeSubsidiaryAccountCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Bank_Guarantee_Moain")).ToLong();
        // The group code is read the same way as the subsidiary codes, but it fills the separate
        // DetailAccountGroupCode field.
        var detailAccountGroupCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Bankha_Group")).ToLong();

        // Each field keeps its code only when it is positive. For example, 1101 stays 1101, while
        // 0 or -5 becomes null.
        var data = new BankAccountKeyValueDto()
        {
            CashSubsidiaryAccountCode = cashSubsidiaryAccountCode > 0 ? cashSubsidiaryAccountCode : null,
            PayableChequeSubsidiaryAccountCode = payableChequeSubsidiaryAccountCode > 0 ? payableChequeSubsidiaryAccountCode : null,
            FloatingChequeSubsidiaryAccountCode = floatingChequeSubsidiaryAccountCode > 0 ? floatingChequeSubsidiaryAccountCode : null,
            GuaranteeSubsidiaryAccountCode = guaranteeSubsidiaryAccountCode > 0 ? guaranteeSubsidiaryAccountCode : null,
            DetailAccountGroupCode = detailAccountGroupCode > 0 ? detailAccountGroupCode : null,
        };

        return new BaseCommandResponse<BankAccountKeyValueDto>() { Data = data };
    }
}

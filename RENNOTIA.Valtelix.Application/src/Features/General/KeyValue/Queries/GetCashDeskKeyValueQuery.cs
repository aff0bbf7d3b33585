/*
 * Reads the cash desk link settings from section "LinkHesab" of the key-value store into a
 * CashDeskKeyValueDto. The handler awaits five lookups in sequence on one unit of work and
 * converts each with ToLong. It then copies each positive code into the DTO and sets every other
 * code to null before wrapping the DTO in a BaseCommandResponse. It follows the same pattern as
 * the bank account query, with different keys.
 */
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

public class GetCashDeskKeyValueQuery : IRequest<BaseCommandResponse<CashDeskKeyValueDto>>
{
}


internal sealed class GetCashDeskKeyValueQueryHandler : IRequestHandler<GetCashDeskKeyValueQuery, BaseCommandResponse<CashDeskKeyValueDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCashDeskKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CashDeskKeyValueDto>> Handle(GetCashDeskKeyValueQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var cashSubsidiaryAccountCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Sandoog_Moain")).ToLong();
        // The group code sits between the subsidiary codes but is read and converted exactly like
        // them.
        var detailAccountGroupCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Sandoog_Group")).ToLong();
        var chequeSubsidiaryAccountCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "AsnadNzSandog_Moain")).ToLong();
        var bouncedChequeSubsidiaryAccountCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "AsnadBrSandog_Moain")).ToLong();
        var guaranteeSubsidiaryAccountCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Guarantee_Moain")).ToLong();

        // A non-positive code becomes null. For example, a stored 0 for the guarantee key leaves
        // GuaranteeSubsidiaryAccountCode null.
        var data = new CashDeskKeyValueDto()
        {
            CashSubsidiaryAccountCode = cashSubsidiaryAccountCode > 0 ? cashSubsidiaryAccountCode : null,
            DetailAccountGroupCode = detailAccountGroupCode > 0 ? detailAccountGroupCode : null,
            ChequeSubsidiaryAccountCode = chequeSubsidiaryAccountCode > 0 ? chequeSubsidiaryAccountCode : null,
            BouncedChequeSubsidiaryAccountCode = bouncedChequeSubsidiaryAccountCode > 0 ? bouncedChequeSubsidiaryAccountCode : null,
            GuaranteeSubsidiaryAccountCode = guaranteeSubsidiaryAccountCode > 0 ? guaranteeSubsidiaryAccountCode : null,
        };

        return new BaseCommandResponse<CashDeskKeyValueDto>() { Data = data };
    }
}

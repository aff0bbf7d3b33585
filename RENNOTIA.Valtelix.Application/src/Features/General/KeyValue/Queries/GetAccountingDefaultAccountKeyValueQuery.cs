/*
 * Reads four opening and closing account codes from the key-value store, all under section
 * "LinkHesab", and returns them in one DTO inside a BaseCommandResponse. The empty query class
 * only routes the request to this handler through MediatR. The handler takes one unit of work from
 * the context, awaits each lookup in turn, converts each raw value with ToLong, and turns any code
 * that is not positive into null.
 */
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

public class GetAccountingDefaultAccountKeyValueQuery : IRequest<BaseCommandResponse<AccountingDefaultAccountKeyValueDto>>
{
}

internal sealed class GetAccountingDefaultAccountSettingQueryHandler : IRequestHandler<GetAccountingDefaultAccountKeyValueQuery, BaseCommandResponse<AccountingDefaultAccountKeyValueDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAccountingDefaultAccountSettingQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<AccountingDefaultAccountKeyValueDto>> Handle(GetAccountingDefaultAccountKeyValueQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Each key is read by its own await, and all four reads use the unit of work fetched
        // above.
        var openingSubsidiaryAccountCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Eftetahiyeh_Moein")).ToLong();
        var endSubsidiaryAccountCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Ekhtetamiyeh_Moein")).ToLong();
        var openingDetailAccountCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Eftetahiyeh_HesabTafsil")).ToLong();
        var endDetailAccountCode = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Ekhtetamiyeh_HesabTafsil")).ToLong();

        // Zero or negative codes become null, so a stored 0 reaches the caller as an absent code
        // rather than as account code 0.
        var data = new AccountingDefaultAccountKeyValueDto()
        {
            OpeningSubsidiaryAccountCode = openingSubsidiaryAccountCode > 0 ? openingSubsidiaryAccountCode : null,
            EndSubsidiaryAccountCode = endSubsidiaryAccountCode > 0 ? endSubsidiaryAccountCode : null,
            OpeningDetailAccountCode = openingDetailAccountCode > 0 ? openingDetailAccountCode : null,
            EndDetailAccountCode = endDetailAccountCode > 0 ? endDetailAccountCode : null,
        };

        return new BaseCommandResponse<AccountingDefaultAccountKeyValueDto>() { Data = data };
    }
}

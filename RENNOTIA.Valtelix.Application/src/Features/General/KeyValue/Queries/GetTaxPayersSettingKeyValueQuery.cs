/*
 * Reads ten tax settings from the current unit of work, one awaited call at a time, and returns
 * them in a TaxPayersKeyValueDto. Nine are copied through as the stored strings; only
 * SendOnlyControled is turned into a bool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

internal sealed partial class GetTaxPayersSettingKeyValueQueryHandler : IRequestHandler<GetTaxPayersKeyValueQuery, BaseCommandResponse<TaxPayersKeyValueDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetTaxPayersSettingKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<TaxPayersKeyValueDto>> Handle(GetTaxPayersKeyValueQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // cancellationToken is not passed to any of these reads.
        string? type = await unitOfWork.KeyValueRepository.GetValueAsync("TaxType");
        string? memoryId = await unitOfWork.KeyValueRepository.GetValueAsync("TaxMemoryId");
        string? privateKey = await unitOfWork.KeyValueRepository.GetValueAsync("TaxPrivateKey");
        string? api = await unitOfWork.KeyValueRepository.GetValueAsync("TaxApi");
        string? user = await unitOfWork.KeyValueRepository.GetValueAsync("TaxUser");
        string? token = await unitOfWork.KeyValueRepository.GetValueAsync("TaxToken");
        string? fromDate = await unitOfWork.KeyValueRepository.GetValueAsync("TaxFromDate");
        string? toDate = await unitOfWork.KeyValueRepository.GetValueAsync("TaxToDate");
        // The key is TaxCodeing while the DTO field is NumberingMethod, so searching by one name
        // will not find the other.
        string? numberingMethod = await unitOfWork.KeyValueRepository.GetValueAsync("TaxCodeing");
        string? sendOnlyControled = await unitOfWork.KeyValueRepository.GetValueAsync("TaxSendOnlyControled");


        // SendOnlyControled is false when IsEmpty reports the stored text as empty or when it
        // equals "0" exactly, and true for anything else. So "0" gives false, while "1" or "2"
        // gives true.
        var data = new TaxPayersKeyValueDto
        {
            Type = type,
            Api = api,
            MemoryId = memoryId,
            PrivateKey = privateKey,
            Token = token,
            User = user,
            FromDate = fromDate,
            ToDate = toDate,
            NumberingMethod = numberingMethod,
            SendOnlyControled = !(sendOnlyControled.IsEmpty() || sendOnlyControled == "0"),
            
        };

        var response = new BaseCommandResponse<TaxPayersKeyValueDto>();
        response.Data = data;

        return response;
    }
}

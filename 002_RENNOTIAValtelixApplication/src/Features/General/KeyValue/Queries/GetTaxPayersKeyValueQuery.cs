using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

public class GetTaxPayersKeyValueQuery : IRequest<BaseCommandResponse<TaxPayersKeyValueDto>>
{
}

internal sealed class GetTaxPayersSettingKeyValueQueryHandler : IRequestHandler<GetTaxPayersKeyValueQuery, BaseCommandResponse<TaxPayersKeyValueDto>>
{
    IUnitOfWorkContext _unitOfWorkContext { get; }
    public GetTaxPayersSettingKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// Returns the tax-reporting settings. Every value except SendOnlyControled is passed back as
    /// the stored text.
    /// </summary>
    public async Task<BaseCommandResponse<TaxPayersKeyValueDto>> Handle(GetTaxPayersKeyValueQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        string type = await unitOfWork.KeyValueRepository.GetValueAsync("TaxType", "Public");
        string memoryId = await unitOfWork.KeyValueRepository.GetValueAsync("TaxMemoryId", "Public");
        string privateKey = await unitOfWork.KeyValueRepository.GetValueAsync("TaxPrivateKey", "Public");
        string api = await unitOfWork.KeyValueRepository.GetValueAsync("TaxApi", "Public");
        string user = await unitOfWork.KeyValueRepository.GetValueAsync("TaxUser", "Public");
        string token = await unitOfWork.KeyValueRepository.GetValueAsync("TaxToken", "Public");
        string fromDate = await unitOfWork.KeyValueRepository.GetValueAsync("TaxFromDate", "Public");
        string toDate = await unitOfWork.KeyValueRepository.GetValueAsync("TaxToDate", "Public");
        // The stored key name "TaxCodeing" is spelled this way. Reading it under another spelling
        // would return a different entry.
        string numberingMethod = await unitOfWork.KeyValueRepository.GetValueAsync("TaxCodeing", "Public");
        string sendOnlyControled = await unitOfWork.KeyValueRepository.GetValueAsync("TaxSendOnlyControled", "Public");

        var result = new TaxPayersKeyValueDto()
        {
            Type = type,
            Api = api,
            MemoryId=memoryId,
            PrivateKey=privateKey,
            Token=token,
            User=user,
            FromDate=fromDate,
            ToDate=toDate,
            NumberingMethod=numberingMethod,
            SendOnlyControled= sendOnlyControled.IsEmpty() || sendOnlyControled=="0" ? false : true
        };
        return new BaseCommandResponse<TaxPayersKeyValueDto>() { Data = result };
    }
}

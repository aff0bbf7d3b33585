/*
 * Loads the SMS provider settings from the "Public" key-value section and returns them in a
 * SmsKeyValueDto. Four keys are read in sequence. The stored "Sms_Tel" value is placed in a
 * different field depending on the provider name.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

public sealed class GetSmsKeyValueQuery : IRequest<BaseCommandResponse<SmsKeyValueDto>>
{
}

internal sealed class GetSmsKeyValueQueryHandler : IRequestHandler<GetSmsKeyValueQuery, BaseCommandResponse<SmsKeyValueDto>>
{
    IUnitOfWorkContext _unitOfWorkContext { get; }
    public GetSmsKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<SmsKeyValueDto>> Handle(GetSmsKeyValueQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        string service = await unitOfWork.KeyValueRepository.GetValueAsync("Sms_Service", "Public");
        string tel = await unitOfWork.KeyValueRepository.GetValueAsync("Sms_Tel", "Public");
        string userName = await unitOfWork.KeyValueRepository.GetValueAsync("Sms_UserName", "Public");
        string password = await unitOfWork.KeyValueRepository.GetValueAsync("Sms_Password", "Public");
        SmsKeyValueDto result = new SmsKeyValueDto()
        {
           Service=service, 
           Username=userName,
           Password=password,
           Signature= service=="Pars" ? tel : "",
           Tel= service != "Pars" ? tel : "",
        };
        return new BaseCommandResponse<SmsKeyValueDto>() { Data = result };
    }
}

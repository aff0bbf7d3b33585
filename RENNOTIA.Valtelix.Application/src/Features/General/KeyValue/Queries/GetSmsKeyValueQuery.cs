/*
 * Loads the four SMS settings from the current unit of work and returns them in a SmsKeyValueDto,
 * routing the stored Sms_Tel value to one of two fields according to the service name.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

/// <summary>
/// Carries no parameters; every value comes from stored settings.
/// </summary>
public sealed class GetSmsKeyValueQuery : IRequest<BaseCommandResponse<SmsKeyValueDto>> { }



internal sealed partial class GetSmsKeyValueQueryHandler : IRequestHandler<GetSmsKeyValueQuery, BaseCommandResponse<SmsKeyValueDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSmsKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<SmsKeyValueDto>> Handle(GetSmsKeyValueQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        string? service = await unitOfWork.KeyValueRepository.GetValueAsync("Sms_Service");
        string? tel = await unitOfWork.KeyValueRepository.GetValueAsync("Sms_Tel");
        string? userName = await unitOfWork.KeyValueRepository.GetValueAsync("Sms_UserName");
        string? password = await unitOfWork.KeyValueRepository.GetValueAsync("Sms_Password");


        // The comparison with "Pars" is exact and case-sensitive. When Sms_Service is "Pars",
        // Sms_Tel fills Signature and Tel is empty; for any other value, including null, Sms_Tel
        // fills Tel and Signature is empty.
        var data = new SmsKeyValueDto
        {

            Service = service,
            Username = userName,
            Password = password,
            Signature = service == "Pars" ? tel : "",
            Tel = service != "Pars" ? tel : "",

        };

        var response = new BaseCommandResponse<SmsKeyValueDto>();
        response.Data = data;

        return response;
    }
}

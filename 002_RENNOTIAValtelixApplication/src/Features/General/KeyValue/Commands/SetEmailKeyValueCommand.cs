using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;

/// <summary>
/// Fields are inherited from EmailKeyValueDto, so this command has the same shape as the email
/// settings it stores.
/// </summary>
public class SetEmailKeyValueCommand : EmailKeyValueDto, IRequest<BaseCommandResponse<bool>>
{
}

internal sealed class SetEmailKeyValueCommandHandler : IRequestHandler<SetEmailKeyValueCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public SetEmailKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(SetEmailKeyValueCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.KeyValueRepository.SetKeyValueAsync("Email_Name", request.Name);
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("Email_Port", request.Port.ToString());
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("Email_SmtpServer", request.SmtpServer);
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("Email_SenderAddress", request.SenderEmailAddress);
        // This key's lowercase "password" differs from the other Email_ keys; readers must use
        // this exact spelling.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("Email_password", request.Password);

        return new()
        {
            Data = true,
        };
    }
}

/*
 * Stores SMTP email settings in the "Public" key-value section. The command takes its fields from
 * EmailKeyValueDto, and the handler writes each one under its own key, awaiting each write before
 * the next. It then returns a response with Data set to true.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands
{
    public class SetEmailKeyValueCommand : EmailKeyValueDto, IRequest<BaseCommandResponse<bool>>
    {
    }

    internal sealed partial class SetEmailKeyValueCommandHandler : IRequestHandler<SetEmailKeyValueCommand, BaseCommandResponse<bool>>
    {
        IUnitOfWorkContext _unitOfWorkContext { get; }
        public SetEmailKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SetEmailKeyValueCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("Email_Name", request.Name, "Public");
            // Port is stored as its string form, so readers must parse it back into a number.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("Email_Port", request.Port.ToString(), "Public");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("Email_SmtpServer", request.SmtpServer, "Public");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("Email_SenderAddress", request.SenderEmailAddress, "Public");
            // This key ends in a lower-case "password", unlike the capitalised suffixes of the
            // other email keys, so readers must match it exactly.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("Email_password", request.Password, "Public");
            return new BaseCommandResponse<bool>() { Data = true};
        }
    }

}

using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetEmailKeyValueQuery : IRequest<BaseCommandResponse<EmailKeyValueDto>>
    {
    }

    internal sealed class GetEmailKeyValueQueryHandler : IRequestHandler<GetEmailKeyValueQuery, BaseCommandResponse<EmailKeyValueDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetEmailKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<EmailKeyValueDto>> Handle(GetEmailKeyValueQuery request, CancellationToken cancellationToken)
        {
            var _unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var name = await _unitOfWork.KeyValueRepository.GetValueAsync("Email_Name", "Public", "");

            var port = await _unitOfWork.KeyValueRepository.GetValueAsync("Email_Port", "Public", "");

            var smtpServer = await _unitOfWork.KeyValueRepository.GetValueAsync("Email_SmtpServer", "Public", "");

            var senderAddress = await _unitOfWork.KeyValueRepository.GetValueAsync("Email_SenderAddress", "Public", "");

            var password = await _unitOfWork.KeyValueRepository.GetValueAsync("Email_password", "Public", "");

            return new BaseCommandResponse<EmailKeyValueDto>()
            {
                Data = new EmailKeyValueDto()
                {
                    Name = name,
                    Port = port.ToInt(),
                    SmtpServer = smtpServer,
                    SenderEmailAddress = senderAddress,
                    Password = password,
                }
            };
        }
    }
}

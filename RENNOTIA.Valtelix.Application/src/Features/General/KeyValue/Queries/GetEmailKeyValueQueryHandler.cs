/*
 * Reads the outgoing-mail settings as five separate key-value lookups through the unit of work
 * from the handler's context, and packs them into one EmailKeyValueDto inside a response. Each
 * lookup is awaited before the next starts, so the entries are read one after another rather than
 * in parallel.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{

    internal sealed partial class GetEmailKeyValueQueryHandler : IRequestHandler<GetEmailKeyValueQuery, BaseCommandResponse<EmailKeyValueDto>>
    {

        public async Task<BaseCommandResponse<EmailKeyValueDto>> Handle(GetEmailKeyValueQuery request, CancellationToken cancellationToken)
        {

            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            string name = await unitOfWork.KeyValueRepository.GetValueAsync("Email_Name");
            string port = await unitOfWork.KeyValueRepository.GetValueAsync("Email_Port");
            string server = await unitOfWork.KeyValueRepository.GetValueAsync("Email_SmtpServer");
            string address = await unitOfWork.KeyValueRepository.GetValueAsync("Email_SenderAddress");
            string password = await unitOfWork.KeyValueRepository.GetValueAsync("Email_password");

            // Port is the only entry converted from text, through ToInt with -1 as its argument;
            // the other four, including the password, are copied into the DTO as read.
            EmailKeyValueDto result = new EmailKeyValueDto()
            {
                Name = name,
                Port = port.ToInt(-1),
                SmtpServer = server,
                SenderEmailAddress = address,
                Password = password
            };

            return new BaseCommandResponse<EmailKeyValueDto>
            {
                Data = result
            };
        }
    }
}

/*
 * MediatR request that carries one SMS to store and queue for sending. An empty Database makes the
 * handler fall back to the login database, and an empty ActiveDateLocal leaves the activation time
 * empty.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Sms.Commands
{
    public class CreateSmsCommand : IRequest<BaseCommandResponse<bool>>
    {
        public string MobileNo { get; set; }

        public string Message { get; set; }

        public string Database { get; set; }

        public string ActiveDateLocal { get; set; }

        public string ActiveTime { get; set; }
    }
}

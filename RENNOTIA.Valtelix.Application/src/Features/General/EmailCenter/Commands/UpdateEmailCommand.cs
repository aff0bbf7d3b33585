/*
 * Request object carrying an email's Code plus error text and local send date and time; it expects
 * a bool response.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.General.EmailCenter.Commands
{
    public class UpdateEmailCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
        public string Error { get; set; }
        public string SendDateLocal { get; set; }
        public string SendTime { get; set; }
    }
}

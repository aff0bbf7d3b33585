/*
 * Request type for updating a stored email by Code, with an error text and a local send date and
 * time.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.General.EmailCenter.Commands;

public class UpdateEmailCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
    public string? Error { get; set; }
    public string? SendDateLocal { get; set; }
    public string? SendTime { get; set; }

}

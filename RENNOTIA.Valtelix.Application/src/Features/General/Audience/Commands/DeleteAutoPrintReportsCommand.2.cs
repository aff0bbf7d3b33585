using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Commands;

public class DeleteAutoPrintReportsCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands
{
    /// <summary>
    /// The group is identified only by its numeric code.
    /// </summary>
    public class DeleteDetailAccountGroupCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }
}

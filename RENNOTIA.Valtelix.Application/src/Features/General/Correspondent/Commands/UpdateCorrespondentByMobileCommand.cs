/*
 * Carries a correspondent's code, new family name and mobile number as a MediatR request answered
 * by a boolean command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

public class UpdateCorrespondentByMobileCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
    public string Family { get; set; }
    public string Mobile { get; set; }
}

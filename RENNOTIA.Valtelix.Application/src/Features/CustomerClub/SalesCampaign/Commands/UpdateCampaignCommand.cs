/*
 * Carries an edited campaign: the CampaignParamDto fields plus the Id of the campaign to change.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Commands;

public class UpdateCampaignCommand : CampaignParamDto, IRequest<BaseCommandResponse<bool>>
{
    public int Id { get; set; }
}

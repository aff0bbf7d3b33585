/*
 * MediatR request that carries the Id of the campaign to delete and answers with a bool response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Commands
{
    public class DeleteCampaignCommand : IRequest<BaseCommandResponse<bool>>
    { 
        public int Id { get; set; }
    }
   
}

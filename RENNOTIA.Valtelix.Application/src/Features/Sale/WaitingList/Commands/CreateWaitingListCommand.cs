/*
 * Carries the data for creating a waiting list as a MediatR request: a sale system code, an
 * optional correspondent code and title, a summary, an optional date and its items. The request is
 * answered with a long-typed response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.WaitingList;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.WaitingList.Commands
{
    public class CreateWaitingListCommand : IRequest<BaseCommandResponse<long>>
    {
        public int SaleSystemCode { get; set; }
        public long? CorrespondentCode { get; set; }
        public string CorrespondentTitle { get; set; }
        public string Summary { get; set; }
        public DateTime? Date { get; set; }
        public IEnumerable<WaitingListItemParamDto> Items { get; set; }
    }
}

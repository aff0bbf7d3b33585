/*
 * Lists wage rulings as a paged result set, optionally narrowed to one personnel record. The query
 * inherits its filter, sort and page number from FilterModel. The handler passes these unchanged,
 * together with PersonnelCode, to the repository's GetAllAsync through the current unit of work.
 * It then wraps the returned result set in a response without changing it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Queries
{
    public class GetAllWageRulingQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<WageRulingDto>>>
    {
        public long? PersonnelCode { get; set; }
    }
    internal sealed class GetAllWageRulingQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllWageRulingQuery, BaseCommandResponse<ResultSet<WageRulingDto>>>
    {
        public async Task<BaseCommandResponse<ResultSet<WageRulingDto>>> Handle(GetAllWageRulingQuery request, CancellationToken cancellationToken)
        {
            ResultSet<WageRulingDto> resultSet = await unitOfWorkContext.GetUnitOfWork().WageRulingRepository.GetAllAsync(request.PersonnelCode, request.Filter, request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<WageRulingDto>>() { Data = resultSet };
        }
    }
}

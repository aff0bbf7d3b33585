using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Queries
{
    public class GetActionPersonnelPerformanceQuery : ActionFooterModel, IRequest<BaseCommandResponse<PersonnelPerformanceActionDto>>
    {
        public long? WorkshopCode { get; set; }
        public short? Type { get; set; }
        public long? FromPersonnelCode { get; set; }
        public long? ToPersonnelCode { get; set; }
        public short? Month { get; set; }
        public short? Year { get; set; }
    }

    internal sealed class GetActionPersonnelPerformanceQueryHandler : IRequestHandler<GetActionPersonnelPerformanceQuery, BaseCommandResponse<PersonnelPerformanceActionDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetActionPersonnelPerformanceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<PersonnelPerformanceActionDto>> Handle(GetActionPersonnelPerformanceQuery request, CancellationToken cancellationToken)
        {
            var resultSet = await _unitOfWorkContext.GetUnitOfWork().PersonnelPerformanceRepository.GetActionAsync(request.WorkshopCode, request.Type, request.Year, request.Month, request.FromPersonnelCode, request.ToPersonnelCode, request.ActionFooter, request.Filter);
            return new BaseCommandResponse<PersonnelPerformanceActionDto>()
            {
                Data = resultSet
            };
        }
    }
}

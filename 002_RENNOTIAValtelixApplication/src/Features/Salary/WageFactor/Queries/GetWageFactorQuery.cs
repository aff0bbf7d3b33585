using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Queries
{
    /// <summary>
    /// Looks up one wage factor by its short Code. The handler returns whatever the repository
    /// gives as Data and sets no message.
    /// </summary>
    public class GetWageFactorQuery : IRequest<BaseCommandResponse<WageFactorDto>>
    {
        public short Code { get; set; }
    }

    internal sealed class GetWageFactorQueryHandler : IRequestHandler<GetWageFactorQuery, BaseCommandResponse<WageFactorDto>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public GetWageFactorQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<WageFactorDto>> Handle(GetWageFactorQuery request, CancellationToken cancellationToken)
        {
            var _data = await unitOfWorkContext.GetUnitOfWork().WageFactorRepository.GetAsync(request.Code);

            return new BaseCommandResponse<WageFactorDto>
            {
                Data = _data
            };
        }
    }
}

/*
 * Loads one wage factor by its short Code through the wage-factor repository's GetAsync and
 * returns whatever it yields as Data, with no Message and no check of its own when nothing is
 * found.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Queries;

internal sealed partial class GetWageFactorQueryHandler : IRequestHandler<GetWageFactorQuery, BaseCommandResponse<WageFactorDto>>
{

    public async Task<BaseCommandResponse<WageFactorDto>> Handle(GetWageFactorQuery request, CancellationToken cancellationToken)
    {
        var item = await unitOfWorkContext.GetUnitOfWork().WageFactorRepository.GetAsync(request.Code);
        return new()
        {
            Data = item
        };
    }
}

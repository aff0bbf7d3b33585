/*
 * Supplies the constructor for the wage-factor query handler. It stores the injected unit-of-work
 * context in a readonly field, so every later call uses that same context.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Queries
{

    internal sealed partial class GetWageFactorQueryHandler : IRequestHandler<GetWageFactorQuery, BaseCommandResponse<WageFactorDto>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public GetWageFactorQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
    }
}

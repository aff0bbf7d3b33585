/*
 * Fetches one fiscal year by code and adds local forms of its start and end dates. The handler
 * queries the repository and fills FromDateLocal and ToDateLocal only when a row comes back. An
 * unknown code therefore yields a response whose Data is null.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries
{
    public class GetFiscalYearQuery : IRequest<BaseCommandResponse<FiscalYearDto>>
    {
        public short Code { get; set; }
    }

    internal sealed class GetFiscalYearQueryHandler : IRequestHandler<GetFiscalYearQuery, BaseCommandResponse<FiscalYearDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetFiscalYearQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<FiscalYearDto>> Handle(GetFiscalYearQuery request,
            CancellationToken cancellationToken)
        {
            var fiscalYear = await _unitOfWorkContext.GetUnitOfWork().FiscalYearRepository.GetAsync(request.Code);

            // The null guard keeps the conversion from dereferencing a missing row.
            if (fiscalYear is not null)
            {
                fiscalYear.FromDateLocal = fiscalYear.FromDate.GetSystemDate();
                fiscalYear.ToDateLocal = fiscalYear.ToDate.GetSystemDate();
            }

            return new BaseCommandResponse<FiscalYearDto>
            {
                Data = fiscalYear
            };
        }
    }
}

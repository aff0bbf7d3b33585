/*
 * Answers GetMaxFormulaSerialQuery with the value that GetMaxSerialAsync returns, wrapped in a
 * response with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries
{
    internal sealed class GetMaxFormulaSerialQueryHandler : IRequestHandler<GetMaxFormulaSerialQuery, BaseCommandResponse<long>>
    {
        #region Fields

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        #endregion

        #region CTor

        public GetMaxFormulaSerialQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        #endregion

        public async Task<BaseCommandResponse<long>> Handle(GetMaxFormulaSerialQuery request, CancellationToken cancellationToken)
        {
            // The value is read once per request, so another insert can change the maximum before
            // the caller uses it.
            var serial = await _unitOfWorkContext.GetUnitOfWork().FormulaRepository.GetMaxSerialAsync();

            return new BaseCommandResponse<long> { Data = serial };
        }
    }
}

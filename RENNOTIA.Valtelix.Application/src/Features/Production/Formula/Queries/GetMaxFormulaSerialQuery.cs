/*
 * Reports the largest recipe serial. The handler gets the current unit of work, awaits
 * FormulaRepository.GetMaxSerialAsync and returns that number as Data with no further steps.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

/// <summary>
/// Takes no input and returns the highest recipe serial the repository reports. Nothing here
/// reserves that number; it is only read.
/// </summary>
public class GetMaxFormulaSerialQuery : IRequest<BaseCommandResponse<long>> {
}

internal sealed class GetMaxFormulaSerialQueryHandler
    : IRequestHandler<GetMaxFormulaSerialQuery, BaseCommandResponse<long>> {
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region Constructors

    public GetMaxFormulaSerialQueryHandler(IUnitOfWorkContext unitOfWorkContext) {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    #region Methods

    /// <summary>
    /// The request object has no fields and is not read, so the result depends only on what the
    /// repository holds at call time.
    /// </summary>
    public async Task<BaseCommandResponse<long>> Handle(GetMaxFormulaSerialQuery request,
                                                        CancellationToken cancellationToken) {
        var result = await _unitOfWorkContext.GetUnitOfWork()
                                             .FormulaRepository.GetMaxSerialAsync();

        // Data is the raw maximum, and any next serial derived from it, such as 120 + 1, is left
        // to the caller.
        return new BaseCommandResponse<long> {
                                                 Data = result
                                             };
    }

    #endregion
}

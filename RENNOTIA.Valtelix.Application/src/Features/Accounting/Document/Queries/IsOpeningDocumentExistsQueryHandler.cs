/*
 * Reports whether an opening document exists for the current login's fiscal year by asking the
 * document repository, and wraps the answer in a response.
 */
using System;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

internal sealed class IsOpeningDocumentExistsQueryHandler : IRequestHandler<IsOpeningDocumentExistsQuery, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public IsOpeningDocumentExistsQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }
    /// <summary>
    /// Checks for an opening document only in the fiscal year taken from the login info, whatever
    /// the caller sends.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(IsOpeningDocumentExistsQuery request, CancellationToken cancellationToken)
    {
        // The unit of work is fetched per call, and the request object is never read.
        var unitOfWork=_unitOfWorkContext.GetUnitOfWork();
        // A CurrentYear that does not convert becomes -1, and that value is still passed to the
        // repository.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        var result = await unitOfWork.DocumentRepository.IsExistOpeningDocumentAsync(fiscalYear);

        return new BaseCommandResponse<bool>()
        {
            Data = result,
        };
    }
}

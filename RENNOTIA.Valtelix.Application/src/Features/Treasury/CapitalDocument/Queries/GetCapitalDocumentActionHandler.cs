/*
 * Fetches footer action data for capital documents, using filters like those of the paged list.
 * Admin users pass a null user code and other users pass their own. The repository result goes
 * back unchanged.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

internal sealed class GetCapitalDocumentActionHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITokenHelper tokenHelper)
    : IRequestHandler<GetCapitalDocumentActionQuery, BaseCommandResponse<CapitalDocumentActionDto>>
{
    public async Task<BaseCommandResponse<CapitalDocumentActionDto>> Handle(GetCapitalDocumentActionQuery request, CancellationToken cancellationToken)
    {
        // Arguments are positional and follow the repository signature order. The ninth argument
        // is passed as null here.
        var r = await unitOfWorkContext.GetUnitOfWork().CapitalDocumentRepository
            .GetAllActionAsync(request.ActionFooter, request.FromDate, request.ToDate, request.FromSerial, request.ToSerial, request.IsConfirmed, request.CapitalistCode, tokenHelper.LoginInfo.IsAdminUser ? null : tokenHelper.LoginInfo.UserCode, null, request.Filter);

        return new BaseCommandResponse<CapitalDocumentActionDto>
        {
            Data = r
        };
    }
}

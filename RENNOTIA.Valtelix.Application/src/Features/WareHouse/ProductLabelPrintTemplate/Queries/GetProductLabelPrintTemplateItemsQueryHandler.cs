/*
 * Answers the label-template items query by passing the request's Search and SelectedCode to the
 * template repository's GetItemsAsync. The result set is returned unchanged as Data. No message is
 * added and no error handling happens here, so any repository exception goes to the caller. The
 * unit of work is fetched from the context on each call.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Queries;

internal sealed class GetProductLabelPrintTemplateItemsQueryHandler : IRequestHandler<GetProductLabelPrintTemplateItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetProductLabelPrintTemplateItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetProductLabelPrintTemplateItemsQuery request,
        CancellationToken cancellationToken)
    {
        var items = await unitOfWorkContext.GetUnitOfWork().ProductLabelPrintTemplateRepository.GetItemsAsync(
            request.Search,
            request.SelectedCode);
        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = items,
        };
    }
}

/*
 * Returns label print templates as code and name pairs for a selection list. Search text and the
 * selected code come from ComboItemParamDto and are passed straight to the repository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Queries
{
    public class GetProductLabelPrintTemplateItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
    }
    internal sealed class GetProductLabelPrintTemplateItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetProductLabelPrintTemplateItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetProductLabelPrintTemplateItemsQuery request, CancellationToken cancellationToken)
        {
            // SelectedCode goes to GetItemsAsync with the search text, and the repository's
            // ResultSet is returned as Data unchanged.
            var items = await unitOfWorkContext.GetUnitOfWork().ProductLabelPrintTemplateRepository.GetItemsAsync(
                    request.Search,
                    request.SelectedCode);
            return new BaseCommandResponse<ResultSet<CodeNameModel>>
            {
                Data = items
            };
        }
    }
}

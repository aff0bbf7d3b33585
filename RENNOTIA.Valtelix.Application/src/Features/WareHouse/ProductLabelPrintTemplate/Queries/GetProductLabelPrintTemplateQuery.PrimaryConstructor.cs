/*
 * Fetches a single label print template by Code and wraps the repository's DTO in a command
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Queries
{
    public class GetProductLabelPrintTemplateQuery : IRequest<BaseCommandResponse<ProductLabelPrintTemplateDto>>
    {
        public int Code { get; set; }
    }

    internal sealed class GetProductLabelPrintTemplateQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetProductLabelPrintTemplateQuery, BaseCommandResponse<ProductLabelPrintTemplateDto>>
    {
        public async Task<BaseCommandResponse<ProductLabelPrintTemplateDto>> Handle(GetProductLabelPrintTemplateQuery request, CancellationToken cancellationToken)
        {
            // Whatever GetAsync returns, including for an unknown code, becomes Data without a
            // not-found check here.
            var item = await unitOfWorkContext.GetUnitOfWork().ProductLabelPrintTemplateRepository.GetAsync(
                request.Code);
            return new BaseCommandResponse<ProductLabelPrintTemplateDto>
            {
                Data = item
            };
        }
    }
}

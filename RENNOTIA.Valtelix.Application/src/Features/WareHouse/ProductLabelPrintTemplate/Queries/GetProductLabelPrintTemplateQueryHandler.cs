/*
 * Answers the single-template query sent through MediatR. The Code from the request goes to the
 * current unit of work's template repository, and the returned DTO becomes the response Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Queries;

/// <summary>
/// Returns the template found for the given Code. The repository result goes back unchanged, with
/// no check or message.
/// </summary>
internal sealed class GetProductLabelPrintTemplateQueryHandler : IRequestHandler<GetProductLabelPrintTemplateQuery, BaseCommandResponse<ProductLabelPrintTemplateDto>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetProductLabelPrintTemplateQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ProductLabelPrintTemplateDto>> Handle(GetProductLabelPrintTemplateQuery request,
        CancellationToken cancellationToken)
    {
        // For a Code with no template, Data is whatever GetAsync returns; this handler adds no
        // not-found failure.
        var item = await unitOfWorkContext.GetUnitOfWork().ProductLabelPrintTemplateRepository.GetAsync(request.Code);
        return new BaseCommandResponse<ProductLabelPrintTemplateDto>
        {
            Data = item,
        };
    }
}

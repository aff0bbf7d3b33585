/*
 * Replaces the products assigned to a default summary with the list in the request and stores the
 * summary's IsGeneral flag. The handler loads the currently assigned products and works out which
 * codes to add and which to drop. It inserts the new links, deletes the dropped ones, and then
 * writes the flag.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Commands;

using static RENNOTIA.Valtelix.Domain.Constants.CodeConstants;

public class AssignProductToDefaultSummaryCommand:IRequest<BaseCommandResponse<bool>>
{
    public bool IsGeneral { get; set; }
    public short DefaultSummaryCode { get; set; }
    public List<long> ProductCodes { get; set; } = new ();
}

internal sealed class AssignProductToDefaultSummaryCommandHandler:
    IRequestHandler<AssignProductToDefaultSummaryCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    public AssignProductToDefaultSummaryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }
    
    public async Task<BaseCommandResponse<bool>> Handle(AssignProductToDefaultSummaryCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var products = (await unitOfWork.ProductRepository.GetAllByDefaultSummaryAsync(request.DefaultSummaryCode)).Result;
        
        // Both filters are lazy and run only when their loops enumerate them. For example,
        // assigned {1, 2} with requested {2, 3} inserts 3, deletes 1 and leaves 2. An empty
        // ProductCodes removes every assigned product.
        var deletedItems = products
            .Where(x=>request.ProductCodes.Any(y=>y == x.Code).Not());

        // A code that is repeated in ProductCodes and not yet assigned appears here once per
        // repetition, so it is inserted that many times.
        var createdItems =
            request.ProductCodes.Where(x => products.Any(y => y.Code == x).Not());

        foreach (var item in createdItems)
        {
            await unitOfWork.ProductRepository.InsertDefaultSummaryAsync(request.DefaultSummaryCode, item);
        }
        
        foreach (var item in deletedItems)
        {
            await unitOfWork.ProductRepository.DeleteDefaultSummaryAsync(item.Code, request.DefaultSummaryCode);
        }

        // The flag is written even when no products were added or removed.
        await unitOfWork.DefaultSummaryRepository.UpdateIsGeneralAsync(request.DefaultSummaryCode, request.IsGeneral);
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = translate.GetValue("اختصاص کالا به توضیحات پیش فرض با موفقیت انجام شد"),
        };
    }
}

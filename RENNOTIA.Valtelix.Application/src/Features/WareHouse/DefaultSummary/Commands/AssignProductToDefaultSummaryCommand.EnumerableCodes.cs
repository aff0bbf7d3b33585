/*
 * Makes the set of products attached to a default summary match the request, then stores the
 * summary's IsGeneral flag. It loads the current assignments, inserts codes that are requested but
 * absent, and deletes assignments that are present but not requested. For example, current {1, 2,
 * 3} and requested {2, 3, 4} insert 4 and delete 1, leaving 2 and 3 untouched.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Commands;
public class AssignProductToDefaultSummaryCommand : IRequest<BaseCommandResponse<bool>>
{
    public bool IsGeneral { get; set; }
    public short DefaultSummaryCode { get; set; }
    public IEnumerable<long> ProductCodes { get; set; }
};
internal sealed class AssignProductToDefaultSummaryCommandHandler : IRequestHandler<AssignProductToDefaultSummaryCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public AssignProductToDefaultSummaryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(AssignProductToDefaultSummaryCommand request, CancellationToken cancellationToken)
    {
            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            IEnumerable<long> newProduts;

            ResultSet<CodeNameModel> productsResult = await unitOfWork.ProductRepository.GetAllByDefaultSummaryAsync(request.DefaultSummaryCode); 
        
            IEnumerable<CodeNameModel> products = productsResult.Result;    

            // Both difference queries are deferred and run only inside the loops below. A null
            // ProductCodes throws, and an empty ProductCodes removes every current assignment.
            IEnumerable<CodeNameModel> deletedItems = products.Where(x => !request.ProductCodes.Any(y => y == x.Code));
            
            // A code repeated in the request yields one insert for each occurrence.
            newProduts = request.ProductCodes.Where(x => !products.Any(y => y.Code == x));

            foreach (long product in newProduts)
            {
                await unitOfWork.ProductRepository.InsertDefaultSummaryAsync(request.DefaultSummaryCode, product);
            }    
            foreach (CodeNameModel item in deletedItems)
            {
                // The delete takes the product code first and the summary code second, the reverse
                // of the insert call.
                await unitOfWork.ProductRepository.DeleteDefaultSummaryAsync(item.Code, request.DefaultSummaryCode);
            }
            
            await unitOfWork.DefaultSummaryRepository.UpdateIsGeneralAsync(request.DefaultSummaryCode, request.IsGeneral);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("اختصاص کالا به توضیحات پیش فرض با موفقیت انجام شد")
            };
    }  
}

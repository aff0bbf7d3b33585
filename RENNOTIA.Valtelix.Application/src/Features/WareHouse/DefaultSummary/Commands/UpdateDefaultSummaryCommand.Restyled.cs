/*
 * Renames an existing default summary, identified by Code, and reports success with a translated
 * message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Commands;
public class UpdateDefaultSummaryCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
    public string Name { get; set; }
};
internal sealed class UpdateDefaultSummaryCommandHandler : IRequestHandler<UpdateDefaultSummaryCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateDefaultSummaryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateDefaultSummaryCommand request, CancellationToken cancellationToken)
    {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The entity is built from the request's Name and Code instead of being loaded first,
            // so no stored row is read before UpdateAsync is called.
            RENNOTIA.Valtelix.Domain.Entities.Store.DefaultSummary entity = new(request.Name, request.Code);

            await unitOfWork.DefaultSummaryRepository.UpdateAsync(entity);

            // Data is true whenever UpdateAsync returns without throwing. The handler itself does
            // not check that a summary with that Code existed.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("ویرایش توضیحات پیش فرض با موفقیت انجام شد")
            };
        
    }
}

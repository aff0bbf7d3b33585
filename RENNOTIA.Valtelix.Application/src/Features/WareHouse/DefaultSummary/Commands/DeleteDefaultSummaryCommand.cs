/*
 * Deletes a default summary by its code through the repository and returns true with a translated
 * success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Commands;


public class DeleteDefaultSummaryCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
}

internal sealed class DeleteDefaultSummaryCommandHandler : IRequestHandler<DeleteDefaultSummaryCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    
    public DeleteDefaultSummaryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteDefaultSummaryCommand request, CancellationToken cancellationToken)
    {
        // No existence check is made here. Data is true whenever DeleteAsync completes without
        // throwing, and any exception propagates to the caller.
        await unitOfWorkContext.GetUnitOfWork().DefaultSummaryRepository.DeleteAsync(request.Code);
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = translate.GetValue("توضیحات پیش فرض با موفقیت حذف شد"),
        };
    }
}

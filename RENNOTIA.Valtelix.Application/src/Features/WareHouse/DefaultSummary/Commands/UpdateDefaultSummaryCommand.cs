/*
 * Renames a default summary. The handler builds a new entity from the request's name and code,
 * passes it to the repository update, and then returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Commands;

using static RENNOTIA.Valtelix.Domain.Constants.CodeConstants;

public class UpdateDefaultSummaryCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
}

internal sealed class UpdateDefaultSummaryCommandHandler : IRequestHandler<UpdateDefaultSummaryCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    
    public UpdateDefaultSummaryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }
    
    public async Task<BaseCommandResponse<bool>> Handle(UpdateDefaultSummaryCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // No stored row is loaded first, so the entity sent to UpdateAsync holds only what the
        // constructor sets from these two values. The full type name is needed because the plain
        // name would resolve to the DefaultSummary namespace.
        var entity = new Domain.Entities.Store.DefaultSummary(request.Name, request.Code);

        await unitOfWork.DefaultSummaryRepository.UpdateAsync(entity);
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = translate.GetValue("ویرایش توضیحات پیش فرض با موفقیت انجام شد"),
        };
    }
}

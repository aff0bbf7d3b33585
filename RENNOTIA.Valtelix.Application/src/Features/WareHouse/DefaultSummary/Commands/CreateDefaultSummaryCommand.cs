/*
 * Creates a default summary from a name and returns its code. The entity is built with a null
 * code, and its Code is read only after InsertAsync. The response therefore carries whatever value
 * the entity holds once the repository has inserted it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Commands;

using static RENNOTIA.Valtelix.Domain.Constants.CodeConstants;

public class CreateDefaultSummaryCommand : IRequest<BaseCommandResponse<short>>
{
    public string Name { get; set; } = null!;
}

internal sealed class CreateDefaultSummaryCommandHandler : IRequestHandler<CreateDefaultSummaryCommand, BaseCommandResponse<short>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    
    public CreateDefaultSummaryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<short>> Handle(CreateDefaultSummaryCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The plain name DefaultSummary would resolve to the enclosing feature namespace, so the
        // entity type is written with its full namespace.
        var entity = new Domain.Entities.Store.DefaultSummary(request.Name, null);

        await unitOfWork.DefaultSummaryRepository.InsertAsync(entity);
        return new BaseCommandResponse<short>()
        {
            Data = entity.Code,
            Message = translate.GetValue("توضیحات پیش فرض با موفقیت ثبت شد"),
        };
    }
}

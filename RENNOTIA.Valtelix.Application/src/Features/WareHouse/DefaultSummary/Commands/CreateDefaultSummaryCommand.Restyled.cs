/*
 * Creates a default summary from a name and returns its code with a translated success message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Commands;
public class CreateDefaultSummaryCommand : IRequest<BaseCommandResponse<short>>
{
    public string Name { get; set; }
};
internal sealed class CreateDefaultSummaryCommandHandler : IRequestHandler<CreateDefaultSummaryCommand, BaseCommandResponse<short>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateDefaultSummaryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    /// <summary>
    /// Builds the entity from the name alone and inserts it through the current unit of work. Code
    /// is read from the entity only after InsertAsync completes, so the response carries whatever
    /// value the entity holds after the insert. Exceptions from the insert reach the caller
    /// uncaught.
    /// </summary>
    public async Task<BaseCommandResponse<short>> Handle(CreateDefaultSummaryCommand request, CancellationToken cancellationToken)
    {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            DefaultSummary entity = new(request.Name);

            await unitOfWork.DefaultSummaryRepository.InsertAsync(entity);

            return new BaseCommandResponse<short>
            {
                Data = entity.Code,
                Message = _translate.GetValue("توضیحات پیش فرض با موفقیت ثبت شد")
            };
        
    }
}

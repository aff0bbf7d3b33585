/*
 * Creates a capitalist type by building the entity from the request name, inserting it, and
 * returning entity.Code with a translated success message. Unlike the capitalist handlers, it
 * writes no log entry.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;

internal sealed class CreateCapitalistTypeCommandHandler : IRequestHandler<CreateCapitalistTypeCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateCapitalistTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateCapitalistTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();


        // Only Name comes from the request, and the second constructor argument is passed as null.
        var entity = new Domain.Entities.Treasury.CapitalistType(request.Name,null);

        await unitOfWork.CapitalistTypeRepository.InsertAsync(entity);

        // entity.Code is read after InsertAsync, so the returned value is whatever the entity
        // holds once the insert completes.
        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("نوع تنخواه دار با موفقیت ثبت شد")
        };
    }
}

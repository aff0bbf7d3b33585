/*
 * Updates a store by building a fresh Store entity from the request, including its Code, adding
 * each user code from the request, then passing it to the repository's UpdateAsync and writing an
 * edit log keyed by the store code. A null Users list adds no users. The response carries Data
 * true and a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.StoreAggregate;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;

internal sealed class UpdateStoreCommandHandler : IRequestHandler<UpdateStoreCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;

    public UpdateStoreCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateStoreCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The entity is built rather than loaded, so each constructor value comes from the
        // request, and the seventh constructor argument is always passed as null.
        var entity = new Domain.Entities.Store.StoreAggregate.Store(request.Name, request.Summary, (short)request.StoreType, request.IsAllProductCredit, request.IsAllUserCredit, request.DetailAccountCode, null, request.IsActive, request.Code);
        if (request.Users is not null)
            foreach (var userCode in request.Users)
                entity.AddUser(userCode);

        await unitOfWork.StoreRepository.UpdateAsync(entity);
        await unitOfWork.StoreRepository.InsertLogAsync(_translate.GetValue("ویرایش انبار"), "Edit", entity.Code.ToString());

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("انبار با موفقیت ویرایش شد")
        };
    }
}

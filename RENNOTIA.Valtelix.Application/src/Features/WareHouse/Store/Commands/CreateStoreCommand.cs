/*
 * Creates a store through a MediatR request whose fields come from the shared store DTO plus an
 * optional Code. The handler builds a Store aggregate from the request and attaches each listed
 * user code. It inserts the aggregate through the store repository of the current unit of work,
 * writes a log entry keyed by the store's code, and returns that code with a translated success
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.StoreAggregate;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;

public class CreateStoreCommand : StoreParamDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Optional on create; CreateStoreValidator checks it for duplicates only when it is positive.
    /// </summary>
    public long? Code { get; set; }
}

internal sealed class CreateStoreCommandHandler : IRequestHandler<CreateStoreCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    public CreateStoreCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateStoreCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The type is fully qualified because, inside a namespace ending in Store, the bare name
        // Store would resolve to that namespace rather than to the aggregate.
        var entity = new global::RENNOTIA.Valtelix.Domain.Entities.Store.StoreAggregate.Store(
            request.Name,
            request.Summary,
            (short)request.StoreType,
            request.IsAllProductCredit,
            request.IsAllUserCredit,
            request.DetailAccountCode,
            null,
            request.IsActive,
            request.Code
        );


        // A null Users list creates the store with no users attached.
        if (request.Users is not null)
            foreach (int userCode in request.Users)
                entity.AddUser(userCode);

        await unitOfWork.StoreRepository.InsertAsync(entity);

        // entity.Code is read after InsertAsync, so the log and the response use the code the
        // entity holds at that point rather than request.Code.
        await unitOfWork.StoreRepository.InsertLogAsync(translate.GetValue("ایجاد انبار"), "Ins", entity.Code.ToString());

        return new BaseCommandResponse<long>()
        {
            Data = entity.Code,
            Message = string.Format(translate.GetValue("انبار {0} با موفقیت ثبت شد"), request.Name)
        };
    }

}

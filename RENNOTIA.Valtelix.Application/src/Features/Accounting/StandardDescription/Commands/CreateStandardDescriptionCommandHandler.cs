/*
 * Creates a standard description from the request's summary and subsidiary account code. It
 * inserts the entity, logs the insert under the "Ins" action, and returns the entity's code with a
 * translated success message. The entity is built with a null code, which separates a new record
 * from the update path, where the request's code is passed.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

internal sealed class CreateStandardDescriptionCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<CreateStandardDescriptionCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<long>> Handle(CreateStandardDescriptionCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        RENNOTIA.Valtelix.Domain.Entities.Accounting.StandardDescription entity = new(request.Summary, request.SubsidiaryAccountCode, null);

        await unitOfWork.StandardDescriptionRepository.InsertAsync(entity);

        // Code is read only after InsertAsync returns, so both the log key and the returned Data
        // use the value the entity holds at that point.
        await unitOfWork.StandardDescriptionRepository.InsertLogAsync(_translate.GetValue("ایجاد شرح استاندارد جدید"), "Ins", entity.Code.ToString());

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("شرح استاندارد با موفقیت ایجاد شد")
        };
    }
}

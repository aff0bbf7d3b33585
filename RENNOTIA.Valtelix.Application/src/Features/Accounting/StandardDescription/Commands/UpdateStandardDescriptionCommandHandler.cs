/*
 * Overwrites a standard description with the request's summary and subsidiary account code. It
 * builds a new entity carrying the request's Code, passes it to UpdateAsync, logs the edit under
 * the "Edit" action keyed by that code, and returns true with a translated message. The existing
 * record is not loaded first, so every field the entity carries is taken from the request.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

internal sealed class UpdateStandardDescriptionCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<UpdateStandardDescriptionCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(UpdateStandardDescriptionCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The third argument is the request's Code, whereas the create handler passes null. This
        // is how the entity names the record to update.
        RENNOTIA.Valtelix.Domain.Entities.Accounting.StandardDescription entity = new(request.Summary, request.SubsidiaryAccountCode, request.Code);

        await unitOfWork.StandardDescriptionRepository.UpdateAsync(entity);

        await unitOfWork.StandardDescriptionRepository.InsertLogAsync(_translate.GetValue("ویرایش شرح استاندارد"), "Edit", request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("شرح استاندارد با موفقیت ویرایش شد")
        };
    }
}

/*
 * Deletes one standard description by code, logs the deletion under the "Del" action keyed by that
 * code, and returns true with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

internal sealed class DeleteStandardDescriptionCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteStandardDescriptionCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(DeleteStandardDescriptionCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.StandardDescriptionRepository.DeleteAsync(request.Code);

        // The log is written after the delete, using the request's code. If DeleteAsync throws, no
        // log entry is written.
        await unitOfWork.StandardDescriptionRepository.InsertLogAsync(_translate.GetValue("حذف شرح استاندارد"), "Del", request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("شرح استاندارد با موفقیت حذف شد")
        };
    }
}

/*
 * Deletes a treaty row by passing the request's Code straight to the treaty-row repository's
 * DeleteAsync on the current unit of work. Once DeleteAsync completes, the response always carries
 * Data true and a translated success message; an exception from DeleteAsync propagates out of
 * Handle instead.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;

internal sealed class DeleteTreatyRowCommandHandler : IRequestHandler<DeleteTreatyRowCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;

    public DeleteTreatyRowCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteTreatyRowCommand request, CancellationToken cancellationToken)
    {
        await _unitOfWorkContext.GetUnitOfWork().TreatyRowRepository.DeleteAsync(request.Code);
        return new()
        {
            Data = true,
            Message = _translate.GetValue("ردیف پیمان با موفقیت حذف شد"),
        };
    }
}

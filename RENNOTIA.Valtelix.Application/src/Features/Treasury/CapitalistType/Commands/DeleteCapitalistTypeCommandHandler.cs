/*
 * Deletes a capitalist type by code through the unit of work and returns true with a translated
 * message. This handler writes no log entry and makes no link or existence check.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;

internal sealed class DeleteCapitalistTypeCommandHandler : IRequestHandler<DeleteCapitalistTypeCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteCapitalistTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(DeleteCapitalistTypeCommand request, CancellationToken cancellationToken)
    {
        // If DeleteAsync throws, the exception propagates and no success response is built.
        await _unitOfWorkContext.GetUnitOfWork().CapitalistTypeRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("نوع تنخواه دار با موفقیت حذف شد")
        };
    }
}

/*
 * Handles the command that removes a courier by its short Code through the courier repository,
 * then returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

public class DeleteCourierCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Same short key type that the create handler returns as Data.
    /// </summary>
    public short Code { get; set; }
}


internal sealed class DeleteCourierCommandHandler : IRequestHandler<DeleteCourierCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;


    public DeleteCourierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteCourierCommand request, CancellationToken cancellationToken)
    {


                // No existence check comes first; whatever DeleteAsync does for an unknown Code
                // decides the outcome.
                await _unitOfWorkContext.GetUnitOfWork().CourierRepository.DeleteAsync(request.Code);

                return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("حذف پیک با موفقیت انجام شد") };
    }
}

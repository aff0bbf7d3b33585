/*
 * Deletes a courier by its short code through the courier repository and reports success with a
 * translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

public class DeleteCourierCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Same short type as the code returned by the create handler.
    /// </summary>
    public short Code { get; set; }
}

internal sealed class DeleteCourierCommandHandler : IRequestHandler<DeleteCourierCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    public DeleteCourierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteCourierCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // No existence check is made, so the response is true whenever DeleteAsync completes
        // without throwing, even for a code that matches nothing.
        await unitOfWork.CourierRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("حذف پیک با موفقیت انجام شد")
        };
    }
}

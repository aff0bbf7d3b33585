using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

internal sealed class UpdateCorrespondentLiteCommandHandler(
    IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<UpdateCorrespondentLiteCommand, BaseCommandResponse<bool>>
{
    /// <summary>
    /// Success is reported regardless of whether any row matched the code.
    /// </summary>
    public async System.Threading.Tasks.Task<BaseCommandResponse<bool>> Handle(UpdateCorrespondentLiteCommand request,
        System.Threading.CancellationToken cancellationToken)
    {
        // Argument order differs from the property order: address comes before email, and birthday
        // last.
        await unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.UpdateLiteAsync(request.Code, request.FName,
            request.LName, request.Address, request.Email, request.BirthDay);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("به روز رسانی با موفقیت انجام شد")
        };
    }
}

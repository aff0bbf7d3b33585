/*
 * Updates a correspondent's first name, last name, birthday, email and address by code in one
 * repository call, then returns a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

public class UpdateCorrespondentLiteCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
    public string FName { get; set; }
    public string LName { get; set; }
    /// <summary>
    /// The birthday travels as a string and is passed on unchanged; no parsing happens here.
    /// </summary>
    public string BirthDay { get; set; }
    public string Email { get; set; }
    public string Address { get; set; }
}

internal sealed class UpdateCorrespondentLiteCommandHandler(
    IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<UpdateCorrespondentLiteCommand, BaseCommandResponse<bool>>
{
    public async System.Threading.Tasks.Task<BaseCommandResponse<bool>> Handle(UpdateCorrespondentLiteCommand request,
        System.Threading.CancellationToken cancellationToken)
    {
        // Arguments go in the order Address, Email, BirthDay, which differs from the property
        // order, so any change must follow UpdateLiteAsync's parameter list.
        await unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.UpdateLiteAsync(request.Code, request.FName,
            request.LName, request.Address, request.Email, request.BirthDay);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("به روز رسانی با موفقیت انجام شد")
        };
    }
}

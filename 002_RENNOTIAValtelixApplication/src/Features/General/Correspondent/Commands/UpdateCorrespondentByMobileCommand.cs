using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

/// <summary>
/// Carries a contact code with a family name and mobile number, which the handler passes to the
/// repository's update-by-mobile call.
/// </summary>
public class UpdateCorrespondentByMobileCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
    public string Family { get; set; }
    public string Mobile { get; set; }
}


internal sealed class UpdateCorrespondentByMobileCommandHandler : IRequestHandler<UpdateCorrespondentByMobileCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public UpdateCorrespondentByMobileCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCorrespondentByMobileCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Nothing is checked here, and the reply always reports success once the repository call
        // returns.
        await unitOfWork.CorrespondentRepository.UpdateByMobile(request.Code, request.Family, request.Mobile);

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = "اطلاعات با موفقیت ذخیره شد"
        };
    }
}

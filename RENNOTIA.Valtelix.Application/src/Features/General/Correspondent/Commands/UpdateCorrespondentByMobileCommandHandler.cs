/*
 * Updates a correspondent's Family and Mobile by code in one repository call. It returns Data =
 * true with a fixed message once the call returns, and does no validation of its own.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

internal sealed class UpdateCorrespondentByMobileCommandHandler : IRequestHandler<UpdateCorrespondentByMobileCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public UpdateCorrespondentByMobileCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCorrespondentByMobileCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.CorrespondentRepository.UpdateByMobile(request.Code, request.Family, request.Mobile);

        // The message is a literal here and is not passed through ITranslate, unlike the sibling
        // handlers.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = "اطلاعات با موفقیت ذخیره شد"
        };
    }
}

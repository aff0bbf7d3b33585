/*
 * Applies an edit to the company details. The handler builds a new CompanyInfo entity from the
 * command, hands the whole entity to the repository's UpdateAsync on the current unit of work, and
 * returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Commands;

internal sealed class UpdateCompanyInfoCommandHandler : IRequestHandler<UpdateCompanyInfoCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateCompanyInfoCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCompanyInfoCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Every field, including the picture and the stamp, comes from the command. The stored
        // record is not read first, so fields left empty in the command are passed as empty.
        var entity = new Domain.Entities.General.CompanyInfo(
            request.OwnerName,
            request.Name, request.Summary, request.Email, request.Tel,
            request.Address, request.URL, request.PostalCode, request.EconomicCode, request.NationalCode,
            request.MobileNo, request.PicThumb, request.Stamp, request.IsReal);

        await unitOfWork.CompanyInfoRepository.UpdateAsync(entity);

        // No path here returns false: Data is true once UpdateAsync completes.
        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("مشخصات مالک نرم افزار با موفقیت ویرایش شد") };
    }
}

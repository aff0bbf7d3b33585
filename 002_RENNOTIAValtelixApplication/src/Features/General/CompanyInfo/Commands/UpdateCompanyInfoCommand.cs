using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Commands;

[Display(Name = "UpdateCompanyInfo")]
public class UpdateCompanyInfoCommand : IRequest<BaseCommandResponse<bool>>
{
    public string? Name { get; set; }
    public string? OwnerName { get; set; }
    public string? MobileNo { get; set; }
    public string? Summary { get; set; }
    public string? Email { get; set; }
    public string? Tel { get; set; }
    public string? Address { get; set; }
    public string? URL { get; set; }
    public string? PostalCode { get; set; }
    public string? EconomicCode { get; set; }
    public string? NationalCode { get; set; }
    /// <summary>
    /// These are raw image bytes. UpdateCompanyInfoValidator caps both PicThumb and Stamp at the
    /// configured AllowFileSize.
    /// </summary>
    public byte[]? PicThumb { get; set; }
    public byte[]? Stamp { get; set; }
    public bool IsReal { get; set; }
}

internal sealed class UpdateCompanyInfoCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    IMediator mediator) : IRequestHandler<UpdateCompanyInfoCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateCompanyInfoCommand request, CancellationToken cancellationToken)
    {
        var uow = unitOfWorkContext.GetUnitOfWork();

        // The arguments are positional, and OwnerName comes before Name, the reverse of the
        // property order. Keep this order when editing the call.
        var entity = new Domain.Entities.General.CompanyInfo(
            request.OwnerName, request.Name,
            request.Summary, request.Email,
            request.Tel, request.Address,
            request.URL, request.PostalCode,
            request.EconomicCode, request.NationalCode,
            request.MobileNo, request.PicThumb, request.Stamp,request.IsReal);

        await uow.CompanyInfoRepository.UpdateAsync(entity);

        // This is sent only after UpdateAsync completes, so a failed update never reaches the
        // lock's company name.
        await mediator.Send(new UpdateLockCompanyNameCommand() { CompanyName = request.Name! });


        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("مشخصات مالک نرم افزار با موفقیت ویرایش شد")
        };
    }
}

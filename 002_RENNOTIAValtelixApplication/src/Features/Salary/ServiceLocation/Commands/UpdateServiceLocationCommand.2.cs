using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Commands;
public class UpdateServiceLocationCommand : ServiceLocationParamDto, IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
    public int Id { get; set; }
}
internal sealed class UpdateServiceLocationHandler : IRequestHandler<UpdateServiceLocationCommand, BaseCommandResponse<bool>>
{
    #region Constructors & Headers
    private readonly ITranslate _translate;
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public UpdateServiceLocationHandler(IUnitOfWorkContext unitOfWorkContext,ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    #endregion
    #region BaseCommand
    public async Task<BaseCommandResponse<bool>> Handle(UpdateServiceLocationCommand request, CancellationToken cancellationToken)
    {
        var entity = new Domain.Entities.Salary.ServiceLocation(request.DetailAccountCode, request.TaxDetailAccountCode, request.Name, request.CityCode, request.Exemption, request.State,request.Id,request.Code);
        await _unitOfWorkContext.GetUnitOfWork().ServiceLocationRepository.UpdateAsync(entity);
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("محل خدمت با موفقیت ویرایش شد")
        };
    }
    #endregion
}

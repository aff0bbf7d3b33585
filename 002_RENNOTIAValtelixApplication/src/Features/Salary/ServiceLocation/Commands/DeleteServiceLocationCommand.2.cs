using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Commands;
public class DeleteServiceLocationCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}

internal sealed class DeleteServiceLocationCommandHandler : IRequestHandler<DeleteServiceLocationCommand, BaseCommandResponse<bool>>
{
    #region Constructors & Headers
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public DeleteServiceLocationCommandHandler(IUnitOfWorkContext unitOfWorkContext,ITranslate translate)
    {
        _translate = translate;
        _unitOfWorkContext = unitOfWorkContext;
    }
    #endregion
    #region BaseCommand
    public async Task<BaseCommandResponse<bool>> Handle(DeleteServiceLocationCommand request, CancellationToken cancellationToken)
    {
        await _unitOfWorkContext.GetUnitOfWork().ServiceLocationRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message =_translate.GetValue( "محل خدمت با موفقیت حذف شد")
        };
    }
    #endregion
}

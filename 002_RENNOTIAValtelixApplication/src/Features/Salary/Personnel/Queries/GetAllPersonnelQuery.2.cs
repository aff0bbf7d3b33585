using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

public class GetAllPersonnelQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<PersonnelDto>>>
{
}
internal sealed class GetAllPersonnelQueryHandler : IRequestHandler<GetAllPersonnelQuery, BaseCommandResponse<ResultSet<PersonnelDto>>>
{
    #region Constructors & Headers
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public GetAllPersonnelQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    #endregion
    #region BaseQuery
    public async Task<BaseCommandResponse<ResultSet<PersonnelDto>>> Handle(GetAllPersonnelQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        request.Sort=request.Sort.Replace("RegDate","RegDateLocal").Replace("StartDate","StartDateLocal").Replace("EndDate","EndDateLocal").Replace("BirthDate","BirthDateLocal");
        request.Filter=request.Filter.Replace("dbo.FarsiDate([RegDate])","RegDateLocal").Replace("dbo.FarsiDate([StartDate])","StartDateLocal").Replace("dbo.FarsiDate([EndDate])","EndDateLocal").Replace("dbo.FarsiDate([BirthDate])","BirthDateLocal");
        var personnels = await unitOfWork.PersonnelRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
        foreach (var personnel in personnels.Result)
        {
            personnel.GenderName = _translate.GetValue(personnel.GenderName);
        }
       
        return new BaseCommandResponse<ResultSet<PersonnelDto>>
        {
            Data = personnels
        };
    }
    #endregion
}

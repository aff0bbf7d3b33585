/*
 * Loads one personnel DTO by Code through the repository and returns it after translating its
 * gender label. GenderName, as read from the repository, is used as the ITranslate key and is
 * overwritten with the result before the DTO leaves the handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

internal sealed class GetPersonnelQueryHandler : IRequestHandler<GetPersonnelQuery,
    BaseCommandResponse<PersonnelDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public GetPersonnelQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this._unitOfWorkContext = unitOfWorkContext;
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<PersonnelDto>> Handle(GetPersonnelQuery request, CancellationToken cancellationToken)
    {

        var result = await _unitOfWorkContext.GetUnitOfWork().PersonnelRepository.GetAsync(request.Code);
        // The translation is applied in place on the returned object, so GenderName is translated
        // once per call.
        result.GenderName = _translate.GetValue(result.GenderName);
        return new BaseCommandResponse<PersonnelDto>()
        {
            Data = result
        };
    }
}

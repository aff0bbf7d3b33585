/*
 * Loads one personnel record by Code through PersonnelRepository.GetAsync. It replaces the
 * record's GenderName with its translated text and returns the DTO in a response without a
 * message.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

internal sealed class GetPersonnelQueryHandler : IRequestHandler<GetPersonnelQuery, BaseCommandResponse<PersonnelDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public GetPersonnelQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<PersonnelDto>> Handle(GetPersonnelQuery request, CancellationToken cancellationToken)
    {
        var item = await _unitOfWorkContext.GetUnitOfWork().PersonnelRepository.GetAsync(request.Code);
        // GenderName is overwritten in place with what ITranslate returns for it. The caller
        // therefore receives the translated text, not the value the repository supplied.
        item.GenderName = _translate.GetValue(item.GenderName);
        return new BaseCommandResponse<PersonnelDto> { Data = item };
    }
}

/*
 * Loads one wage ruling by Code from the repository and replaces its GenderName with the
 * translated text before returning it in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Queries
{
    public class GetWageRulingQuery : IRequest<BaseCommandResponse<WageRulingDto>>
    {
        public long Code { get; set; }
    }
    internal sealed class GetWageRulingQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<GetWageRulingQuery, BaseCommandResponse<WageRulingDto>>
    {
        public async Task<BaseCommandResponse<WageRulingDto>> Handle(GetWageRulingQuery request, CancellationToken cancellationToken)
        {
            WageRulingDto wageRuling = await unitOfWorkContext.GetUnitOfWork().WageRulingRepository.GetAsync(request.Code);
            // The result of GetAsync is dereferenced directly, so for this line not to throw, the
            // repository must not return null for the requested Code.
            wageRuling.GenderName = translate.GetValue(wageRuling.GenderName);

            return new BaseCommandResponse<WageRulingDto>() { Data = wageRuling };
        }
    }
}

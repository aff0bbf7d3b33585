/*
 * Defines a MediatR query for the accounting coding settings and its handler. The handler reads
 * the settings through the current unit of work's repository and returns them as the Data of a
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CodeingSetting;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CodeingSetting.Queries
{
    public class GetCodeingSettingQuery : IRequest<BaseCommandResponse<CodeingSettingDto>>
    {

        /// <summary>
        /// Passed unchanged to CodeingSettingRepository.GetAsync; the handler does no check on it.
        /// </summary>
        public string DatabaseName { get; set; }

    }

    internal sealed class GetCodeingSettingQueryHandler : IRequestHandler<GetCodeingSettingQuery, BaseCommandResponse<CodeingSettingDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetCodeingSettingQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<CodeingSettingDto>> Handle(GetCodeingSettingQuery request, CancellationToken cancellationToken)
        {
            // DatabaseName, when given, reads another company's database on the same server.
            var result = await _unitOfWorkContext.GetUnitOfWork().CodeingSettingRepository.GetAsync(request.DatabaseName);

            // The result is wrapped without a null check, so whatever GetAsync returns, including
            // null, becomes Data.
            return new BaseCommandResponse<CodeingSettingDto>()
            {
                Data = result
            };
        }
    }
}

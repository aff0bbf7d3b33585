using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CodeingSetting;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CodeingSetting.Queries
{
    public class GetCodeingSettingQuery : IRequest<BaseCommandResponse<CodeingSettingDto>>
    {

        /// <summary>
        /// Names the database whose coding settings are read; no check on it appears here.
        /// </summary>
        public string DatabaseName { get; set; }

    }
}

using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CodeingSetting.Commands
{
    /// <summary>
    /// Carries the five code lengths; SetCodeingSettingValidator enforces their ranges and nesting.
    /// </summary>
    public class SetCodeingSettingCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Short values; zero or negative is rejected by the validator.
        /// </summary>
        public short GroupAccountLength { get; set; }
        public short LedgerAccountLength { get; set; }
        public short SubsidiaryAccountLength { get; set; }
        public short DetailAccountGroupLength { get; set; }
        public short DetailAccountLength { get; set; }
     
    }
}

/*
 * Carries the Code of one wage ruling to delete through MediatR; the response wraps a bool result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands
{
    public class DeleteWageRulingCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }
}

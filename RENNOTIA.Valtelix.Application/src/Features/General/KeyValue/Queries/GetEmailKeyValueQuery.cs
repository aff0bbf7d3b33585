/*
 * Declares a parameterless query for email key-value settings and its partial handler, which
 * receives a unit-of-work context through its constructor.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    /// <summary>
    /// The query carries no input values.
    /// </summary>
    public class GetEmailKeyValueQuery : IRequest<BaseCommandResponse<EmailKeyValueDto>>
    {
    }

    internal sealed partial class GetEmailKeyValueQueryHandler : IRequestHandler<GetEmailKeyValueQuery, BaseCommandResponse<EmailKeyValueDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetEmailKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
    }
}

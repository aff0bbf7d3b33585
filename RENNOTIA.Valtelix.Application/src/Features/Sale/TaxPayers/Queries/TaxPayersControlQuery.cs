/*
 * Answers a control query about tax payers that carries no parameters. The handler builds a
 * response, sets its Data to a new empty list of strings and returns it. It queries no repository,
 * so each call yields an empty list.
 */
using MediatR;
using Microsoft.AspNetCore.Http.HttpResults;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.TaxPayers.Queries
{
    /// <summary>
    /// The query has no fields, and the handler reads nothing from it.
    /// </summary>
    public class TaxPayersControlQuery : IRequest<BaseCommandResponse<List<string>>>
    {
    }

    public sealed class TaxPayersControlQueryHandler :
        IRequestHandler<TaxPayersControlQuery, BaseCommandResponse<List<string>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;

        public TaxPayersControlQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<List<string>>> Handle(TaxPayersControlQuery request, CancellationToken cancellationToken)
        {
            var result = new BaseCommandResponse<List<string>>();

            var currentYear = _tokenHelper.LoginInfo.CurrentYear;

            // Data is filled with an empty list, so callers receive a list with zero entries.
            result.Data = new List<string>();
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            return result;
        }
    }
}

/*
 * Fills a value-added tax combo box. The query inherits its search text and selected code from
 * ComboItemParamDto. The handler fetches the matching items from the value-added tax repository,
 * then puts one fixed entry in front before returning the set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ValueAdded.Queries
{
    public class GetValueAddedItemsQuery : ComboItemParamDto,
        IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
    }

    internal sealed class GetValueAddedItemsQueryHandler :
        IRequestHandler<GetValueAddedItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        /// <summary>
        /// The translator is used only for the label of the fixed entry.
        /// </summary>
        private readonly ITranslate _translate;


        public GetValueAddedItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext
            , ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        /// <summary>
        /// Returns the repository's combo result set for value-added-tax items, filtered by the
        /// search text, with the "no value added tax" option (code 1) first. The selected code is
        /// passed along as well.
        /// </summary>
        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetValueAddedItemsQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var data = await unitOfWork.ValueAddedTaxRepository.GetItemsAsync(request.Search, request.SelectedCode);
            // Prepend places the entry at index 0 after the repository call, so it leads the list
            // whatever the search text. For example, three returned items become four, with code 1
            // first. ToList materializes the sequence before it is stored in Result.
            data.Result = data.Result.Prepend(new CodeNameModel()
            {
                Code = 1,
                Name = _translate.GetValue("فاقد ارزش افزوده")
            }).ToList();
            return new BaseCommandResponse<ResultSet<CodeNameModel>>()
            {
                Data = data,
            };
        }
    }
}

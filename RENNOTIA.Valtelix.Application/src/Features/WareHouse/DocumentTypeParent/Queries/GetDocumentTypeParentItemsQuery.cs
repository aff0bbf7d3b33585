/*
 * Returns the document type parent items, optionally filtered by a sale flag. The flag is passed
 * straight to the document type repository's GetParentItemsAsync on the current unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentTypeParent.Queries
{
    public class GetDocumentTypeParentItemsQuery: IRequest<BaseCommandResponse<ResultSet<DocumentTypeParentDto>>>
    {
        /// <summary>
        /// A null value is passed as null. The shared validator also calls GetParentItemsAsync
        /// without an argument.
        /// </summary>
        public bool? IsSale { get; set; }
    }

    internal sealed class GetDocumentTypeParentItemsQueryHandler : IRequestHandler<GetDocumentTypeParentItemsQuery, BaseCommandResponse<ResultSet<DocumentTypeParentDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;


        public GetDocumentTypeParentItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) => _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<ResultSet<DocumentTypeParentDto>>> Handle(GetDocumentTypeParentItemsQuery request
            , CancellationToken cancellationToken)
        {
            // The repository result set is returned as the response data without any paging or
            // filtering here.
            var data = await _unitOfWorkContext.GetUnitOfWork().DocumentTypeRepository.GetParentItemsAsync(request.IsSale);

            return new BaseCommandResponse<ResultSet<DocumentTypeParentDto>>() { Data = data };
        }



    }


}

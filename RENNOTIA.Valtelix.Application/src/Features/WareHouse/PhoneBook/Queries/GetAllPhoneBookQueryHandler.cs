/*
 * Returns a page of phone book entries by forwarding the query's Filter, Sort and PageNo unchanged
 * to the repository's GetAllAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.PhoneBook;
using RENNOTIA.Valtelix.Application.Responses;
 
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.PhoneBook.Queries
{
    internal sealed class GetAllPhoneBookQueryHandler : IRequestHandler<GetAllPhoneBookQuery, BaseCommandResponse<ResultSet<PhoneBookDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllPhoneBookQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<ResultSet<PhoneBookDto>>> Handle(GetAllPhoneBookQuery request, CancellationToken cancellationToken)
        {
            // No validation or defaulting of PageNo happens here.
            var result = await _unitOfWorkContext.GetUnitOfWork().PhoneBookRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
            // Only Data is set, and the repository's ResultSet is returned as is, with no message.
            return new BaseCommandResponse<ResultSet<PhoneBookDto>> { Data = result };
        }
    }
}

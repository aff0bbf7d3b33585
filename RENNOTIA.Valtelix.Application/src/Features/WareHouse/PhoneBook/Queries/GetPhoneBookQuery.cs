/*
 * Fetches one phone book entry by Code and wraps it in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.PhoneBook;
using RENNOTIA.Valtelix.Application.Responses;
 
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.PhoneBook.Queries
{
    public class GetPhoneBookQuery : IRequest<BaseCommandResponse<PhoneBookDto>>
    {
        public long Code { get; set; }
    }

    internal sealed class GetPhoneBookQueryHandler : IRequestHandler<GetPhoneBookQuery, BaseCommandResponse<PhoneBookDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetPhoneBookQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<PhoneBookDto>> Handle(GetPhoneBookQuery request, CancellationToken cancellationToken)
        {
            // GetAsync already yields a PhoneBookDto, so no mapping step is needed.
            var result = await _unitOfWorkContext.GetUnitOfWork().PhoneBookRepository.GetAsync(request.Code);
            // There is no null check here. For a Code that matches nothing, Data gets whatever
            // GetAsync returns, which includes the null that the delete and update validators test
            // for.
            return new BaseCommandResponse<PhoneBookDto> { Data = result };
        }
    }
}

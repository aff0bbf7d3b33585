/*
 * Updates customer club group status through the club group repository. The optional date range,
 * minimum purchase and downgrade flag from the command are collected into a name-to-value
 * dictionary. Only values that were set and are meaningful go in, and the result of the update is
 * returned as a success response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Commands
{
    public class UpdateClubGroupStatusBaseOnFactorCommand : IRequest<BaseCommandResponse<bool>>
    {
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public decimal? MinPurchase { get; set; }
        public bool? CanDownGrade { get; set; }
    }

    internal sealed class UpdateClubGroupStatusBaseOnFactorCommandHandler : IRequestHandler<UpdateClubGroupStatusBaseOnFactorCommand, BaseCommandResponse<bool>>
    {
        #region Constructor(s)

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public UpdateClubGroupStatusBaseOnFactorCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        #endregion Constructor(s)

        public async Task<BaseCommandResponse<bool>> Handle(UpdateClubGroupStatusBaseOnFactorCommand request, CancellationToken cancellationToken)
        {
            // Keys come from nameof, so they are the bare property names. For example, a request
            // with only ToDate set produces one entry, "ToDate" mapped to that date.
            Dictionary<string, object> param = new Dictionary<string, object>();


            var state = _unitOfWorkContext.GetUnitOfWork();

            // Null dates are left out rather than sent as null, so a missing bound and an absent
            // key mean the same thing to the repository.
            if (request.FromDate != null)
                param.Add(nameof(request.FromDate), request.FromDate);
            if (request.ToDate != null)
                param.Add(nameof(request.ToDate), request.ToDate);
            // A minimum purchase of 0 is treated like null and omitted, while 500 is added as
            // "MinPurchase" = 500.
            if (request.MinPurchase != null && request.MinPurchase != 0)
                param.Add(nameof(request.MinPurchase), request.MinPurchase);
            // Both null and false leave the key out. When true, the unwrapped bool is stored
            // rather than the nullable value.
            if (request.CanDownGrade != null && request.CanDownGrade == true)
                param.Add(nameof(request.CanDownGrade), request.CanDownGrade.Value);//just in case of true value

            //if no value passed to SP for update , Clear param in order to set default value = null in SP
            if (param.Count == 0)
                param = null;

            // When every field is unset, the repository receives null instead of an empty
            // dictionary.
            var result = await state.ClubGroupRepository.UpdateCustmerClubGroupStatusBaseOnFactorAsync(param);

            return BaseCommandResponse<bool>.Success(result, "اطلاعات با موفقیت به روز شد");
        }
    }
}

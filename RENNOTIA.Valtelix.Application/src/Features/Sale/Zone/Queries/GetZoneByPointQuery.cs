using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Zone;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Zone.Queries
{

    public class GetZoneByPointQuery : IRequest<BaseCommandResponse<CodeNameModel>>
    {
        public ZonePointDto Point { get; set; }
        /// <summary>
        /// SelectedZoneCode is not read by this handler.
        /// </summary>
        public long? SelectedZoneCode { get; set; }
    }

    internal sealed class GetZoneByPointQueryHandler : IRequestHandler<GetZoneByPointQuery, BaseCommandResponse<CodeNameModel>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetZoneByPointQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<CodeNameModel>> Handle(GetZoneByPointQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Page 0 with no filter or sort is used here to fetch every zone, because the point
            // test has to see them all.
            var zones = (await unitOfWork.ZoneRepository.GetAllAsync(null, null, 0)).Result;

            var insideList = new List<CodeNameModel>();

            //به این صورت است که ابتدا افراد نقطه GPS داده شده توسط کاربر را در برای هر ناحیه چک میکند که ببند آیا داخل این ناحیه هست یا خیر اگر هست به لیست اضافه میگند 
            foreach (var zone in zones)
            {
                // The header list carries no outline, so each zone is loaded again to get its
                // points. That costs one extra query per zone.
                var fullZone = await unitOfWork.ZoneRepository.GetAsync(zone.Code);

                if (IsPointInPolygon(request.Point, fullZone.Points.ToList()))
                {
                    insideList.Add(new CodeNameModel
                    {
                        Code = zone.Code,
                        Name = zone.Name,
                    });
                }
            }
            //در این مرحله لیست تمام مناطقی را که در آن نقطه ارسال داده شده قرار گرفته رو به دست می آورد

            // در اینجا بعد از آن بین مناطقی که شامل نقطه می شوند کوچکترین مسطحی رو به دست می آوریم
            if (insideList.Count > 1)
            {
                // When several zones hold the point, the one with the smallest area wins. For
                // nested outlines this picks the innermost zone, and on equal areas the earlier
                // zone stays.
                long smallestCode = insideList.First().Code;
                var smallestZone = await unitOfWork.ZoneRepository.GetAsync(smallestCode);
                double smallestArea = CalculateSphericalArea(smallestZone.Points.ToList());

                for (int i = 1; i < insideList.Count; i++)
                {
                    var currentZone = await unitOfWork.ZoneRepository.GetAsync(insideList[i].Code);
                    double currentArea = CalculateSphericalArea(currentZone.Points.ToList());
                    if (currentArea < smallestArea)
                    {
                        smallestCode = insideList[i].Code;
                        smallestZone = currentZone;
                        smallestArea = currentArea;
                    }
                }

                return new BaseCommandResponse<CodeNameModel> { Data = insideList.Find(x => x.Code == smallestCode) };
            }
            else if (insideList.Count > 0)
            {
                return new BaseCommandResponse<CodeNameModel> { Data = insideList.First() };
            }
            else
            {
                // A point that lies outside every zone gives null data, not an error.
                return new BaseCommandResponse<CodeNameModel> { Data = null };
            }
        }

        /// <summary>
        /// Ray-casting test: it counts how many outline edges a ray from the point crosses, and an
        /// odd count means inside. Lat acts as y and Lng as x. The first condition also keeps the
        /// division by (xj.Lat - xi.Lat) away from zero.
        /// </summary>
        private static bool IsPointInPolygon(ZonePointDto point, List<ZonePointDto> polygon)
        {
            bool isInside = false;
            int n = polygon.Count;

            // j starts at the last vertex, so the closing edge from the last point back to the
            // first is also tested. With no points the loop does not run and the result is false.
            for (int i = 0, j = n - 1; i < n; j = i++)
            {
                var xi = polygon[i];
                var xj = polygon[j];

                if ((xi.Lat > point.Lat) != (xj.Lat > point.Lat) && point.Lng < (xj.Lng - xi.Lng) * (point.Lat - xi.Lat) / (xj.Lat - xi.Lat) + xi.Lng)
                {
                    isInside = !isInside;
                }
            }

            return isInside;
        }

        /// <summary>
        /// Approximate area of the outline on a sphere of radius 6371 km, giving square kilometres.
        /// </summary>
        private double CalculateSphericalArea(List<ZonePointDto> polygon)
        {
            double sum = 0;
            int n = polygon.Count;

            // Every edge is summed, the closing edge from the last point to the first included.
            for (int i = 0; i < n; i++)
            {
                double lat1 = DegreesToRadians(polygon[i].Lat);
                double lat2 = DegreesToRadians(polygon[(i + 1) % n].Lat);
                double lngDelta = DegreesToRadians(polygon[(i + 1) % n].Lng - polygon[i].Lng);

                sum += lngDelta * (2 + Math.Sin(lat1) + Math.Sin(lat2));
            }

            // Abs makes the result independent of whether the points run clockwise or
            // anticlockwise.
            return Math.Abs(sum * 6371 * 6371 / 2);
        }

        private static double DegreesToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}

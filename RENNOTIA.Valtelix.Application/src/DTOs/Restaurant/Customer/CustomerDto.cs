/*
 * Extends the audience header with a thumbnail image as raw bytes and a shipping cost for the
 * customer.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;

namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Customer
{
    public class CustomerDto : AudienceHeaderDto
    {
        public byte[] PicThumb { get; set; }
        public decimal ShippingCost { get; set; }
    }
}

/*
 * Holds one coupon row from the entity context's Coupons set: who offers it, what it says, where,
 * and its limits on use. Service1 reads ExpirationDate, Status, RedemptionsCount, TotalNoOfUses
 * and NoOfUsesPerCustomer to decide whether a coupon is listed or may be redeemed.
 */
namespace TelmeTix
{
    using System;
    
    public class Coupon
    {
        public int CouponId { get; set; }
        public string BusinessName { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string SpecialInstructions { get; set; }
        public string Type { get; set; }
        public string Address { get; set; }
        public Nullable<decimal> Latitude { get; set; }
        public Nullable<decimal> Longitude { get; set; }
        public Nullable<int> BusinessId { get; set; }
        public string CompanyLogo { get; set; }
        public string ProductPicture { get; set; }
        public string Status { get; set; }
        public Nullable<System.DateTime> ExpirationDate { get; set; }
        public Nullable<int> TotalNoOfUses { get; set; }
        public Nullable<int> NoOfUsesPerCustomer { get; set; }
        /// <summary>
        /// InsertCoupon sets this to 0 and UseCoupon adds one per redemption; both listing and
        /// redemption need it to stay below TotalNoOfUses.
        /// </summary>
        public Nullable<int> RedemptionsCount { get; set; }
        public Nullable<bool> IsFeatured { get; set; }
    }
}

/*
 * One row per redemption, written by UseCoupon, which counts rows by user and coupon to enforce
 * the per-customer limit.
 */
namespace TelmeTix
{
    using System;
    
    public class UsedCoupon
    {
        public int Id { get; set; }
        public Nullable<int> CouponId { get; set; }
        public Nullable<int> UserId { get; set; }
        public Nullable<int> BusinessId { get; set; }
        public Nullable<System.DateTime> DateUsed { get; set; }
        public Nullable<decimal> Value { get; set; }
    }
}

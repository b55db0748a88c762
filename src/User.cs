/*
 * Account row for a customer. RegisterUser creates it with activation and verification off, and
 * LoginIn matches it on username and password hash.
 */
namespace TelmeTix
{
    using System;
    
    public class User
    {
        public int UserId { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// RegisterUser sets this to the Base64 hash from HashPassword, not the plain text.
        /// </summary>
        public string Password { get; set; }
        public string Email { get; set; }
        public Nullable<bool> IsVerified { get; set; }
        public string Name { get; set; }
        public Nullable<bool> IsActivated { get; set; }
        public string Phone { get; set; }
        public Nullable<System.DateTime> ActivationExpiry { get; set; }
        public Nullable<decimal> CurrentMonthSavings { get; set; }
        public Nullable<decimal> CurrentYearSavings { get; set; }
        public Nullable<int> NoOfSpinsAvailable { get; set; }
        public Nullable<bool> IsPushNotificationEnabled { get; set; }
    }
}

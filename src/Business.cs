/*
 * Holds one business account record: its key, login name and password, contact details and
 * description, and an approval flag that may also be null.
 */
namespace TelmeTix
{
    using System;
    
    public class Business
    {
        public int BusinessId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string BusinessName { get; set; }
        public string ContactName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Description { get; set; }
        public Nullable<bool> ApprovalRequired { get; set; }
    }
}

/*
 * Implements the service contract over the entity context: each operation opens its own
 * EvneToEntities2, does one query or one save, and disposes it, so calls share no state.
 * Registration hashes the password with HashPassword and stores a new User or Business, and
 * LoginIn hashes the same way and looks for an equal stored hash. Businesses add coupons through
 * InsertCoupon, clients list them through selectCoupon, and UseCoupon checks a coupon's limits
 * before recording a UsedCoupon and raising its redemption count. Outcomes go back in a
 * ReturnResult whose message carries an error text or an id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Security.Cryptography;
using System.Text;
using System.Data.Entity.Validation;

namespace TelmeTix
{
    public class Service1 : IService1
    {
        // Passwords are kept as a PBKDF2 hash salted with the username.
        static string HashPassword(string username, string password)
        {
            // Derives 32 bytes over 100000 SHA-256 iterations and returns them as Base64, a
            // 44-character string. The salt is "TelmeTix" plus the username, so the same username
            // and password always give the same string, which LoginIn needs to match by plain
            // equality. A null password is hashed as empty.
            return Convert.ToBase64String(new Rfc2898DeriveBytes(password ?? "", Encoding.UTF8.GetBytes("TelmeTix" + username), 100000, HashAlgorithmName.SHA256).GetBytes(32));
        }

        public string GetData(string value)
        {
            // A null value gives just "You entered: ".
            return string.Format("You entered: {0}", value);
        }

        public CompositeType GetDataUsingDataContract(CompositeType composite)
        {
            if (composite == null)
            {
                throw new ArgumentNullException("composite");
            }
            if (composite.BoolValue)
            {
                // A default CompositeType comes back with StringValue "Hello Suffix"; with
                // BoolValue false the text is returned unchanged.
                composite.StringValue += "Suffix";
            }
            return composite;
        }

        public ReturnResult RegisterUser(string username, string password, string email, string phone)
        {
            ReturnResult result = new ReturnResult();
            try
            {
                User ue = new User();
                ue.Username = username;
                ue.Name = username;
                // The username is part of the salt, so LoginIn only matches when it receives the
                // same username with the same password.
                ue.Password = HashPassword(username, password);
                ue.Email = email;
                ue.Phone = phone;
                ue.IsActivated = false;
                ue.IsVerified = false;

                using (EvneToEntities2 _db = new EvneToEntities2())
                {
                    _db.Users.Add(ue);
                    _db.SaveChanges();
                }
            }
            catch (Exception e)
            {
                // Every failure, whatever its cause, is reported with this same duplicate-name
                // message.
                result.status = false;
                result.message = "User name already exist";
                return result;
            }
            
            return result;
        }
        
         public ReturnResult LoginIn(string username, string password, string LoginType)
        {
             ReturnResult result = new ReturnResult();
             result.status = true;
             // "0" means no account matched. Status stays true in that case, so callers must test
             // the message and not only status.
             result.message = "0";
             try
             {
                 password = HashPassword(username, password);
                 List<User> udList = new List<User>();
                 List<Business> beList = new List<Business>();


                 using (EvneToEntities2 _db = new EvneToEntities2())
                 {
                     // Only "1" searches Users; any other value, including null, searches
                     // Businesses.
                     if(LoginType =="1"){
                         udList = (from a in _db.Users
                                 where (a.Username == username && a.Password == password)
                                 select a).ToList();
                         

                         if (udList.Count > 0)
                         {
                             result.message = udList[0].UserId.ToString();
                         }
                     }
                         else
                     {
                         beList = (from a in _db.Businesses
                                 where (a.Username == username && a.Password == password)
                                 select a).ToList();


                         if (beList.Count > 0)
                         {
                             result.message = beList[0].BusinessId.ToString();
                         }
                     } 

                 }
             }

             catch (Exception e)
             {
                 result.status = false;
                 // A database error comes back with status false and the exception's own text,
                 // unlike the "0" of a failed match.
                 result.message = e.Message;
                 return result;
             }

             return result;
        }

         public ReturnResult RegisterBusiness(string username, string password, string BusinessName, string  contactName, string Email, string phone, string description)
         {
             ReturnResult result = new ReturnResult();            
             try
             {
                 Business be = new Business();
                 be.Username = username;
                 be.Password = HashPassword(username, password);
                 be.BusinessName = BusinessName;
                 be.ContactName = contactName;
                 be.Description = description;
                 be.Email = Email;
                 be.Phone = phone;
                 be.ApprovalRequired = true;

                 using (EvneToEntities2 _db = new EvneToEntities2())
                 {
                     _db.Businesses.Add(be);
                     _db.SaveChanges();
                 }
             }
             catch (Exception e)
             {
                 result.status = false;
                 // As in RegisterUser, any exception yields this message.
                 result.message = "Business name already exist";
                 return result;
             }

             return result;
         }

        

        //category
         public List<Category>  selectAllCategory()
         {
             try
             {
                 using (EvneToEntities2 _db = new EvneToEntities2())
                 {
                     // ToList runs the query while the context is still open; a deferred query
                     // returned from here would fail once the using block disposes the context.
                     return _db.Categories.ToList();
                 }
             }
             catch (Exception e)
             {
                 throw e;
             }
         }

         /// <summary>
         /// Every argument arrives as text and is converted here. A non-numeric id or count or an
         /// unparsable date throws inside the try and comes back as status false with the
         /// conversion's message, while a null number becomes 0 and a null date becomes
         /// DateTime.MinValue.
         /// </summary>
         public ReturnResult InsertCoupon(string categoryId, string businessId, string description, string specialInstruction,string expiryDate, string totalNoOfUses, string totalNoOfUsesPercustomer, string isFeatured)
         {
             ReturnResult result = new ReturnResult();
             try
             {
                 Coupon coupon = new Coupon();
                 // The category id text is stored as-is in the Category column.
                 coupon.Category = categoryId;
                 coupon.BusinessId =Convert.ToInt32(businessId);
                 coupon.Description = description;
                 coupon.SpecialInstructions = specialInstruction;
                 coupon.ExpirationDate = Convert.ToDateTime(expiryDate);
                 coupon.TotalNoOfUses = Convert.ToInt32(totalNoOfUses);
                 coupon.NoOfUsesPerCustomer = Convert.ToInt32(totalNoOfUsesPercustomer);
                 // Only the exact string "1" marks the coupon as featured; anything else,
                 // including "true", stores false.
                 coupon.IsFeatured = isFeatured == "1";
                 // Starting at 0 lets the RedemptionsCount < TotalNoOfUses tests in selectCoupon
                 // and UseCoupon compare real numbers; a null count would make them fail.
                 coupon.RedemptionsCount = 0;

                 using (EvneToEntities2 _db = new EvneToEntities2())
                 {
                     _db.Coupons.Add(coupon);
                     _db.SaveChanges();
                 }
             }
             catch (Exception ee)
             {
                 result.status = false;
                 result.message = ee.Message;
                 return result;
             }

             return result;
         }

         public List<Coupon> selectCoupon(string isFeatured)
         {
             try
             {
                 using (EvneToEntities2 _db = new EvneToEntities2())
                 {                    
                     // Read once, so every row is compared against the same UTC instant, sent as a
                     // query parameter.
                     var currentDate = DateTime.UtcNow;
                     // A coupon is listed only if it expires after now, has Status "1" and has
                     // uses left; for example RedemptionsCount 5 against TotalNoOfUses 5 is
                     // excluded. In SQL a null in any of these columns makes the row fail the
                     // test.
                     var coupons = (from a in _db.Coupons
                                    where (a.ExpirationDate > currentDate && a.Status == "1" && a.RedemptionsCount < a.TotalNoOfUses)
                                    select a);

                     // The featured filter is composed onto the same IQueryable, so it all runs as
                     // one SQL query; any value other than "1" returns featured and unfeatured
                     // coupons alike.
                     if (isFeatured == "1")
                     {
                         coupons = coupons.Where(a => a.IsFeatured == true);
                     }

                     return coupons.ToList();
                 }
             }
             catch (Exception e)
             {
                 throw e;
             }
         }

        

         public ReturnResult UseCoupon(string couponIdS, string businessIdS, string UserIdS, string valueS)
         {
             // These conversions run before the try, so a non-numeric argument throws to the
             // caller instead of returning a ReturnResult; a null argument converts to 0.
             int couponId = Convert.ToInt32(couponIdS);
             int businessId = Convert.ToInt32(businessIdS);
             int UserId = Convert.ToInt32(UserIdS);
             int value=Convert.ToInt32(valueS);
             ReturnResult result = new ReturnResult();
             result.status = true;
             try
             {
                 using (EvneToEntities2 _db = new EvneToEntities2())
                 {
                     DateTime? DateUsed = DateTime.UtcNow;

                     // Counts this user's earlier redemptions of this coupon in UsedCoupons.
                     int count = _db.UsedCoupons.Where(a => a.UserId == UserId && a.CouponId == couponId).Count();
                     // If no coupon has this id, coupon is null and the next test throws, so the
                     // catch returns status false with the exception message.
                     Coupon coupon = _db.Coupons.Where(a => a.CouponId == couponId).FirstOrDefault();

                     // Limits are checked per customer first, then expiry and status, then total
                     // uses, and only the first failure is reported. With NoOfUsesPerCustomer 2
                     // and count 2, 2 < 2 is false and the call is refused; a null limit makes the
                     // lifted comparison false, so it is refused too.
                     if (!(count < coupon.NoOfUsesPerCustomer))
                     {                        
                         result.status = false;
                         result.message = "You cann't redemed this coupon.Because you already redeemed " + count + " times.";
                         return result;
                     }

                     if (!(coupon.ExpirationDate > DateUsed && coupon.Status == "1"))
                     {
                         result.status = false;
                         result.message = "You cann't redemed this coupon.Because it is expired or inactive.";
                         return result;
                     }

                     // Same null rule: a null RedemptionsCount or TotalNoOfUses makes the test
                     // false and the redemption is refused.
                     if(!(coupon.RedemptionsCount < coupon.TotalNoOfUses)){
                         result.status = false;
                         result.message = "You cann't redemed this coupon.Because it exced it limits .";
                         return result;
                     }

                     UsedCoupon us = new UsedCoupon();
                     us.BusinessId = businessId;
                     us.UserId = UserId;
                     us.CouponId = couponId;
                     us.DateUsed = DateUsed;
                     // The integer argument is widened into the decimal Value column.
                     us.Value = value;
                     // The coupon is tracked by this context, so this change and the new
                     // UsedCoupon row are both written by the single SaveChanges below.
                     coupon.RedemptionsCount = coupon.RedemptionsCount + 1;

                     _db.UsedCoupons.Add(us);
                     _db.SaveChanges();
                 }
             }
             catch (Exception e)
             {
                 result.status = false;
                 result.message = e.Message;
                 return result;
             }

             return result;
         }
    }
}

/*
 * Tests Service1's account, category and coupon calls against the EvneToEntities2 database,
 * checking both the ReturnResult each call gives and the rows it leaves. xUnit makes a new
 * instance for every test, so the constructor rebuilds the database each time and no test sees
 * another's rows. AddCoupon inserts through the service and then edits the newest row directly to
 * set its Status.
 */
using System;
using System.Configuration;
using System.Data.Entity.Core.EntityClient;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using Xunit;

namespace TelmeTix.Tests
{
    // Each test runs on a fresh database made from schema.sql where App.config points.
    public class DatabaseTests
    {
        Service1 service = new Service1();
        /// <summary>
        /// This is a date 30 days ahead in the same yyyy-MM-dd text form that the service is given
        /// for expiry dates, so coupons using it count as unexpired.
        /// </summary>
        string future = DateTime.UtcNow.AddDays(30).ToString("yyyy-MM-dd");

        public DatabaseTests()
        {
            // Unwraps the entity connection string to the inner SQLite one, whose DataSource is
            // the database file path.
            string connection = new EntityConnectionStringBuilder(ConfigurationManager.ConnectionStrings["EvneToEntities2"].ConnectionString).ProviderConnectionString;
            // File.Delete does nothing when the file is absent, so a first run works too, and the
            // schema script then builds the file afresh.
            File.Delete(new SqliteConnectionStringBuilder(connection).DataSource);
            using (SqliteConnection db = new SqliteConnection(connection))
            {
                db.Open();
                new SqliteCommand(File.ReadAllText("schema.sql"), db).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Adds a coupon for business 7 with one use per customer, then overwrites Status on the
        /// row just made. It returns the new CouponId as text, ready for UseCoupon.
        /// </summary>
        string AddCoupon(string description, string expiry, string total, string featured, string status)
        {
            Assert.True(service.InsertCoupon("1", "7", description, "", expiry, total, "1", featured).status);
            using (EvneToEntities2 db = new EvneToEntities2())
            {
                // The highest CouponId is taken as the row just inserted, which holds while keys
                // grow with each insert.
                Coupon coupon = db.Coupons.OrderByDescending(c => c.CouponId).First();
                coupon.Status = status;
                db.SaveChanges();
                return coupon.CouponId.ToString();
            }
        }

        [Fact]
        public void RegisterUserThenLogIn()
        {
            service.RegisterUser("amy", "pw", "", "");
            Assert.True(service.RegisterUser("ann", "pw", "ann@example.com", "555").status);
            // The third argument picks the account kind: 1 for users here, 2 for businesses below.
            // The message is 2 for right credentials and 0 for a wrong password.
            Assert.Equal("2", service.LoginIn("ann", "pw", "1").message);
            Assert.Equal("0", service.LoginIn("ann", "wrong", "1").message);
            // First() has no order, so it checks whichever row comes first; both users used pw, so
            // either one shows the password is not stored as given.
            Assert.NotEqual("pw", new EvneToEntities2().Users.First().Password);
        }

        [Fact]
        public void RegisterBusinessThenLogIn()
        {
            service.RegisterBusiness("mart", "pw", "", "", "", "", "");
            Assert.True(service.RegisterBusiness("shop", "pw", "Shop", "Bob", "bob@example.com", "555", "Food").status);
            Assert.Equal("2", service.LoginIn("shop", "pw", "2").message);
        }

        [Fact]
        public void RegisterRefusesTakenName()
        {
            service.RegisterUser("ann", "pw", "", "");
            ReturnResult user = service.RegisterUser("ann", "other", "", "");
            Assert.False(user.status);
            Assert.Equal("User name already exist", user.message);
            service.RegisterBusiness("shop", "pw", "", "", "", "", "");
            // A repeated business name is refused the same way as a repeated user name.
            Assert.Equal("Business name already exist", service.RegisterBusiness("shop", "pw", "", "", "", "", "").message);
        }

        [Fact]
        public void SelectAllCategoryListsCategories()
        {
            using (EvneToEntities2 db = new EvneToEntities2())
            {
                db.Categories.Add(new Category { Name = "Food" });
                db.Categories.Add(new Category { Name = "Travel" });
                db.SaveChanges();
            }
            Assert.Equal(new[] { "Food", "Travel" }, service.selectAllCategory().Select(c => c.Name));
        }

        [Fact]
        public void InsertCouponStoresCouponAndRefusesBadDate()
        {
            Assert.True(service.InsertCoupon("3", "7", "Half off", "", "2031-05-01", "10", "2", "1").status);
            // An unparseable date fails the call and stores no row, as Single below confirms.
            Assert.False(service.InsertCoupon("3", "7", "Half off", "", "someday", "10", "2", "1").status);
            using (EvneToEntities2 db = new EvneToEntities2())
            {
                Coupon c = db.Coupons.Single();
                // The expected values trace the arguments: category "3" stays text, "7" becomes 7,
                // "2031-05-01" becomes a date, "10" and "2" become ints, "1" becomes true, and
                // redemptions start at 0.
                Assert.Equal(new object[] { "3", 7, new DateTime(2031, 5, 1), 10, 2, 0, true },
                    new object[] { c.Category, c.BusinessId, c.ExpirationDate, c.TotalNoOfUses, c.NoOfUsesPerCustomer, c.RedemptionsCount, c.IsFeatured });
            }
        }

        [Fact]
        public void SelectCouponListsOnlyLiveCoupons()
        {
            AddCoupon("featured", future, "5", "1", "1");
            AddCoupon("plain", future, "5", "0", "1");
            // Only the first two coupons are live. Each of the last three fails one test: a past
            // expiry, status 0, or a total of 0 uses.
            AddCoupon("expired", "2020-01-01", "5", "1", "1");
            AddCoupon("inactive", future, "5", "1", "0");
            AddCoupon("used up", future, "0", "1", "1");
            // An argument of "0" lists every live coupon and "1" only the featured ones, both
            // expected in insertion order.
            Assert.Equal(new[] { "featured", "plain" }, service.selectCoupon("0").Select(c => c.Description));
            Assert.Equal(new[] { "featured" }, service.selectCoupon("1").Select(c => c.Description));
        }

        [Fact]
        public void UseCouponRedeemsWithinLimits()
        {
            // With a total of 2 uses and 1 per customer, users 1 and 2 can each redeem once, and
            // user 3 then hits the total.
            string id = AddCoupon("Half off", future, "2", "0", "1");
            Assert.True(service.UseCoupon(id, "7", "1", "5").status);
            using (EvneToEntities2 db = new EvneToEntities2())
            {
                UsedCoupon used = db.UsedCoupons.Single();
                Assert.Equal(new object[] { 1, 7, 5m }, new object[] { used.UserId, used.BusinessId, used.Value });
                Assert.Equal(1, db.Coupons.Single().RedemptionsCount);
            }
            // User 1's second try is refused on the per-customer limit.
            Assert.StartsWith("You cann't redemed this coupon.Because you already", service.UseCoupon(id, "7", "1", "5").message);
            Assert.True(service.UseCoupon(id, "7", "2", "5").status);
            // Two redemptions now equal the total of 2, so user 3 is refused.
            Assert.Equal("You cann't redemed this coupon.Because it exced it limits .", service.UseCoupon(id, "7", "3", "5").message);
            // Expired coupons and coupons with status 0 are refused even with uses left.
            Assert.False(service.UseCoupon(AddCoupon("old", "2020-01-01", "2", "0", "1"), "7", "1", "5").status);
            Assert.False(service.UseCoupon(AddCoupon("off", future, "2", "0", "0"), "7", "1", "5").status);
        }
    }
}

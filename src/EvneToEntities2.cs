/*
 * Entity Framework context over the service's database, with one set per table; each service
 * operation creates and disposes its own instance.
 */
namespace TelmeTix
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class EvneToEntities2 : DbContext
    {
        public EvneToEntities2()
            : base("name=EvneToEntities2")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Code First model building is refused, so the model has to come from the mapping
            // metadata named in the connection string.
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<Business> Businesses { get; set; }
        public virtual DbSet<Category> Categories { get; set; }
        public virtual DbSet<Coupon> Coupons { get; set; }
        public virtual DbSet<UsedCoupon> UsedCoupons { get; set; }
        public virtual DbSet<User> Users { get; set; }
    }
}

-- SQLite schema of the EvneToEntities2 database
CREATE TABLE [User] (
    UserId INTEGER PRIMARY KEY,
    Username nvarchar UNIQUE,
    Password nvarchar,
    Email nvarchar,
    IsVerified bit,
    Name nvarchar,
    IsActivated bit,
    Phone nvarchar,
    ActivationExpiry datetime,
    CurrentMonthSavings decimal,
    CurrentYearSavings decimal,
    NoOfSpinsAvailable int,
    IsPushNotificationEnabled bit
);
CREATE TABLE [Business] (
    BusinessId INTEGER PRIMARY KEY,
    Username nvarchar UNIQUE,
    Password nvarchar,
    BusinessName nvarchar,
    ContactName nvarchar,
    Email nvarchar,
    Phone nvarchar,
    Description nvarchar,
    ApprovalRequired bit
);
CREATE TABLE [Category] (
    CategoryId INTEGER PRIMARY KEY,
    Name nvarchar
);
CREATE TABLE [Coupon] (
    CouponId INTEGER PRIMARY KEY,
    BusinessName nvarchar,
    Category nvarchar,
    Description nvarchar,
    SpecialInstructions nvarchar,
    Type nvarchar,
    Address nvarchar,
    Latitude decimal,
    Longitude decimal,
    BusinessId int,
    CompanyLogo nvarchar,
    ProductPicture nvarchar,
    Status nvarchar,
    ExpirationDate datetime,
    TotalNoOfUses int,
    NoOfUsesPerCustomer int,
    RedemptionsCount int,
    IsFeatured bit
);
CREATE TABLE [UsedCoupon] (
    Id INTEGER PRIMARY KEY,
    CouponId int,
    UserId int,
    BusinessId int,
    DateUsed datetime,
    Value decimal
);

/*
 * Declares the WCF service contract and the two data contracts it exchanges. Most operations take
 * every argument as a string, including ids, dates, counts and flags, and report their outcome
 * through ReturnResult rather than by throwing; the category and coupon listings return entity
 * lists directly. GetData and GetDataUsingDataContract only echo their input back.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TelmeTix
{    
    [ServiceContract]
    public interface IService1
    {
        [OperationContract]
        string GetData(string value);

        [OperationContract]
        CompositeType GetDataUsingDataContract(CompositeType composite);

        [OperationContract]
        ReturnResult RegisterUser(string username, string password, string email, string phone);

        [OperationContract]
        ReturnResult LoginIn(string username, string password, string LoginType);

        [OperationContract]
        ReturnResult RegisterBusiness(string username, string password, string BusinessName, string contactName, string Email, string phone, string description);

        
          //category
        [OperationContract]
        List<Category> selectAllCategory();

        [OperationContract]
        ReturnResult InsertCoupon(string categoryId, string businessId, string description, string specialInstruction, string expiryDate, string totalNoOfUses, string totalNoOfUsesPercustomer, string isFeatured);
       
        [OperationContract]
        List<Coupon> selectCoupon(string isFeatured);

        

        [OperationContract]
        ReturnResult UseCoupon(string couponIdS, string businessIdS, string UserIdS, string value);


    }

    


    [DataContract]
    public class CompositeType
    {
        bool boolValue = true;
        string stringValue = "Hello ";

        [DataMember]
        public bool BoolValue
        {
            get { return boolValue; }
            set { boolValue = value; }
        }

        [DataMember]
        public string StringValue
        {
            get { return stringValue; }
            set { stringValue = value; }
        }
    }

    /// <summary>
    /// Defaults to status true and an empty message, so an operation that sets nothing reports
    /// success. DataMember sits on the lowercase properties, so the wire names are status and
    /// message, and the capitalised fields are only their backing storage.
    /// </summary>
    [DataContract]
    public class ReturnResult
    {
        bool Status = true;
        string Message = "";

        [DataMember]
        public bool status
        {
            get { return Status; }
            set { Status = value; }
        }

        [DataMember]
        public string message
        {
            get { return Message; }
            set { Message = value; }
        }
    }
    
}

/*
 * Data shapes for sign-in and accounts: AppAccessSession carries login input (credentials, device
 * and OTP fields) together with the session values returned. User holds a person's profile fields,
 * UserBranch and StaffAppAccessList are small list items, OTP carries one-time-code data, and
 * ResponseAppAccessSession wraps a list of sessions with a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class AppAccessSession
    {
        public string CompanyCode { get; set; }
        public string AppAccessUID { get; set; }
        public string AppAccessPWD { get; set; }
        public string Key { get; set; }
        /// <summary>
        /// AppAccessId and AppAccessID are two distinct string properties because C# names are
        /// case-sensitive, so setting one does not set the other.
        /// </summary>
        public string AppAccessId { get; set; }
        public string AppAccessDisplayName { get; set; }
        public int AppAccessTypeID { get; set; }
        /// <summary>
        /// BRID and BranchId are separate ints, and nothing here keeps them equal.
        /// </summary>
        public int BRID { get; set; }
        public string LoginImage { get; set; }
        public string HaveStudy { get; set; }
        public string DashboardURL { get; set; }
        public List<UserBranch> BranchIdList { get; set; }
        public List<StaffAppAccessList> AppAccessList { get; set; }
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public string SchoolName { get; set; }
        public int StudentId { get; set; }
        public string AppAccessID { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string Email { get; set; }
        public string MobileNo { get; set; }
        public string MachineId { get; set; }
        public string EnrollmentNo { get; set; }
        public string DeviceDetails { get; set; }
        /// <summary>
        /// Held as ints, so any integer fits, and nothing here limits them to 0 or 1.
        /// </summary>
        public int IsSmsOTP { get; set; }
        public int Is2FA { get; set; }
        public string LoginOTP { get; set; }
    }

    public class User
    {
        public string MachineId { get; set; }
        public int UserId { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// GenderId and CityId are strings in this class, unlike the int ids used in most other
        /// classes here.
        /// </summary>
        public string GenderId { get; set; }
        public string CityId { get; set; }
        public string MobileNo1 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string DOB { get; set; }
        public string Pincode { get; set; }
        public string Email { get; set; }
        public string InsertedUserID { get; set; }
    }

    public class UserBranch
    {
        public int BranchId { get; set; }
        public string BranchName { get; set; }
    }

    public class StaffAppAccessList
    {
        public int AppAccessType { get; set; }
    }

    public class OTP
    {
        public string Action { get; set; }
        public int SchoolId { get; set; }
        /// <summary>
        /// Inside OTP the simple name DateTime refers to this string property, so any code added to
        /// this class that needs the system type must write System.DateTime.
        /// </summary>
        public string DateTime { get; set; }
        public string UserName { get; set; }
        public string StaffName { get; set; }
        public int StaffId { get; set; }
        public string MobileNo1 { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// An int here but a string on AppAccessSession, so converting a code such as "0123" to int
        /// gives 123 and drops the leading zero.
        /// </summary>
        public int LoginOTP { get; set; }
    }

    public class ResponseAppAccessSession
    {
        public List<AppAccessSession> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}

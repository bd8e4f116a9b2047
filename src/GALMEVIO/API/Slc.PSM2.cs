/*
 * Sends one of four actions (save, update, block or get) to the stored procedure
 * Fee.AddUpdateGetSlcPSM2 and turns what comes back into a response object. SaveGetSlcPSM2
 * lower-cases the request's Action to pick a branch. In each branch it copies fields out of the
 * request's slcList into named parameters, rewrites the two dd-MM-yyyy dates as yyyy-MM-dd and
 * maps the IsActive text to 1 or 0. Every path then adds the @Rcode and @Rmessage outputs, runs
 * the procedure and reads the first result table back into SlcList objects, turning stored dates
 * back into dd-MM-yyyy text. Any exception raised inside the method is caught and reported as code
 * "0" with the exception's message, so callers receive a response rather than an exception.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Net.Http;

namespace BusinessLayer.GALMEVIO.API
{
    public partial class Slc
    {
        public ResponseSlcBO SaveGetSlcPSM2(SlcBO objSlcBO)
        {
            // Created before the try block so the catch can still fill in code and message and the
            // same object is returned on every path.
            ResponseSlcBO response = new ResponseSlcBO();
            try
            {
                DataSet resultds = new DataSet();
                DataTable dt = new DataTable();
                System.Collections.Hashtable table = new System.Collections.Hashtable();

                // The connection string is read from an application-level Hashtable stored under
                // "Setting", key "ConnectionString", through HttpContext.Current. This call
                // therefore has to run inside an ASP.NET request. If there is no current context
                // or no such entry, the resulting exception lands in the catch below and comes
                // back as code "0".
                CommandExecutor cmdExtr = new CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // The single name here is handed to the executor together with resultds, but the
                // reading code further down reaches the result by position (Tables[0]), not by
                // this name.
                string[] tablenames = { "Slc" };
                // Parameters are collected in this one object across the branches and sent in one
                // ExecuteDataSet call; the two output parameters are read back from the same
                // object after execution.
                SpParameters arSpParams = new SpParameters(RdbmsType.SqlServer);
                // @Action carries the caller's original text, not the lower-cased form used for
                // the branch tests below, so the procedure sees exactly what the client sent.
                arSpParams.Add("@Action", DbType.String, objSlcBO.Action, ParameterDirection.Input);
                // These locals hold the values copied from slcList. They start as empty strings so
                // that, if the list is empty, the loops below leave them at "" and 0 rather than
                // null. In the get branch most of them are never overwritten.
                string SRNNumber = "", ChallanNo = "", IsActive = "", DobInWords = "", LastclassInWords = "", Lastschool = "", Failedclass = "", Subjects = "", QualifiedPromotion = "", PromotionclassInFigures = "", PromotionclassInWords = "", MonthUptoPaid = "", Concessionname = "", Workingdays = "", Presentdays = "", Nccdetail = "", Games = "", Generalconduct = "", Reason = "", Remarks = "", Admissionno = "", Name = "", Mname = "", Fname = "", Nationality = "", ScheduleCaste = "", FirstAdmissiondateWithClass = "", Dob = "", Lastclass = "";
                string TCNumber = "", Applicationdate = "", Issuedate = "", AadharNumber = "", RegistrationXI = "", RegistrationNoix = "", DeactivateDate = "", Religion = "", PermanentEduNo = "";
                // SlcId is read in every loop but is sent only by the update and block branches;
                // save sends DBNull for it.
                int CreatedBy = 0, BranchId = 0, StudentId = 0, SlcId = 0;
                // Branch selection compares the lower-cased Action, so "Save", "SAVE" and "save"
                // all take this path. A null Action throws here and is reported through the catch.
                // An Action matching none of the four words adds no branch parameters at all; the
                // call then goes out with only @Action and the two outputs.
                if (objSlcBO.Action.ToLower() == "save")
                {
                    // The loop overwrites the same locals on every pass, so when slcList holds
                    // several entries only the last one's values reach the procedure. For example,
                    // with two entries whose BranchIds are 3 and 7, @BranchId is sent as 7. A null
                    // slcList throws in the foreach and ends in the catch.
                    foreach (SlcList objList in objSlcBO.slcList)
                    {
                        SlcId = objList.SlcId;
                        BranchId = objList.BranchId;
                        TCNumber = objList.TCNumber;
                        SRNNumber = objList.SRNNumber;
                        StudentId = objList.StudentId;
                        Admissionno = objList.Admissionno;
                        Name = objList.Name;
                        Mname = objList.Mname;
                        Fname = objList.Fname;
                        Nationality = objList.Nationality;
                        ScheduleCaste = objList.ScheduleCaste;
                        FirstAdmissiondateWithClass = objList.FirstAdmissiondateWithClass;
                        Dob = objList.Dob;
                        DobInWords = objList.DobInWords;
                        Lastclass = objList.Lastclass;
                        LastclassInWords = objList.LastclassInWords;
                        Lastschool = objList.Lastschool;
                        Failedclass = objList.Failedclass;
                        Subjects = objList.Subjects;
                        QualifiedPromotion = objList.QualifiedPromotion;
                        PromotionclassInFigures = objList.PromotionclassInFigures;
                        PromotionclassInWords = objList.PromotionclassInWords;
                        MonthUptoPaid = objList.MonthUptoPaid;
                        Concessionname = objList.Concessionname;
                        Workingdays = objList.Workingdays;
                        Presentdays = objList.Presentdays;
                        Nccdetail = objList.Nccdetail;
                        Games = objList.Games;
                        Generalconduct = objList.Generalconduct;
                        Applicationdate = objList.Applicationdate;
                        Issuedate = objList.Issuedate;
                        Reason = objList.Reason;
                        Remarks = objList.Remarks;
                        CreatedBy = objList.CreatedBy;
                        IsActive = objList.IsActive;
                        ChallanNo = objList.ChallanNo;
                        AadharNumber = objList.AadharNumber;
                        RegistrationXI = objList.RegistrationXI;
                        RegistrationNoix = objList.RegistrationNoix;
                        DeactivateDate = objList.DeactivateDate;
                        Religion = objList.Religion;
                        PermanentEduNo = objList.PermanentEduNo;
                    }
                    // A save passes no id: @SlcId is DBNull even if the request carried one,
                    // leaving the procedure to decide the new record's id.
                    arSpParams.Add("@SlcId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    arSpParams.Add("@TCNumber", DbType.String, TCNumber, ParameterDirection.Input);
                    arSpParams.Add("@SRNNumber", DbType.String, SRNNumber, ParameterDirection.Input);
                    arSpParams.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                    arSpParams.Add("@Admissionno", DbType.String, Admissionno, ParameterDirection.Input);
                    arSpParams.Add("@Name", DbType.String, Name, ParameterDirection.Input);
                    arSpParams.Add("@Mname", DbType.String, Mname, ParameterDirection.Input);
                    arSpParams.Add("@Fname", DbType.String, Fname, ParameterDirection.Input);
                    arSpParams.Add("@Nationality", DbType.String, Nationality, ParameterDirection.Input);
                    arSpParams.Add("@ScheduleCaste", DbType.String, ScheduleCaste, ParameterDirection.Input);
                    arSpParams.Add("@FirstAdmissiondateWithClass", DbType.String, FirstAdmissiondateWithClass, ParameterDirection.Input);
                    arSpParams.Add("@Dob", DbType.String, Dob, ParameterDirection.Input);
                    arSpParams.Add("@DobInWords", DbType.String, DobInWords, ParameterDirection.Input);
                    arSpParams.Add("@Lastclass", DbType.String, Lastclass, ParameterDirection.Input);
                    arSpParams.Add("@LastclassInWords", DbType.String, LastclassInWords, ParameterDirection.Input);
                    arSpParams.Add("@Lastschool", DbType.String, Lastschool, ParameterDirection.Input);
                    arSpParams.Add("@Failedclass", DbType.String, Failedclass, ParameterDirection.Input);
                    arSpParams.Add("@Subjects", DbType.String, Subjects, ParameterDirection.Input);
                    arSpParams.Add("@QualifiedPromotion", DbType.String, QualifiedPromotion, ParameterDirection.Input);
                    arSpParams.Add("@PromotionclassInFigures", DbType.String, PromotionclassInFigures, ParameterDirection.Input);
                    arSpParams.Add("@PromotionclassInWords", DbType.String, PromotionclassInWords, ParameterDirection.Input);
                    arSpParams.Add("@MonthUptoPaid", DbType.String, MonthUptoPaid, ParameterDirection.Input);
                    arSpParams.Add("@Concessionname", DbType.String, Concessionname, ParameterDirection.Input);
                    arSpParams.Add("@Workingdays", DbType.String, Workingdays, ParameterDirection.Input);
                    arSpParams.Add("@Presentdays", DbType.String, Presentdays, ParameterDirection.Input);
                    arSpParams.Add("@Nccdetail", DbType.String, Nccdetail, ParameterDirection.Input);
                    arSpParams.Add("@Games", DbType.String, Games, ParameterDirection.Input);
                    arSpParams.Add("@Generalconduct", DbType.String, Generalconduct, ParameterDirection.Input);
                    // The six parameters from @AadharNumber through @PermanentEduNo are sent as
                    // the raw strings from the request, without any date or format conversion,
                    // including @DeactivateDate.
                    arSpParams.Add("@AadharNumber", DbType.String, AadharNumber, ParameterDirection.Input);
                    arSpParams.Add("@RegistrationXI", DbType.String, RegistrationXI, ParameterDirection.Input);
                    arSpParams.Add("@RegistrationNoix", DbType.String, RegistrationNoix, ParameterDirection.Input);
                    arSpParams.Add("@DeactivateDate", DbType.String, DeactivateDate, ParameterDirection.Input);
                    arSpParams.Add("@Religion", DbType.String, Religion, ParameterDirection.Input);
                    arSpParams.Add("@PermanentEduNo", DbType.String, PermanentEduNo, ParameterDirection.Input);
                    // Dates arrive as text. An empty or null string is replaced by the server's
                    // current local date, so @Applicationdate is never sent as DBNull on the save,
                    // update or block paths.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        // ParseExact with the invariant culture accepts only the day-month-year
                        // pattern with dashes. Text in another form, for example with slashes or
                        // year first, throws FormatException, which the outer catch turns into
                        // code "0" with the parse error as the message, and nothing is sent to the
                        // database.
                        DateTime parsedDate = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        // The parsed value is re-written year-first as yyyy-MM-dd. For example,
                        // day 07, month 09 of year 2010 entered as "07-09-2010" is sent as
                        // "2010-09-07". Although the parameter is typed as a string, the procedure
                        // therefore receives an unambiguous ISO-style order.
                        arSpParams.Add("@Applicationdate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        arSpParams.Add("@Applicationdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // Same rule as the application date: empty means today on the server,
                    // otherwise the text must match dd-MM-yyyy exactly or the whole call fails
                    // through the catch.
                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        arSpParams.Add("@Issuedate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        arSpParams.Add("@Issuedate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    arSpParams.Add("@Reason", DbType.String, Reason, ParameterDirection.Input);
                    arSpParams.Add("@ChallanNo", DbType.String, ChallanNo, ParameterDirection.Input);
                    arSpParams.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                    arSpParams.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // Only the word "active", in any letter case, maps to 1. Every other value,
                    // such as "Inactive", "yes" or "", maps to 0. A null IsActive throws on
                    // ToLower and is reported through the catch.
                    if (IsActive.ToLower() == "active")
                    {
                        arSpParams.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        arSpParams.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    // The client address comes from CommonMethods.GetIPAddress and is sent with
                    // every action, including get and unrecognised actions that reach this branch
                    // set.
                    arSpParams.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSlcBO.Action.ToLower() == "update")
                {
                    // Update copies exactly the same fields as save. Here, though, the last
                    // entry's SlcId is also forwarded, so the procedure can identify the existing
                    // record.
                    foreach (SlcList objList in objSlcBO.slcList)
                    {
                        SlcId = objList.SlcId;
                        BranchId = objList.BranchId;
                        TCNumber = objList.TCNumber;
                        SRNNumber = objList.SRNNumber;
                        StudentId = objList.StudentId;
                        Admissionno = objList.Admissionno;
                        Name = objList.Name;
                        Mname = objList.Mname;
                        Fname = objList.Fname;
                        Nationality = objList.Nationality;
                        ScheduleCaste = objList.ScheduleCaste;
                        FirstAdmissiondateWithClass = objList.FirstAdmissiondateWithClass;
                        Dob = objList.Dob;
                        DobInWords = objList.DobInWords;
                        Lastclass = objList.Lastclass;
                        LastclassInWords = objList.LastclassInWords;
                        Lastschool = objList.Lastschool;
                        Failedclass = objList.Failedclass;
                        Subjects = objList.Subjects;
                        QualifiedPromotion = objList.QualifiedPromotion;
                        PromotionclassInFigures = objList.PromotionclassInFigures;
                        PromotionclassInWords = objList.PromotionclassInWords;
                        MonthUptoPaid = objList.MonthUptoPaid;
                        Concessionname = objList.Concessionname;
                        Workingdays = objList.Workingdays;
                        Presentdays = objList.Presentdays;
                        Nccdetail = objList.Nccdetail;
                        Games = objList.Games;
                        Generalconduct = objList.Generalconduct;
                        Applicationdate = objList.Applicationdate;
                        Issuedate = objList.Issuedate;
                        Reason = objList.Reason;
                        Remarks = objList.Remarks;
                        CreatedBy = objList.CreatedBy;
                        IsActive = objList.IsActive;
                        ChallanNo = objList.ChallanNo;
                        AadharNumber = objList.AadharNumber;
                        RegistrationXI = objList.RegistrationXI;
                        RegistrationNoix = objList.RegistrationNoix;
                        DeactivateDate = objList.DeactivateDate;
                        Religion = objList.Religion;
                        PermanentEduNo = objList.PermanentEduNo;
                    }
                    // Unlike save, update sends the request's SlcId. If the list was empty, this
                    // is 0 from the declaration above.
                    arSpParams.Add("@SlcId", DbType.Int32, SlcId, ParameterDirection.Input);
                    arSpParams.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    arSpParams.Add("@TCNumber", DbType.String, TCNumber, ParameterDirection.Input);
                    arSpParams.Add("@SRNNumber", DbType.String, SRNNumber, ParameterDirection.Input);
                    arSpParams.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                    arSpParams.Add("@Admissionno", DbType.String, Admissionno, ParameterDirection.Input);
                    arSpParams.Add("@Name", DbType.String, Name, ParameterDirection.Input);
                    arSpParams.Add("@Mname", DbType.String, Mname, ParameterDirection.Input);
                    arSpParams.Add("@Fname", DbType.String, Fname, ParameterDirection.Input);
                    arSpParams.Add("@Nationality", DbType.String, Nationality, ParameterDirection.Input);
                    arSpParams.Add("@ScheduleCaste", DbType.String, ScheduleCaste, ParameterDirection.Input);
                    arSpParams.Add("@FirstAdmissiondateWithClass", DbType.String, FirstAdmissiondateWithClass, ParameterDirection.Input);
                    arSpParams.Add("@Dob", DbType.String, Dob, ParameterDirection.Input);
                    arSpParams.Add("@DobInWords", DbType.String, DobInWords, ParameterDirection.Input);
                    arSpParams.Add("@Lastclass", DbType.String, Lastclass, ParameterDirection.Input);
                    arSpParams.Add("@LastclassInWords", DbType.String, LastclassInWords, ParameterDirection.Input);
                    arSpParams.Add("@Lastschool", DbType.String, Lastschool, ParameterDirection.Input);
                    arSpParams.Add("@Failedclass", DbType.String, Failedclass, ParameterDirection.Input);
                    arSpParams.Add("@Subjects", DbType.String, Subjects, ParameterDirection.Input);
                    arSpParams.Add("@QualifiedPromotion", DbType.String, QualifiedPromotion, ParameterDirection.Input);
                    arSpParams.Add("@PromotionclassInFigures", DbType.String, PromotionclassInFigures, ParameterDirection.Input);
                    arSpParams.Add("@PromotionclassInWords", DbType.String, PromotionclassInWords, ParameterDirection.Input);
                    arSpParams.Add("@MonthUptoPaid", DbType.String, MonthUptoPaid, ParameterDirection.Input);
                    arSpParams.Add("@Concessionname", DbType.String, Concessionname, ParameterDirection.Input);
                    arSpParams.Add("@Workingdays", DbType.String, Workingdays, ParameterDirection.Input);
                    arSpParams.Add("@Presentdays", DbType.String, Presentdays, ParameterDirection.Input);
                    arSpParams.Add("@Nccdetail", DbType.String, Nccdetail, ParameterDirection.Input);
                    arSpParams.Add("@Games", DbType.String, Games, ParameterDirection.Input);
                    arSpParams.Add("@Generalconduct", DbType.String, Generalconduct, ParameterDirection.Input);
                    arSpParams.Add("@AadharNumber", DbType.String, AadharNumber, ParameterDirection.Input);
                    arSpParams.Add("@RegistrationXI", DbType.String, RegistrationXI, ParameterDirection.Input);
                    arSpParams.Add("@RegistrationNoix", DbType.String, RegistrationNoix, ParameterDirection.Input);
                    arSpParams.Add("@DeactivateDate", DbType.String, DeactivateDate, ParameterDirection.Input);
                    arSpParams.Add("@Religion", DbType.String, Religion, ParameterDirection.Input);
                    arSpParams.Add("@PermanentEduNo", DbType.String, PermanentEduNo, ParameterDirection.Input);
                    // The two date fields follow the same empty-means-today and
                    // dd-MM-yyyy-to-yyyy-MM-dd rules as in the save branch.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        arSpParams.Add("@Applicationdate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        arSpParams.Add("@Applicationdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        arSpParams.Add("@Issuedate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        arSpParams.Add("@Issuedate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    arSpParams.Add("@Reason", DbType.String, Reason, ParameterDirection.Input);
                    arSpParams.Add("@ChallanNo", DbType.String, ChallanNo, ParameterDirection.Input);
                    arSpParams.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                    arSpParams.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // IsActive is mapped with the same rule as in save: "active" in any case gives
                    // 1, anything else gives 0, and null throws.
                    if (IsActive.ToLower() == "active")
                    {
                        arSpParams.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        arSpParams.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    arSpParams.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSlcBO.Action.ToLower() == "block")
                {
                    // Block builds a parameter set identical to update's, SlcId included. Only the
                    // @Action value sent at the top tells the procedure which of the two to
                    // perform.
                    foreach (SlcList objList in objSlcBO.slcList)
                    {
                        SlcId = objList.SlcId;
                        BranchId = objList.BranchId;
                        TCNumber = objList.TCNumber;
                        SRNNumber = objList.SRNNumber;
                        StudentId = objList.StudentId;
                        Admissionno = objList.Admissionno;
                        Name = objList.Name;
                        Mname = objList.Mname;
                        Fname = objList.Fname;
                        Nationality = objList.Nationality;
                        ScheduleCaste = objList.ScheduleCaste;
                        FirstAdmissiondateWithClass = objList.FirstAdmissiondateWithClass;
                        Dob = objList.Dob;
                        DobInWords = objList.DobInWords;
                        Lastclass = objList.Lastclass;
                        LastclassInWords = objList.LastclassInWords;
                        Lastschool = objList.Lastschool;
                        Failedclass = objList.Failedclass;
                        Subjects = objList.Subjects;
                        QualifiedPromotion = objList.QualifiedPromotion;
                        PromotionclassInFigures = objList.PromotionclassInFigures;
                        PromotionclassInWords = objList.PromotionclassInWords;
                        MonthUptoPaid = objList.MonthUptoPaid;
                        Concessionname = objList.Concessionname;
                        Workingdays = objList.Workingdays;
                        Presentdays = objList.Presentdays;
                        Nccdetail = objList.Nccdetail;
                        Games = objList.Games;
                        Generalconduct = objList.Generalconduct;
                        Applicationdate = objList.Applicationdate;
                        Issuedate = objList.Issuedate;
                        Reason = objList.Reason;
                        Remarks = objList.Remarks;
                        CreatedBy = objList.CreatedBy;
                        IsActive = objList.IsActive;
                        ChallanNo = objList.ChallanNo;
                        AadharNumber = objList.AadharNumber;
                        RegistrationXI = objList.RegistrationXI;
                        RegistrationNoix = objList.RegistrationNoix;
                        DeactivateDate = objList.DeactivateDate;
                        Religion = objList.Religion;
                        PermanentEduNo = objList.PermanentEduNo;
                    }
                    // As in update, the last list entry's SlcId is sent, or 0 when the list is
                    // empty.
                    arSpParams.Add("@SlcId", DbType.Int32, SlcId, ParameterDirection.Input);
                    arSpParams.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    arSpParams.Add("@TCNumber", DbType.String, TCNumber, ParameterDirection.Input);
                    arSpParams.Add("@SRNNumber", DbType.String, SRNNumber, ParameterDirection.Input);
                    arSpParams.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                    arSpParams.Add("@Admissionno", DbType.String, Admissionno, ParameterDirection.Input);
                    arSpParams.Add("@Name", DbType.String, Name, ParameterDirection.Input);
                    arSpParams.Add("@Mname", DbType.String, Mname, ParameterDirection.Input);
                    arSpParams.Add("@Fname", DbType.String, Fname, ParameterDirection.Input);
                    arSpParams.Add("@Nationality", DbType.String, Nationality, ParameterDirection.Input);
                    arSpParams.Add("@ScheduleCaste", DbType.String, ScheduleCaste, ParameterDirection.Input);
                    arSpParams.Add("@FirstAdmissiondateWithClass", DbType.String, FirstAdmissiondateWithClass, ParameterDirection.Input);
                    arSpParams.Add("@Dob", DbType.String, Dob, ParameterDirection.Input);
                    arSpParams.Add("@DobInWords", DbType.String, DobInWords, ParameterDirection.Input);
                    arSpParams.Add("@Lastclass", DbType.String, Lastclass, ParameterDirection.Input);
                    arSpParams.Add("@LastclassInWords", DbType.String, LastclassInWords, ParameterDirection.Input);
                    arSpParams.Add("@Lastschool", DbType.String, Lastschool, ParameterDirection.Input);
                    arSpParams.Add("@Failedclass", DbType.String, Failedclass, ParameterDirection.Input);
                    arSpParams.Add("@Subjects", DbType.String, Subjects, ParameterDirection.Input);
                    arSpParams.Add("@QualifiedPromotion", DbType.String, QualifiedPromotion, ParameterDirection.Input);
                    arSpParams.Add("@PromotionclassInFigures", DbType.String, PromotionclassInFigures, ParameterDirection.Input);
                    arSpParams.Add("@PromotionclassInWords", DbType.String, PromotionclassInWords, ParameterDirection.Input);
                    arSpParams.Add("@MonthUptoPaid", DbType.String, MonthUptoPaid, ParameterDirection.Input);
                    arSpParams.Add("@Concessionname", DbType.String, Concessionname, ParameterDirection.Input);
                    arSpParams.Add("@Workingdays", DbType.String, Workingdays, ParameterDirection.Input);
                    arSpParams.Add("@Presentdays", DbType.String, Presentdays, ParameterDirection.Input);
                    arSpParams.Add("@Nccdetail", DbType.String, Nccdetail, ParameterDirection.Input);
                    arSpParams.Add("@Games", DbType.String, Games, ParameterDirection.Input);
                    arSpParams.Add("@Generalconduct", DbType.String, Generalconduct, ParameterDirection.Input);
                    arSpParams.Add("@AadharNumber", DbType.String, AadharNumber, ParameterDirection.Input);
                    arSpParams.Add("@RegistrationXI", DbType.String, RegistrationXI, ParameterDirection.Input);
                    arSpParams.Add("@RegistrationNoix", DbType.String, RegistrationNoix, ParameterDirection.Input);
                    arSpParams.Add("@DeactivateDate", DbType.String, DeactivateDate, ParameterDirection.Input);
                    arSpParams.Add("@Religion", DbType.String, Religion, ParameterDirection.Input);
                    arSpParams.Add("@PermanentEduNo", DbType.String, PermanentEduNo, ParameterDirection.Input);
                    // Block also requires dd-MM-yyyy dates when they are present and substitutes
                    // today's server date when they are empty.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        arSpParams.Add("@Applicationdate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        arSpParams.Add("@Applicationdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        arSpParams.Add("@Issuedate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        arSpParams.Add("@Issuedate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    arSpParams.Add("@Reason", DbType.String, Reason, ParameterDirection.Input);
                    arSpParams.Add("@ChallanNo", DbType.String, ChallanNo, ParameterDirection.Input);
                    arSpParams.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                    arSpParams.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // The same text-to-flag mapping as in the other write branches.
                    if (IsActive.ToLower() == "active")
                    {
                        arSpParams.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        arSpParams.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    arSpParams.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSlcBO.Action.ToLower() == "get")
                {
                    // Get takes only BranchId from the request, again from the last entry in
                    // slcList, or 0 if the list is empty. Every other local keeps its initial
                    // value from the declarations.
                    foreach (SlcList objList in objSlcBO.slcList)
                    {
                        BranchId = objList.BranchId;
                    }
                    // For a listing, every field parameter except @BranchId and the six below is
                    // sent as DBNull, so no date parsing or IsActive mapping takes place on this
                    // path.
                    arSpParams.Add("@SlcId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    arSpParams.Add("@TCNumber", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@SRNNumber", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Admissionno", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Mname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Fname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Nationality", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@ScheduleCaste", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@FirstAdmissiondateWithClass", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Dob", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@DobInWords", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Lastclass", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@LastclassInWords", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Lastschool", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Failedclass", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Subjects", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@QualifiedPromotion", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@PromotionclassInFigures", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@PromotionclassInWords", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@MonthUptoPaid", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Concessionname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Workingdays", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Presentdays", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Nccdetail", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Games", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Generalconduct", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Applicationdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Issuedate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Reason", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@ChallanNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    arSpParams.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // In this branch @ipAddress is added before the last six field parameters
                    // instead of after them.
                    arSpParams.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // These six are sent from locals that the get loop never assigns. They
                    // therefore carry their initial values from the declarations rather than
                    // DBNull like the parameters above.
                    arSpParams.Add("@AadharNumber", DbType.String, AadharNumber, ParameterDirection.Input);
                    arSpParams.Add("@RegistrationXI", DbType.String, RegistrationXI, ParameterDirection.Input);
                    arSpParams.Add("@RegistrationNoix", DbType.String, RegistrationNoix, ParameterDirection.Input);
                    arSpParams.Add("@DeactivateDate", DbType.String, DeactivateDate, ParameterDirection.Input);
                    arSpParams.Add("@Religion", DbType.String, Religion, ParameterDirection.Input);
                    arSpParams.Add("@PermanentEduNo", DbType.String, PermanentEduNo, ParameterDirection.Input);
                }
                // The two outputs are added after the branch parameters on every path, including
                // an unrecognised Action. The values given here are only initial values; the
                // procedure's results are read back after execution.
                arSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                arSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure once and fills resultds with whatever result sets it selects.
                // Any database error raised here goes to the catch, and the response then carries
                // the provider's message instead of @Rmessage.
                cmdExtr.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetSlcPSM2", resultds, tablenames, arSpParams);

                // Output values are read only after ExecuteDataSet has returned. Convert.ToString
                // turns a null or DBNull output into an empty string, so responseCode is never
                // null here.
                var responseCode = Convert.ToString(arSpParams.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(arSpParams.GetOutputParamValue("@Rmessage"));
                // The list is local to this call, so each request fills its own.
                List<SlcList> objSlcList = new List<SlcList>();
                if (resultds != null)
                {
                    // Indexing Tables[0] assumes the procedure selected at least one result set;
                    // if it selected none, this throws and the catch reports code "0". The
                    // procedure's @Rcode and @Rmessage reach the caller only in the non-empty
                    // branch.
                    if (resultds.Tables[0].Rows.Count > 0)
                    {

                        // Each row becomes one SlcList. Convert.ToString maps DBNull columns to
                        // empty strings. The four Convert.ToInt32 columns (BranchId, SlcId,
                        // StudentId, CreatedBy) throw on DBNull, and that exception fails the
                        // whole response through the catch.
                        foreach (DataRow dr in resultds.Tables[0].Rows)
                        {
                            // Application, issue, creation and update dates are turned from DBNull
                            // into null rather than "". Otherwise they are formatted as text. The
                            // first two use dd-MM-yyyy, the same form the write branches accept,
                            // so a record read here can be posted back unchanged. CreatedOn and
                            // ModifyDate add a 12-hour clock with AM/PM, for example "07-09-2010
                            // 03:45 PM" for 15:45. ModifyDate is filled from the UpdatedOn column.
                            // The branch, school and challan fields at the end exist only on the
                            // read side and are not sent by any branch above.
                            objSlcList.Add(new SlcList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                SlcId = Convert.ToInt32(dr["SlcId"]),
                                SRNNumber = Convert.ToString(dr["SRNNumber"]),
                                TCNumber = Convert.ToString(dr["TCNumber"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                Admissionno = Convert.ToString(dr["Admissionno"]),
                                Name = Convert.ToString(dr["Name"]),
                                Mname = Convert.ToString(dr["Mname"]),
                                Fname = Convert.ToString(dr["Fname"]),
                                Nationality = Convert.ToString(dr["Nationality"]),
                                ScheduleCaste = Convert.ToString(dr["ScheduleCaste"]),
                                FirstAdmissiondateWithClass = Convert.ToString(dr["FirstAdmissiondateWithClass"]),
                                Dob = Convert.ToString(dr["Dob"]),
                                DobInWords = Convert.ToString(dr["DobInWords"]),
                                Lastclass = Convert.ToString(dr["Lastclass"]),
                                LastclassInWords = Convert.ToString(dr["LastclassInWords"]),
                                Lastschool = Convert.ToString(dr["Lastschool"]),
                                Failedclass = Convert.ToString(dr["Failedclass"]),
                                Subjects = Convert.ToString(dr["Subjects"]),
                                QualifiedPromotion = Convert.ToString(dr["QualifiedPromotion"]),
                                PromotionclassInFigures = Convert.ToString(dr["PromotionclassInFigures"]),
                                PromotionclassInWords = Convert.ToString(dr["PromotionclassInWords"]),
                                MonthUptoPaid = Convert.ToString(dr["MonthUptoPaid"]),
                                Concessionname = Convert.ToString(dr["Concessionname"]),
                                Workingdays = Convert.ToString(dr["Workingdays"]),
                                Presentdays = Convert.ToString(dr["Presentdays"]),
                                Nccdetail = Convert.ToString(dr["Nccdetail"]),
                                Games = Convert.ToString(dr["Games"]),
                                Generalconduct = Convert.ToString(dr["Generalconduct"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                RegistrationXI = Convert.ToString(dr["RegistrationXI"]),
                                RegistrationNoix = Convert.ToString(dr["RegistrationNoix"]),
                                DeactivateDate = Convert.ToString(dr["DeactivateDate"]),
                                Religion = Convert.ToString(dr["Religion"]),
                                PermanentEduNo = Convert.ToString(dr["PermanentEduNo"]),
                                Applicationdate = (dr["Applicationdate"] == DBNull.Value || dr["Applicationdate"] == null) ? null : Convert.ToDateTime(dr["Applicationdate"]).ToString("dd-MM-yyyy"),
                                Issuedate = (dr["Issuedate"] == DBNull.Value || dr["Issuedate"] == null) ? null : Convert.ToDateTime(dr["Issuedate"]).ToString("dd-MM-yyyy"),
                                Reason = Convert.ToString(dr["Reason"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                CreatedOn = (dr["CreatedOn"] == DBNull.Value || dr["CreatedOn"] == null) ? null : Convert.ToDateTime(dr["CreatedOn"]).ToString("dd-MM-yyyy hh:mm tt"),
                                ModifyDate = (dr["UpdatedOn"] == DBNull.Value || dr["UpdatedOn"] == null) ? null : Convert.ToDateTime(dr["UpdatedOn"]).ToString("dd-MM-yyyy hh:mm tt"),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchAddress = Convert.ToString(dr["BranchAddress"]),
                                BranchPhoneNo = Convert.ToString(dr["BranchPhoneNo"]),
                                BranchEmail = Convert.ToString(dr["BranchEmail"]),
                                AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                SchoolCode = Convert.ToString(dr["SchoolCode"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                ChallanStatus = Convert.ToString(dr["ChallanStatus"]),
                                ChallanNo = Convert.ToString(dr["ChallanNo"])
                            });
                        }
                        // All mapped rows are wrapped in a single SlcBO inside a one-element list,
                        // so callers always find the records at responseObject[0].slcList, however
                        // many rows there are.
                        List<SlcBO> slcBOs = new List<SlcBO>();
                        slcBOs.Add(new SlcBO
                        {
                            slcList = objSlcList
                        });
                        // Only here does the procedure's own @Rcode and @Rmessage reach the
                        // caller, unchanged.
                        response.responseCode = responseCode;
                        response.responseMessage = responseMessage;
                        // RecordCount counts the rows in the first result table, which equals
                        // objSlcList.Count because every row is mapped.
                        response.RecordCount = resultds.Tables[0].Rows.Count;
                        response.responseObject = slcBOs;

                    }
                    else
                    {
                        // When the procedure selects an empty table, whatever it put in @Rcode and
                        // @Rmessage is dropped and replaced by this fixed text and code "0". That
                        // holds for save, update and block as well as get, so a write whose
                        // procedure returns no rows reports code "0" here. responseObject is left
                        // unset in this case.
                        response.responseMessage = "Record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                var st = new System.Diagnostics.StackTrace();
                // Every failure, whether from a missing HttpContext, a null Action or list, a date
                // format error, a database error or a null integer column, ends here with code
                // "0". RecordCount and responseObject keep whatever values the response object had
                // when it was constructed.
                response.responseCode = "0";
                // Only the exception's message is passed to the caller; its type and stack trace
                // are not returned.
                response.responseMessage = ex.Message;
            }
            // A single exit: the caller always receives a response object, never an exception from
            // inside the try block, and must check responseCode to tell success from failure.
            return response;
        }
    }
}

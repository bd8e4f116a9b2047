/*
 * Writes or reads a student record held in SQL Server through one stored procedure,
 * Fee.AddUpdateGetSlcGRIS, and picks the parameter values by the request's Action: save, update,
 * block or get. For save, update and block, field values are copied out of the request's slcList
 * and passed on, and the two date fields are converted from dd-MM-yyyy to yyyy-MM-dd. Get passes
 * only a branch id, with nulls or empty strings for the other fields. Any rows the procedure
 * returns are mapped back into SlcList objects and wrapped in a ResponseSlcBO with the procedure's
 * output code and message. Exceptions raised inside the try block become a response with code "0"
 * and the exception text.
 */
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Web;
namespace BusinessLayer.GALMEVIO.API
{
    public partial class Slc
    {
        public ResponseSlcBO SaveUpdateGetSlcGRIS(SlcBO objSlcBO)
        {
            // Returned on every path; when the catch runs, only responseCode and responseMessage
            // are set, so RecordCount and responseObject keep the defaults ResponseSlcBO gives
            // them.
            ResponseSlcBO objresp = new ResponseSlcBO();

            try
            {
                // Receives the procedure's result sets from ExecuteDataSet; the mapping code below
                // reads its first table by index.
                System.Data.DataSet objds = new DataSet();

                // The connection string is read from the "Setting" Hashtable in ASP.NET
                // application state, so this call needs HttpContext.Current; without a request
                // context the lookup throws and the catch reports it.
                dal.CommandExecutor oCommand = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                // Table name handed to ExecuteDataSet alongside the dataset; the mapping code
                // reads the result as Tables[0], not by this name.
                string[] strTableName = new string[] { "Slc" };
                // Parameters are built for SQL Server; each of the four branches below adds the
                // same input names, from @SlcId through @ipAddress, so only their values differ by
                // action.
                dal.SpParameters SpParam = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // @Action is sent in the caller's original casing, although the branch tests below
                // compare a lowercased copy.
                SpParam.Add("@Action", System.Data.DbType.String, objSlcBO.Action, System.Data.ParameterDirection.Input);
                // These locals carry one record's fields from the copy loop to the parameter
                // calls; they start as empty strings, which is what the procedure receives if
                // slcList has no items.
                string SRNNumber = "", ChallanNo = "";
                string Admissionno = "", Name = "", Mname = "", Fname = "", Nationality = "", ScheduleCaste = "", FirstAdmissiondateWithClass = "";
                string Dob = "", DobInWords = "", Lastclass = "", LastclassInWords = "", Lastschool = "", Failedclass = "", Subjects = "";
                string QualifiedPromotion = "", PromotionclassInFigures = "", PromotionclassInWords = "", MonthUptoPaid = "", Concessionname = "";
                string Workingdays = "", Presentdays = "", Nccdetail = "", Games = "", Generalconduct = "", Applicationdate = "", Issuedate = "";
                string Reason = "", Remarks = "", IsActive = "", TCNumber = "", ProofofDOB = "", IsSchoolUnderGovt = "", PermanentEduNo = "";
                // The integer fields start at 0, so an empty slcList sends BranchId 0, StudentId 0
                // and CreatedBy 0 rather than nulls.
                int BranchId = 0, SlcId = 0, createdBy = 0, studentId = 0;

                // ToLower makes the match case-insensitive, so "Save", "SAVE" and "save" all take
                // this branch; the same lowercasing is repeated for each else-if test.
                if (objSlcBO.Action.ToLower() == "save")
                {
                    // Each pass overwrites every local, so when slcList holds several items only
                    // the last item's values reach the procedure; the earlier items are read but
                    // never sent.
                    foreach (SlcList ind in objSlcBO.slcList)
                    {
                        SlcId = ind.SlcId;
                        BranchId = ind.BranchId;
                        TCNumber = ind.TCNumber;
                        SRNNumber = ind.SRNNumber;
                        studentId = ind.StudentId;
                        Admissionno = ind.Admissionno;
                        Name = ind.Name;
                        Mname = ind.Mname;
                        Fname = ind.Fname;
                        Nationality = ind.Nationality;
                        ScheduleCaste = ind.ScheduleCaste;
                        FirstAdmissiondateWithClass = ind.FirstAdmissiondateWithClass;
                        Dob = ind.Dob;
                        DobInWords = ind.DobInWords;
                        Lastclass = ind.Lastclass;
                        LastclassInWords = ind.LastclassInWords;
                        Lastschool = ind.Lastschool;
                        Failedclass = ind.Failedclass;
                        Subjects = ind.Subjects;
                        QualifiedPromotion = ind.QualifiedPromotion;
                        PromotionclassInFigures = ind.PromotionclassInFigures;
                        PromotionclassInWords = ind.PromotionclassInWords;
                        MonthUptoPaid = ind.MonthUptoPaid;
                        Concessionname = ind.Concessionname;
                        Workingdays = ind.Workingdays;
                        Presentdays = ind.Presentdays;
                        Nccdetail = ind.Nccdetail;
                        Games = ind.Games;
                        Generalconduct = ind.Generalconduct;
                        Applicationdate = ind.Applicationdate;
                        Issuedate = ind.Issuedate;
                        Reason = ind.Reason;
                        Remarks = ind.Remarks;
                        createdBy = ind.CreatedBy;
                        IsActive = ind.IsActive;
                        ChallanNo = ind.ChallanNo;
                        ProofofDOB = ind.ProofofDOB;
                        IsSchoolUnderGovt = ind.IsSchoolUnderGovt;
                        PermanentEduNo = ind.PermanentEduNo;
                    }

                    // Save always sends @SlcId as DBNull, even when the caller filled SlcId; the
                    // value the loop copied into SlcId is not used in this branch.
                    SpParam.Add("@SlcId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@BranchId", System.Data.DbType.Int32, BranchId, System.Data.ParameterDirection.Input);
                    SpParam.Add("@TCNumber", System.Data.DbType.String, TCNumber, System.Data.ParameterDirection.Input);
                    SpParam.Add("@SRNNumber", System.Data.DbType.String, SRNNumber, System.Data.ParameterDirection.Input);
                    // StudentId is sent as an int; with an empty slcList it is 0, not null.
                    SpParam.Add("@StudentId", System.Data.DbType.Int32, studentId, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Admissionno", System.Data.DbType.String, Admissionno, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Name", System.Data.DbType.String, Name, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Mname", System.Data.DbType.String, Mname, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Fname", System.Data.DbType.String, Fname, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Nationality", System.Data.DbType.String, Nationality, System.Data.ParameterDirection.Input);
                    SpParam.Add("@ScheduleCaste", System.Data.DbType.String, ScheduleCaste, System.Data.ParameterDirection.Input);
                    SpParam.Add("@FirstAdmissiondateWithClass", System.Data.DbType.String, FirstAdmissiondateWithClass, System.Data.ParameterDirection.Input);
                    // Dob goes to the procedure as the caller's raw string; unlike the two dates
                    // below, it is neither parsed nor reformatted.
                    SpParam.Add("@Dob", System.Data.DbType.String, Dob, System.Data.ParameterDirection.Input);
                    SpParam.Add("@DobInWords", System.Data.DbType.String, DobInWords, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Lastclass", System.Data.DbType.String, Lastclass, System.Data.ParameterDirection.Input);
                    SpParam.Add("@LastclassInWords", System.Data.DbType.String, LastclassInWords, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Lastschool", System.Data.DbType.String, Lastschool, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Failedclass", System.Data.DbType.String, Failedclass, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Subjects", System.Data.DbType.String, Subjects, System.Data.ParameterDirection.Input);
                    SpParam.Add("@QualifiedPromotion", System.Data.DbType.String, QualifiedPromotion, System.Data.ParameterDirection.Input);
                    SpParam.Add("@PromotionclassInFigures", System.Data.DbType.String, PromotionclassInFigures, System.Data.ParameterDirection.Input);
                    SpParam.Add("@PromotionclassInWords", System.Data.DbType.String, PromotionclassInWords, System.Data.ParameterDirection.Input);
                    SpParam.Add("@MonthUptoPaid", System.Data.DbType.String, MonthUptoPaid, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Concessionname", System.Data.DbType.String, Concessionname, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Workingdays", System.Data.DbType.String, Workingdays, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Presentdays", System.Data.DbType.String, Presentdays, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Nccdetail", System.Data.DbType.String, Nccdetail, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Games", System.Data.DbType.String, Games, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Generalconduct", System.Data.DbType.String, Generalconduct, System.Data.ParameterDirection.Input);
                    // IsNullOrEmpty catches only null and ""; a whitespace-only date goes on to
                    // ParseExact and throws there.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        // ParseExact accepts only the hyphen-separated day-month-year shape. A
                        // slash-separated value throws FormatException, which skips the procedure
                        // call and ends in the catch. A month-first value either throws or is read
                        // with day and month swapped: 03-05 is taken as day 3 of month 5.
                        DateTime parsedDate = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        // The date is re-emitted as yyyy-MM-dd and still typed DbType.String, so
                        // the procedure receives text. For example, an input of 07-11-YYYY leaves
                        // as YYYY-11-07.
                        SpParam.Add("@Applicationdate", System.Data.DbType.String, parsedDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        // An empty application date falls back to the server's local current date,
                        // not UTC, in the same yyyy-MM-dd form.
                        SpParam.Add("@Applicationdate", System.Data.DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                    }

                    // The issue date follows the same rule as the application date: dd-MM-yyyy in,
                    // yyyy-MM-dd out, today when empty, and FormatException on any other shape.
                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        SpParam.Add("@Issuedate", System.Data.DbType.String, parsedDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        SpParam.Add("@Issuedate", System.Data.DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                    }
                    SpParam.Add("@Reason", System.Data.DbType.String, Reason, System.Data.ParameterDirection.Input);
                    SpParam.Add("@ChallanNo", System.Data.DbType.String, ChallanNo, System.Data.ParameterDirection.Input);
                    SpParam.Add("@ProofofDOB", System.Data.DbType.String, ProofofDOB, System.Data.ParameterDirection.Input);
                    SpParam.Add("@IsSchoolUnderGovt", System.Data.DbType.String, IsSchoolUnderGovt, System.Data.ParameterDirection.Input);
                    SpParam.Add("@PermanentEduNo", System.Data.DbType.String, PermanentEduNo, System.Data.ParameterDirection.Input);

                    SpParam.Add("@Remarks", System.Data.DbType.String, Remarks, System.Data.ParameterDirection.Input);
                    SpParam.Add("@CreatedBy", System.Data.DbType.Int32, createdBy, System.Data.ParameterDirection.Input);
                    // Only the text "active", in any casing, becomes 1; "inactive", "yes", "1" and
                    // an empty string all become 0. A null IsActive throws a
                    // NullReferenceException here.
                    if (IsActive.ToLower() == "active")
                    {
                        SpParam.Add("@IsActive", System.Data.DbType.Int32, 1, System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        SpParam.Add("@IsActive", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input);
                    }
                    // The client IP comes from the shared helper at call time and is sent with all
                    // four actions, get included.
                    SpParam.Add("@ipAddress", System.Data.DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);

                }
                else if (objSlcBO.Action.ToLower() == "update")
                {
                    // Update copies the same fields as save, and again only the last list item
                    // survives the loop.
                    foreach (SlcList ind in objSlcBO.slcList)
                    {
                        SlcId = ind.SlcId;
                        BranchId = ind.BranchId;
                        TCNumber = ind.TCNumber;
                        SRNNumber = ind.SRNNumber;
                        studentId = ind.StudentId;
                        Admissionno = ind.Admissionno;
                        Name = ind.Name;
                        Mname = ind.Mname;
                        Fname = ind.Fname;
                        Nationality = ind.Nationality;
                        ScheduleCaste = ind.ScheduleCaste;
                        FirstAdmissiondateWithClass = ind.FirstAdmissiondateWithClass;
                        Dob = ind.Dob;
                        DobInWords = ind.DobInWords;
                        Lastclass = ind.Lastclass;
                        LastclassInWords = ind.LastclassInWords;
                        Lastschool = ind.Lastschool;
                        Failedclass = ind.Failedclass;
                        Subjects = ind.Subjects;
                        QualifiedPromotion = ind.QualifiedPromotion;
                        PromotionclassInFigures = ind.PromotionclassInFigures;
                        PromotionclassInWords = ind.PromotionclassInWords;
                        MonthUptoPaid = ind.MonthUptoPaid;
                        Concessionname = ind.Concessionname;
                        Workingdays = ind.Workingdays;
                        Presentdays = ind.Presentdays;
                        Nccdetail = ind.Nccdetail;
                        Games = ind.Games;
                        Generalconduct = ind.Generalconduct;
                        Applicationdate = ind.Applicationdate;
                        Issuedate = ind.Issuedate;
                        Reason = ind.Reason;
                        Remarks = ind.Remarks;
                        createdBy = ind.CreatedBy;
                        IsActive = ind.IsActive;
                        ChallanNo = ind.ChallanNo;
                        ProofofDOB = ind.ProofofDOB;
                        IsSchoolUnderGovt = ind.IsSchoolUnderGovt;
                        PermanentEduNo = ind.PermanentEduNo;
                    }

                    // Unlike save, the caller's SlcId is passed through; with an empty slcList it
                    // is sent as 0.
                    SpParam.Add("@SlcId", System.Data.DbType.Int32, SlcId, System.Data.ParameterDirection.Input);
                    SpParam.Add("@BranchId", System.Data.DbType.Int32, BranchId, System.Data.ParameterDirection.Input);
                    SpParam.Add("@TCNumber", System.Data.DbType.String, TCNumber, System.Data.ParameterDirection.Input);
                    SpParam.Add("@SRNNumber", System.Data.DbType.String, SRNNumber, System.Data.ParameterDirection.Input);
                    SpParam.Add("@StudentId", System.Data.DbType.Int32, studentId, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Admissionno", System.Data.DbType.String, Admissionno, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Name", System.Data.DbType.String, Name, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Mname", System.Data.DbType.String, Mname, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Fname", System.Data.DbType.String, Fname, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Nationality", System.Data.DbType.String, Nationality, System.Data.ParameterDirection.Input);
                    SpParam.Add("@ScheduleCaste", System.Data.DbType.String, ScheduleCaste, System.Data.ParameterDirection.Input);
                    SpParam.Add("@FirstAdmissiondateWithClass", System.Data.DbType.String, FirstAdmissiondateWithClass, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Dob", System.Data.DbType.String, Dob, System.Data.ParameterDirection.Input);
                    SpParam.Add("@DobInWords", System.Data.DbType.String, DobInWords, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Lastclass", System.Data.DbType.String, Lastclass, System.Data.ParameterDirection.Input);
                    SpParam.Add("@LastclassInWords", System.Data.DbType.String, LastclassInWords, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Lastschool", System.Data.DbType.String, Lastschool, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Failedclass", System.Data.DbType.String, Failedclass, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Subjects", System.Data.DbType.String, Subjects, System.Data.ParameterDirection.Input);
                    SpParam.Add("@QualifiedPromotion", System.Data.DbType.String, QualifiedPromotion, System.Data.ParameterDirection.Input);
                    SpParam.Add("@PromotionclassInFigures", System.Data.DbType.String, PromotionclassInFigures, System.Data.ParameterDirection.Input);
                    SpParam.Add("@PromotionclassInWords", System.Data.DbType.String, PromotionclassInWords, System.Data.ParameterDirection.Input);
                    SpParam.Add("@MonthUptoPaid", System.Data.DbType.String, MonthUptoPaid, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Concessionname", System.Data.DbType.String, Concessionname, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Workingdays", System.Data.DbType.String, Workingdays, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Presentdays", System.Data.DbType.String, Presentdays, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Nccdetail", System.Data.DbType.String, Nccdetail, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Games", System.Data.DbType.String, Games, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Generalconduct", System.Data.DbType.String, Generalconduct, System.Data.ParameterDirection.Input);
                    // Update uses the same date conversion and today-when-empty fallback as save,
                    // so clearing a date on update sends today's date rather than a null.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        SpParam.Add("@Applicationdate", System.Data.DbType.String, parsedDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        SpParam.Add("@Applicationdate", System.Data.DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        SpParam.Add("@Issuedate", System.Data.DbType.String, parsedDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        SpParam.Add("@Issuedate", System.Data.DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                    }
                    SpParam.Add("@Reason", System.Data.DbType.String, Reason, System.Data.ParameterDirection.Input);
                    SpParam.Add("@ChallanNo", System.Data.DbType.String, ChallanNo, System.Data.ParameterDirection.Input);
                    SpParam.Add("@ProofofDOB", System.Data.DbType.String, ProofofDOB, System.Data.ParameterDirection.Input);
                    SpParam.Add("@IsSchoolUnderGovt", System.Data.DbType.String, IsSchoolUnderGovt, System.Data.ParameterDirection.Input);
                    SpParam.Add("@PermanentEduNo", System.Data.DbType.String, PermanentEduNo, System.Data.ParameterDirection.Input);

                    SpParam.Add("@Remarks", System.Data.DbType.String, Remarks, System.Data.ParameterDirection.Input);
                    // The caller's CreatedBy is sent again on update under the same @CreatedBy
                    // name; no other user-id parameter is added.
                    SpParam.Add("@CreatedBy", System.Data.DbType.Int32, createdBy, System.Data.ParameterDirection.Input);
                    // On update, the status mapping is the same as on save: only "active" in any
                    // casing gives 1, and everything else gives 0.
                    if (IsActive.ToLower() == "active")
                    {
                        SpParam.Add("@IsActive", System.Data.DbType.Int32, 1, System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        SpParam.Add("@IsActive", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input);
                    }
                    SpParam.Add("@ipAddress", System.Data.DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);

                }
                else if (objSlcBO.Action.ToLower() == "block")
                {
                    // Block copies and sends the full record, exactly as update does. A block
                    // request that carries only an id and a status still sends empty strings and
                    // zero defaults for every other field.
                    foreach (SlcList ind in objSlcBO.slcList)
                    {
                        SlcId = ind.SlcId;
                        BranchId = ind.BranchId;
                        TCNumber = ind.TCNumber;
                        SRNNumber = ind.SRNNumber;
                        studentId = ind.StudentId;
                        Admissionno = ind.Admissionno;
                        Name = ind.Name;
                        Mname = ind.Mname;
                        Fname = ind.Fname;
                        Nationality = ind.Nationality;
                        ScheduleCaste = ind.ScheduleCaste;
                        FirstAdmissiondateWithClass = ind.FirstAdmissiondateWithClass;
                        Dob = ind.Dob;
                        DobInWords = ind.DobInWords;
                        Lastclass = ind.Lastclass;
                        LastclassInWords = ind.LastclassInWords;
                        Lastschool = ind.Lastschool;
                        Failedclass = ind.Failedclass;
                        Subjects = ind.Subjects;
                        QualifiedPromotion = ind.QualifiedPromotion;
                        PromotionclassInFigures = ind.PromotionclassInFigures;
                        PromotionclassInWords = ind.PromotionclassInWords;
                        MonthUptoPaid = ind.MonthUptoPaid;
                        Concessionname = ind.Concessionname;
                        Workingdays = ind.Workingdays;
                        Presentdays = ind.Presentdays;
                        Nccdetail = ind.Nccdetail;
                        Games = ind.Games;
                        Generalconduct = ind.Generalconduct;
                        Applicationdate = ind.Applicationdate;
                        Issuedate = ind.Issuedate;
                        Reason = ind.Reason;
                        Remarks = ind.Remarks;
                        createdBy = ind.CreatedBy;
                        IsActive = ind.IsActive;
                        ChallanNo = ind.ChallanNo;
                        ProofofDOB = ind.ProofofDOB;
                        IsSchoolUnderGovt = ind.IsSchoolUnderGovt;
                        PermanentEduNo = ind.PermanentEduNo;
                    }

                    // Block passes the caller's SlcId, as update does, rather than the DBNull used
                    // by save.
                    SpParam.Add("@SlcId", System.Data.DbType.Int32, SlcId, System.Data.ParameterDirection.Input);
                    SpParam.Add("@BranchId", System.Data.DbType.Int32, BranchId, System.Data.ParameterDirection.Input);
                    SpParam.Add("@TCNumber", System.Data.DbType.String, TCNumber, System.Data.ParameterDirection.Input);
                    SpParam.Add("@SRNNumber", System.Data.DbType.String, SRNNumber, System.Data.ParameterDirection.Input);
                    SpParam.Add("@StudentId", System.Data.DbType.Int32, studentId, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Admissionno", System.Data.DbType.String, Admissionno, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Name", System.Data.DbType.String, Name, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Mname", System.Data.DbType.String, Mname, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Fname", System.Data.DbType.String, Fname, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Nationality", System.Data.DbType.String, Nationality, System.Data.ParameterDirection.Input);
                    SpParam.Add("@ScheduleCaste", System.Data.DbType.String, ScheduleCaste, System.Data.ParameterDirection.Input);
                    SpParam.Add("@FirstAdmissiondateWithClass", System.Data.DbType.String, FirstAdmissiondateWithClass, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Dob", System.Data.DbType.String, Dob, System.Data.ParameterDirection.Input);
                    SpParam.Add("@DobInWords", System.Data.DbType.String, DobInWords, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Lastclass", System.Data.DbType.String, Lastclass, System.Data.ParameterDirection.Input);
                    SpParam.Add("@LastclassInWords", System.Data.DbType.String, LastclassInWords, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Lastschool", System.Data.DbType.String, Lastschool, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Failedclass", System.Data.DbType.String, Failedclass, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Subjects", System.Data.DbType.String, Subjects, System.Data.ParameterDirection.Input);
                    SpParam.Add("@QualifiedPromotion", System.Data.DbType.String, QualifiedPromotion, System.Data.ParameterDirection.Input);
                    SpParam.Add("@PromotionclassInFigures", System.Data.DbType.String, PromotionclassInFigures, System.Data.ParameterDirection.Input);
                    SpParam.Add("@PromotionclassInWords", System.Data.DbType.String, PromotionclassInWords, System.Data.ParameterDirection.Input);
                    SpParam.Add("@MonthUptoPaid", System.Data.DbType.String, MonthUptoPaid, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Concessionname", System.Data.DbType.String, Concessionname, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Workingdays", System.Data.DbType.String, Workingdays, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Presentdays", System.Data.DbType.String, Presentdays, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Nccdetail", System.Data.DbType.String, Nccdetail, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Games", System.Data.DbType.String, Games, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Generalconduct", System.Data.DbType.String, Generalconduct, System.Data.ParameterDirection.Input);
                    // On block, a missing application or issue date is also replaced with today's
                    // date before the call.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        SpParam.Add("@Applicationdate", System.Data.DbType.String, parsedDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        SpParam.Add("@Applicationdate", System.Data.DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                    }

                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        SpParam.Add("@Issuedate", System.Data.DbType.String, parsedDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        SpParam.Add("@Issuedate", System.Data.DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                    }
                    SpParam.Add("@Reason", System.Data.DbType.String, Reason, System.Data.ParameterDirection.Input);
                    SpParam.Add("@ChallanNo", System.Data.DbType.String, ChallanNo, System.Data.ParameterDirection.Input);
                    SpParam.Add("@ProofofDOB", System.Data.DbType.String, ProofofDOB, System.Data.ParameterDirection.Input);
                    SpParam.Add("@IsSchoolUnderGovt", System.Data.DbType.String, IsSchoolUnderGovt, System.Data.ParameterDirection.Input);
                    SpParam.Add("@PermanentEduNo", System.Data.DbType.String, PermanentEduNo, System.Data.ParameterDirection.Input);

                    SpParam.Add("@Remarks", System.Data.DbType.String, Remarks, System.Data.ParameterDirection.Input);
                    SpParam.Add("@CreatedBy", System.Data.DbType.Int32, createdBy, System.Data.ParameterDirection.Input);
                    // For block, the status comes from the request item like every other field;
                    // "active" gives 1 and anything else gives 0.
                    if (IsActive.ToLower() == "active")
                    {
                        SpParam.Add("@IsActive", System.Data.DbType.Int32, 1, System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        SpParam.Add("@IsActive", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input);
                    }
                    SpParam.Add("@ipAddress", System.Data.DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                }
                else if (objSlcBO.Action.ToLower() == "get")
                {
                    // Get reads only BranchId from the list; every other local keeps its initial
                    // empty string or zero.
                    foreach (SlcList ind in objSlcBO.slcList)
                    {
                        BranchId = ind.BranchId;
                    }

                    // On get, @BranchId is the only parameter here carrying a caller value; @SlcId
                    // and the record fields are DBNull, leaving any filtering to the procedure.
                    SpParam.Add("@SlcId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@BranchId", System.Data.DbType.Int32, BranchId, System.Data.ParameterDirection.Input);
                    SpParam.Add("@TCNumber", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@SRNNumber", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@StudentId", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Admissionno", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Name", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Mname", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Fname", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Nationality", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@ScheduleCaste", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@FirstAdmissiondateWithClass", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Dob", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@DobInWords", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Lastclass", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@LastclassInWords", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Lastschool", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Failedclass", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Subjects", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@QualifiedPromotion", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@PromotionclassInFigures", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@PromotionclassInWords", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@MonthUptoPaid", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Concessionname", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Workingdays", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Presentdays", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Nccdetail", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Games", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Generalconduct", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Applicationdate", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Issuedate", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Reason", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@ChallanNo", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    // These three are not DBNull like their neighbours: they carry locals that the
                    // get loop never sets, so the procedure receives empty strings for them.
                    SpParam.Add("@ProofofDOB", System.Data.DbType.String, ProofofDOB, System.Data.ParameterDirection.Input);
                    SpParam.Add("@IsSchoolUnderGovt", System.Data.DbType.String, IsSchoolUnderGovt, System.Data.ParameterDirection.Input);
                    SpParam.Add("@PermanentEduNo", System.Data.DbType.String, PermanentEduNo, System.Data.ParameterDirection.Input);
                    SpParam.Add("@Remarks", System.Data.DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    SpParam.Add("@CreatedBy", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    // @IsActive is null on get, so no status value accompanies the request.
                    SpParam.Add("@IsActive", System.Data.DbType.Int32, System.DBNull.Value, System.Data.ParameterDirection.Input);
                    // The IP address is still collected and sent on get, even though the request
                    // writes no record fields.
                    SpParam.Add("@ipAddress", System.Data.DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                }

                // @Rcode and @Rmessage are output parameters; the 0 and "" given here are only
                // their values before the procedure writes its own.
                SpParam.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                SpParam.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                // One call serves every action: ExecuteDataSet runs the procedure as a
                // stored-procedure command, fills objds with its result sets and makes the output
                // values available to the reads that follow.
                oCommand.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.AddUpdateGetSlcGRIS", objds, strTableName, SpParam);
                // Convert.ToString turns a null or DBNull output into "", so responseCode is never
                // null; @Rcode is Int16, so a returned 1 arrives as "1".
                string responseCode = Convert.ToString(SpParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(SpParam.GetOutputParamValue("@Rmessage"));

                // Collects one SlcList per returned row; it stays empty and unused when the first
                // table has no rows.
                List<SlcList> objSlcList = new List<SlcList>();

                if (objds != null)
                {
                    // Tables[0] throws IndexOutOfRangeException when the procedure returns no
                    // result set at all, so every action depends on at least one result set, even
                    // an empty one; that exception ends in the catch with code "0".
                    if (objds.Tables[0].Rows.Count > 0)
                    {
                        // Convert.ToString turns a DBNull text column into "", but Convert.ToInt32
                        // on a DBNull BranchId, SlcId, StudentId or CreatedBy throws
                        // InvalidCastException and fails the whole response. A column name missing
                        // from the result throws ArgumentException in the same way.
                        foreach (DataRow dr in objds.Tables[0].Rows)
                        {
                            // Columns are mapped by name, and the date conversion is reversed.
                            // Applicationdate and Issuedate return as dd-MM-yyyy, the shape this
                            // method accepts. CreatedOn and UpdatedOn use 12-hour time with an
                            // AM/PM designator in the current culture, so 14:05 shows as 02:05 PM.
                            // The UpdatedOn column feeds ModifyDate. A null date column stays
                            // null, while null text columns become "".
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
                                // Handle potential null values for date fields
                                Applicationdate = dr["Applicationdate"] == DBNull.Value || dr["Applicationdate"] == null ? null : Convert.ToDateTime(dr["Applicationdate"]).ToString("dd-MM-yyyy"),
                                Issuedate = dr["Issuedate"] == DBNull.Value || dr["Issuedate"] == null ? null : Convert.ToDateTime(dr["Issuedate"]).ToString("dd-MM-yyyy"),
                                Reason = Convert.ToString(dr["Reason"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                CreatedOn = dr["CreatedOn"] == DBNull.Value || dr["CreatedOn"] == null ? null : Convert.ToDateTime(dr["CreatedOn"]).ToString("dd-MM-yyyy hh:mm tt"),
                                ModifyDate = dr["UpdatedOn"] == DBNull.Value || dr["UpdatedOn"] == null ? null : Convert.ToDateTime(dr["UpdatedOn"]).ToString("dd-MM-yyyy hh:mm tt"),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchAddress = Convert.ToString(dr["BranchAddress"]),
                                BranchPhoneNo = Convert.ToString(dr["BranchPhoneNo"]),
                                BranchEmail = Convert.ToString(dr["BranchEmail"]),
                                AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                SchoolCode = Convert.ToString(dr["SchoolCode"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                ChallanStatus = Convert.ToString(dr["ChallanStatus"]),
                                ChallanNo = Convert.ToString(dr["ChallanNo"]),
                                ProofofDOB = Convert.ToString(dr["ProofofDOB"]),
                                IsSchoolUnderGovt = Convert.ToString(dr["IsSchoolUnderGovt"]),
                                PermanentEduNo = Convert.ToString(dr["PermanentEduNo"])
                            });
                        }

                        // All rows go into the slcList of a single SlcBO, which is wrapped in a
                        // one-element list, so callers find every record under that one SlcBO in
                        // responseObject.
                        List<SlcBO> response = new List<SlcBO>();
                        response.Add(new SlcBO { slcList = objSlcList });

                        // The procedure's own code and message reach the caller only on this path,
                        // when at least one row came back.
                        objresp.responseCode = responseCode;
                        objresp.responseMessage = responseMessage;
                        // RecordCount equals the number of rows in the first table, which is also
                        // the number of items placed in objSlcList.
                        objresp.RecordCount = objds.Tables[0].Rows.Count;
                        objresp.responseObject = response;
                    }
                    else
                    {
                        // With zero rows, the procedure's @Rcode and @Rmessage are dropped and
                        // replaced by this fixed text and code "0" for every action. A save,
                        // update or block whose procedure returns no rows is therefore reported
                        // with this message too.
                        objresp.responseMessage = "Record not exist in database";
                        objresp.RecordCount = 0;
                        objresp.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Code "0" is shared with the no-rows case, so callers can tell an exception from
                // an empty result only by the message text.
                objresp.responseCode = "0";
                // Only ex.Message is returned; the exception type, its stack trace and any inner
                // exception are not passed back.
                objresp.responseMessage = ex.Message;
            }
            // Single exit for the success, no-row and exception paths; it returns the same objresp
            // created at the start.
            return objresp;
        }


    }
}

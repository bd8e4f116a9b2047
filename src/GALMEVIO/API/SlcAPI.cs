/*
 * Builds one call to the stored procedure Fee.AddUpdateGetSlcCopy from an SlcBO request and maps
 * the rows it returns into a ResponseSlcBO. The request's Action string is compared
 * case-insensitively and picks one of four parameter sets. The save, update and block actions copy
 * the fields of the last slcList entry. The get action sends only a branch id and leaves most
 * fields DBNull. After that, every branch shares the same output parameters, the same execution
 * and the same row mapping, so the procedure alone decides what each action writes or returns. Any
 * exception becomes a response with code "0" and the exception message instead of propagating to
 * the caller.
 */
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Web;
using BusinessLayer.CommonClass;
using System.Globalization;
using System.Data.SqlTypes;
using Newtonsoft.Json;

namespace BusinessLayer.GALMEVIO.API
{
    public partial class Slc
    {
        public ResponseSlcBO SaveUpdateGetSlcCopy(SlcBO objSlcBO)
        {
            // Created before the try so that the catch block can still fill it, and so the final
            // return always has an object to hand back, even when the first statement inside the
            // try throws.
            ResponseSlcBO objResponse = new ResponseSlcBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                // The connection string comes from a Hashtable kept in application state under
                // "Setting". This needs a live HttpContext. A missing context or a missing
                // "Setting" entry throws inside the try and ends as a code "0" response.
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string constr = (string)Setting["ConnectionString"];
                // The executor is built from that connection string on every call and is used
                // exactly once below, for the single procedure run that serves all four actions.
                dal.CommandExecutor cmdExec = new dal.CommandExecutor(constr, true);

                DataSet ds1 = new DataSet();
                // Name given to the first result table that the procedure fills into ds1. The
                // mapping further down reads that table by index 0, not by this name.
                String[] tables = { "Slc" };

                // Every branch adds its parameters to this one collection. @Action is sent exactly
                // as the caller wrote it, in its original casing. Only the branch choice below
                // uses a lower-cased copy, so the procedure sees the raw text.
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objSlcBO.Action, ParameterDirection.Input);

                // Starting values for every field. When slcList is empty, the copy loops below
                // assign nothing, so save, update and block send these empty strings unchanged. In
                // get, four of them are sent as they stand.
                string SRNNumber = "";
                string ChallanNo = "";
                string IsActive = "";
                string Admissionno = "";
                string Name = "";
                string Mname = "";
                string Fname = "";
                string Nationality = "";
                string ScheduleCaste = "";
                string FirstAdmissiondateWithClass = "";
                string Dob = "";
                string DobInWords = "";
                string Lastclass = "";
                string LastclassInWords = "";
                string Lastschool = "";
                string Failedclass = "";
                string Subjects = "";
                string QualifiedPromotion = "";
                string PromotionclassInFigures = "";
                string PromotionclassInWords = "";
                string MonthUptoPaid = "";
                string Concessionname = "";
                string Workingdays = "";
                string Presentdays = "";
                string Nccdetail = "";
                string Games = "";
                string Generalconduct = "";
                string Applicationdate = "";
                string Issuedate = "";
                string Reason = "";
                string Remarks = "";
                string Aadharnumber = "";
                string RegistrationXI = "";
                string RegistrationNoix = "";
                string DeactivateDate = "";
                string TCNumber = "";


                // The integer fields start at 0. That is the value sent for BranchId, StudentId,
                // CreatedBy and (in update and block) SlcId when slcList has no entries.
                int BranchId = 0;
                int SlcId = 0;
                int CreatedBy = 0;
                int StudentId = 0;


                // Action is lower-cased before the comparison, so "Save", "SAVE" and "save" all
                // take this branch. An Action matching none of the four strings adds no field
                // parameters at all. The procedure still runs with only @Action and the two output
                // parameters.
                if (objSlcBO.Action.ToLower() == "save")
                {
                    // Each pass overwrites the same locals, so with several entries only the last
                    // one's values reach the procedure. For a list holding entries A, B and C,
                    // every parameter comes from C alone, and A and B are read but discarded.
                    foreach (SlcList objSlcList in objSlcBO.slcList)
                    {


                        SlcId = objSlcList.SlcId;
                        BranchId = objSlcList.BranchId;
                        TCNumber = objSlcList.TCNumber;
                        SRNNumber = objSlcList.SRNNumber;
                        StudentId = objSlcList.StudentId;
                        Admissionno = objSlcList.Admissionno;
                        Name = objSlcList.Name;
                        Mname = objSlcList.Mname;
                        Fname = objSlcList.Fname;
                        Nationality = objSlcList.Nationality;
                        ScheduleCaste = objSlcList.ScheduleCaste;
                        FirstAdmissiondateWithClass = objSlcList.FirstAdmissiondateWithClass;
                        Dob = objSlcList.Dob;
                        DobInWords = objSlcList.DobInWords;
                        Lastclass = objSlcList.Lastclass;
                        LastclassInWords = objSlcList.LastclassInWords;
                        Lastschool = objSlcList.Lastschool;
                        Failedclass = objSlcList.Failedclass;
                        Subjects = objSlcList.Subjects;
                        QualifiedPromotion = objSlcList.QualifiedPromotion;
                        PromotionclassInFigures = objSlcList.PromotionclassInFigures;
                        PromotionclassInWords = objSlcList.PromotionclassInWords;
                        MonthUptoPaid = objSlcList.MonthUptoPaid;
                        Concessionname = objSlcList.Concessionname;
                        Workingdays = objSlcList.Workingdays;
                        Presentdays = objSlcList.Presentdays;
                        Nccdetail = objSlcList.Nccdetail;
                        Games = objSlcList.Games;
                        Generalconduct = objSlcList.Generalconduct;
                        Applicationdate = objSlcList.Applicationdate;
                        Issuedate = objSlcList.Issuedate;
                        Reason = objSlcList.Reason;
                        Remarks = objSlcList.Remarks;
                        CreatedBy = objSlcList.CreatedBy;
                        IsActive = objSlcList.IsActive;
                        ChallanNo = objSlcList.ChallanNo;
                        Aadharnumber = objSlcList.AadharNumber;
                        RegistrationXI = objSlcList.RegistrationXI;
                        RegistrationNoix = objSlcList.RegistrationNoix;
                        DeactivateDate = objSlcList.DeactivateDate;
                    }

                    // On save, @SlcId is sent as DBNull, whatever SlcId was copied from the entry.
                    // Every other field is sent as given from the last entry.
                    sp.Add("@SlcId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    sp.Add("@TCNumber", DbType.String, TCNumber, ParameterDirection.Input);
                    sp.Add("@SRNNumber", DbType.String, SRNNumber, ParameterDirection.Input);
                    sp.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                    sp.Add("@Admissionno", DbType.String, Admissionno, ParameterDirection.Input);
                    sp.Add("@Name", DbType.String, Name, ParameterDirection.Input);
                    sp.Add("@Mname", DbType.String, Mname, ParameterDirection.Input);
                    sp.Add("@Fname", DbType.String, Fname, ParameterDirection.Input);
                    sp.Add("@Nationality", DbType.String, Nationality, ParameterDirection.Input);
                    sp.Add("@ScheduleCaste", DbType.String, ScheduleCaste, ParameterDirection.Input);
                    sp.Add("@FirstAdmissiondateWithClass", DbType.String, FirstAdmissiondateWithClass, ParameterDirection.Input);
                    // Dob is passed through as the raw request string. Unlike the application and
                    // issue dates below, it gets no parsing or reordering, so its text reaches the
                    // procedure unchanged.
                    sp.Add("@Dob", DbType.String, Dob, ParameterDirection.Input);
                    sp.Add("@DobInWords", DbType.String, DobInWords, ParameterDirection.Input);
                    sp.Add("@Lastclass", DbType.String, Lastclass, ParameterDirection.Input);
                    sp.Add("@LastclassInWords", DbType.String, LastclassInWords, ParameterDirection.Input);
                    sp.Add("@Lastschool", DbType.String, Lastschool, ParameterDirection.Input);
                    sp.Add("@Failedclass", DbType.String, Failedclass, ParameterDirection.Input);
                    sp.Add("@Subjects", DbType.String, Subjects, ParameterDirection.Input);
                    sp.Add("@QualifiedPromotion", DbType.String, QualifiedPromotion, ParameterDirection.Input);
                    sp.Add("@PromotionclassInFigures", DbType.String, PromotionclassInFigures, ParameterDirection.Input);
                    sp.Add("@PromotionclassInWords", DbType.String, PromotionclassInWords, ParameterDirection.Input);
                    sp.Add("@MonthUptoPaid", DbType.String, MonthUptoPaid, ParameterDirection.Input);
                    sp.Add("@Concessionname", DbType.String, Concessionname, ParameterDirection.Input);
                    sp.Add("@Workingdays", DbType.String, Workingdays, ParameterDirection.Input);
                    sp.Add("@Presentdays", DbType.String, Presentdays, ParameterDirection.Input);
                    sp.Add("@Nccdetail", DbType.String, Nccdetail, ParameterDirection.Input);
                    sp.Add("@Games", DbType.String, Games, ParameterDirection.Input);
                    sp.Add("@Generalconduct", DbType.String, Generalconduct, ParameterDirection.Input);
                    sp.Add("@AadharNumber", DbType.String, Aadharnumber, ParameterDirection.Input);
                    sp.Add("@RegistrationXI", DbType.String, RegistrationXI, ParameterDirection.Input);
                    sp.Add("@RegistrationNoix", DbType.String, RegistrationNoix, ParameterDirection.Input);
                    // DeactivateDate, like Dob, goes to the procedure as raw text with no format
                    // conversion.
                    sp.Add("@DeactivateDate", DbType.String, DeactivateDate, ParameterDirection.Input);


                    // A null or empty application date is replaced with today's date. Any other
                    // value must be exactly in dd-MM-yyyy form.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        // Reorders day-first input into ISO order, so "05-03-2021" becomes
                        // "2021-03-05". Text in another layout, such as "5/3/2021", makes
                        // ParseExact throw a FormatException. The catch turns that into a code "0"
                        // response, and the procedure is never called.
                        DateTime SlcDate = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        sp.Add("@Applicationdate", DbType.String, SlcDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        // DateTime.Now reads the web server's local clock, so this default follows
                        // the server's time zone rather than the caller's.
                        sp.Add("@Applicationdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }

                    // Same rule as the application date: empty falls back to today, and anything
                    // else must parse as dd-MM-yyyy before it is reordered to yyyy-MM-dd.
                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime IssDate = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        sp.Add("@Issuedate", DbType.String, IssDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);

                    }
                    else
                    {
                        sp.Add("@Issuedate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }

                    // Reason, ChallanNo and Remarks are plain text and are sent exactly as they
                    // came in the last entry.
                    sp.Add("@Reason", DbType.String, Reason, ParameterDirection.Input);
                    sp.Add("@ChallanNo", DbType.String, ChallanNo, ParameterDirection.Input);
                    sp.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // The status text is matched case-insensitively against "active", which sends
                    // 1. Any other text, such as "Inactive" or an empty string, sends 0. A null
                    // IsActive makes ToLower throw, and the call ends in the catch.
                    if (IsActive.ToLower() == "active")
                    {
                        sp.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    // The caller's address comes from the shared helper and goes with the request.
                    // The same parameter is added in every branch, including get.
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                else if (objSlcBO.Action.ToLower() == "update")
                {
                    // Update copies the entry fields the same way as save, so here too only the
                    // last entry in slcList supplies the values.
                    foreach (SlcList objSlcList in objSlcBO.slcList)
                    {
                        SlcId = objSlcList.SlcId;
                        BranchId = objSlcList.BranchId;
                        TCNumber = objSlcList.TCNumber;
                        SRNNumber = objSlcList.SRNNumber;
                        StudentId = objSlcList.StudentId;
                        Admissionno = objSlcList.Admissionno;
                        Name = objSlcList.Name;
                        Mname = objSlcList.Mname;
                        Fname = objSlcList.Fname;
                        Nationality = objSlcList.Nationality;
                        ScheduleCaste = objSlcList.ScheduleCaste;
                        FirstAdmissiondateWithClass = objSlcList.FirstAdmissiondateWithClass;
                        Dob = objSlcList.Dob;
                        DobInWords = objSlcList.DobInWords;
                        Lastclass = objSlcList.Lastclass;
                        LastclassInWords = objSlcList.LastclassInWords;
                        Lastschool = objSlcList.Lastschool;
                        Failedclass = objSlcList.Failedclass;
                        Subjects = objSlcList.Subjects;
                        QualifiedPromotion = objSlcList.QualifiedPromotion;
                        PromotionclassInFigures = objSlcList.PromotionclassInFigures;
                        PromotionclassInWords = objSlcList.PromotionclassInWords;
                        MonthUptoPaid = objSlcList.MonthUptoPaid;
                        Concessionname = objSlcList.Concessionname;
                        Workingdays = objSlcList.Workingdays;
                        Presentdays = objSlcList.Presentdays;
                        Nccdetail = objSlcList.Nccdetail;
                        Games = objSlcList.Games;
                        Generalconduct = objSlcList.Generalconduct;
                        Applicationdate = objSlcList.Applicationdate;
                        Issuedate = objSlcList.Issuedate;
                        Reason = objSlcList.Reason;
                        Remarks = objSlcList.Remarks;
                        CreatedBy = objSlcList.CreatedBy;
                        IsActive = objSlcList.IsActive;
                        ChallanNo = objSlcList.ChallanNo;
                        Aadharnumber = objSlcList.AadharNumber;
                        RegistrationXI = objSlcList.RegistrationXI;
                        RegistrationNoix = objSlcList.RegistrationNoix;
                        DeactivateDate = objSlcList.DeactivateDate;
                    }
                    // Unlike save, update passes the entry's SlcId rather than DBNull. Apart from
                    // this and the @Action text, its parameter set matches save field for field.
                    sp.Add("@SlcId", DbType.Int32, SlcId, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    sp.Add("@TCNumber", DbType.String, TCNumber, ParameterDirection.Input);
                    sp.Add("@SRNNumber", DbType.String, SRNNumber, ParameterDirection.Input);
                    sp.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                    sp.Add("@Admissionno", DbType.String, Admissionno, ParameterDirection.Input);
                    sp.Add("@Name", DbType.String, Name, ParameterDirection.Input);
                    sp.Add("@Mname", DbType.String, Mname, ParameterDirection.Input);
                    sp.Add("@Fname", DbType.String, Fname, ParameterDirection.Input);
                    sp.Add("@Nationality", DbType.String, Nationality, ParameterDirection.Input);
                    sp.Add("@ScheduleCaste", DbType.String, ScheduleCaste, ParameterDirection.Input);
                    sp.Add("@FirstAdmissiondateWithClass", DbType.String, FirstAdmissiondateWithClass, ParameterDirection.Input);
                    sp.Add("@Dob", DbType.String, Dob, ParameterDirection.Input);
                    sp.Add("@DobInWords", DbType.String, DobInWords, ParameterDirection.Input);
                    sp.Add("@Lastclass", DbType.String, Lastclass, ParameterDirection.Input);
                    sp.Add("@LastclassInWords", DbType.String, LastclassInWords, ParameterDirection.Input);
                    sp.Add("@Lastschool", DbType.String, Lastschool, ParameterDirection.Input);
                    sp.Add("@Failedclass", DbType.String, Failedclass, ParameterDirection.Input);
                    sp.Add("@Subjects", DbType.String, Subjects, ParameterDirection.Input);
                    sp.Add("@QualifiedPromotion", DbType.String, QualifiedPromotion, ParameterDirection.Input);
                    sp.Add("@PromotionclassInFigures", DbType.String, PromotionclassInFigures, ParameterDirection.Input);
                    sp.Add("@PromotionclassInWords", DbType.String, PromotionclassInWords, ParameterDirection.Input);
                    sp.Add("@MonthUptoPaid", DbType.String, MonthUptoPaid, ParameterDirection.Input);
                    sp.Add("@Concessionname", DbType.String, Concessionname, ParameterDirection.Input);
                    sp.Add("@Workingdays", DbType.String, Workingdays, ParameterDirection.Input);
                    sp.Add("@Presentdays", DbType.String, Presentdays, ParameterDirection.Input);
                    sp.Add("@Nccdetail", DbType.String, Nccdetail, ParameterDirection.Input);
                    sp.Add("@Games", DbType.String, Games, ParameterDirection.Input);
                    sp.Add("@Generalconduct", DbType.String, Generalconduct, ParameterDirection.Input);
                    sp.Add("@AadharNumber", DbType.String, Aadharnumber, ParameterDirection.Input);
                    sp.Add("@RegistrationXI", DbType.String, RegistrationXI, ParameterDirection.Input);
                    sp.Add("@RegistrationNoix", DbType.String, RegistrationNoix, ParameterDirection.Input);
                    sp.Add("@DeactivateDate", DbType.String, DeactivateDate, ParameterDirection.Input);

                    // Date handling is identical to save: day-first input is rewritten in ISO
                    // order, an empty value becomes today, and any other layout throws before the
                    // procedure runs.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        DateTime SlcDate = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        sp.Add("@Applicationdate", DbType.String, SlcDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@Applicationdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }

                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime IssDate = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        sp.Add("@Issuedate", DbType.String, IssDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);

                    }
                    else
                    {
                        sp.Add("@Issuedate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    sp.Add("@Reason", DbType.String, Reason, ParameterDirection.Input);
                    sp.Add("@ChallanNo", DbType.String, ChallanNo, ParameterDirection.Input);
                    sp.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // Status mapping matches save: only "active" in any casing gives 1, and a null
                    // value throws into the catch.
                    if (IsActive.ToLower() == "active")
                    {
                        sp.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSlcBO.Action.ToLower() == "block")
                {
                    // Block copies the same fields as update and, below, sends the same parameter
                    // set, including the real SlcId. The two actions differ only in the @Action
                    // text the procedure receives.
                    foreach (SlcList objSlcList in objSlcBO.slcList)
                    {
                        SlcId = objSlcList.SlcId;
                        BranchId = objSlcList.BranchId;
                        TCNumber = objSlcList.TCNumber;
                        SRNNumber = objSlcList.SRNNumber;
                        StudentId = objSlcList.StudentId;
                        Admissionno = objSlcList.Admissionno;
                        Name = objSlcList.Name;
                        Mname = objSlcList.Mname;
                        Fname = objSlcList.Fname;
                        Nationality = objSlcList.Nationality;
                        ScheduleCaste = objSlcList.ScheduleCaste;
                        FirstAdmissiondateWithClass = objSlcList.FirstAdmissiondateWithClass;
                        Dob = objSlcList.Dob;
                        DobInWords = objSlcList.DobInWords;
                        Lastclass = objSlcList.Lastclass;
                        LastclassInWords = objSlcList.LastclassInWords;
                        Lastschool = objSlcList.Lastschool;
                        Failedclass = objSlcList.Failedclass;
                        Subjects = objSlcList.Subjects;
                        QualifiedPromotion = objSlcList.QualifiedPromotion;
                        PromotionclassInFigures = objSlcList.PromotionclassInFigures;
                        PromotionclassInWords = objSlcList.PromotionclassInWords;
                        MonthUptoPaid = objSlcList.MonthUptoPaid;
                        Concessionname = objSlcList.Concessionname;
                        Workingdays = objSlcList.Workingdays;
                        Presentdays = objSlcList.Presentdays;
                        Nccdetail = objSlcList.Nccdetail;
                        Games = objSlcList.Games;
                        Generalconduct = objSlcList.Generalconduct;
                        Applicationdate = objSlcList.Applicationdate;
                        Issuedate = objSlcList.Issuedate;
                        Reason = objSlcList.Reason;
                        Remarks = objSlcList.Remarks;
                        CreatedBy = objSlcList.CreatedBy;
                        IsActive = objSlcList.IsActive;
                        ChallanNo = objSlcList.ChallanNo;
                        Aadharnumber = objSlcList.AadharNumber;
                        RegistrationXI = objSlcList.RegistrationXI;
                        RegistrationNoix = objSlcList.RegistrationNoix;
                        DeactivateDate = objSlcList.DeactivateDate;
                    }
                    sp.Add("@SlcId", DbType.Int32, SlcId, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    sp.Add("@TCNumber", DbType.String, TCNumber, ParameterDirection.Input);
                    sp.Add("@SRNNumber", DbType.String, SRNNumber, ParameterDirection.Input);
                    sp.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                    sp.Add("@Admissionno", DbType.String, Admissionno, ParameterDirection.Input);
                    sp.Add("@Name", DbType.String, Name, ParameterDirection.Input);
                    sp.Add("@Mname", DbType.String, Mname, ParameterDirection.Input);
                    sp.Add("@Fname", DbType.String, Fname, ParameterDirection.Input);
                    sp.Add("@Nationality", DbType.String, Nationality, ParameterDirection.Input);
                    sp.Add("@ScheduleCaste", DbType.String, ScheduleCaste, ParameterDirection.Input);
                    sp.Add("@FirstAdmissiondateWithClass", DbType.String, FirstAdmissiondateWithClass, ParameterDirection.Input);
                    sp.Add("@Dob", DbType.String, Dob, ParameterDirection.Input);
                    sp.Add("@DobInWords", DbType.String, DobInWords, ParameterDirection.Input);
                    sp.Add("@Lastclass", DbType.String, Lastclass, ParameterDirection.Input);
                    sp.Add("@LastclassInWords", DbType.String, LastclassInWords, ParameterDirection.Input);
                    sp.Add("@Lastschool", DbType.String, Lastschool, ParameterDirection.Input);
                    sp.Add("@Failedclass", DbType.String, Failedclass, ParameterDirection.Input);
                    sp.Add("@Subjects", DbType.String, Subjects, ParameterDirection.Input);
                    sp.Add("@QualifiedPromotion", DbType.String, QualifiedPromotion, ParameterDirection.Input);
                    sp.Add("@PromotionclassInFigures", DbType.String, PromotionclassInFigures, ParameterDirection.Input);
                    sp.Add("@PromotionclassInWords", DbType.String, PromotionclassInWords, ParameterDirection.Input);
                    sp.Add("@MonthUptoPaid", DbType.String, MonthUptoPaid, ParameterDirection.Input);
                    sp.Add("@Concessionname", DbType.String, Concessionname, ParameterDirection.Input);
                    sp.Add("@Workingdays", DbType.String, Workingdays, ParameterDirection.Input);
                    sp.Add("@Presentdays", DbType.String, Presentdays, ParameterDirection.Input);
                    sp.Add("@Nccdetail", DbType.String, Nccdetail, ParameterDirection.Input);
                    sp.Add("@Games", DbType.String, Games, ParameterDirection.Input);
                    sp.Add("@Generalconduct", DbType.String, Generalconduct, ParameterDirection.Input);
                    sp.Add("@AadharNumber", DbType.String, Aadharnumber, ParameterDirection.Input);
                    sp.Add("@RegistrationXI", DbType.String, RegistrationXI, ParameterDirection.Input);
                    sp.Add("@RegistrationNoix", DbType.String, RegistrationNoix, ParameterDirection.Input);
                    sp.Add("@DeactivateDate", DbType.String, DeactivateDate, ParameterDirection.Input);

                    // Even for block, both dates are converted or defaulted, so a blank date in
                    // the request still reaches the procedure as the current server date.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        DateTime SlcDate = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        sp.Add("@Applicationdate", DbType.String, SlcDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@Applicationdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }

                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime IssDate = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        sp.Add("@Issuedate", DbType.String, IssDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);

                    }
                    else
                    {
                        sp.Add("@Issuedate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    sp.Add("@Reason", DbType.String, Reason, ParameterDirection.Input);
                    sp.Add("@ChallanNo", DbType.String, ChallanNo, ParameterDirection.Input);
                    sp.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // Same status rule as the other write branches: "active" in any casing gives
                    // 1, and anything else gives 0.
                    if (IsActive.ToLower() == "active")
                    {
                        sp.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSlcBO.Action.ToLower() == "get")
                {
                    // Get reads nothing from the request except BranchId, again taken from the
                    // last entry. An empty slcList leaves it at 0, and 0 is what gets sent as the
                    // branch.
                    foreach (SlcList objSlcList in objSlcBO.slcList)
                    {
                        BranchId = objSlcList.BranchId;
                    }
                    // Record fields in this branch are sent as DBNull. Only the branch id, the
                    // action, the address and the four fields after @ipAddress carry values.
                    sp.Add("@SlcId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    sp.Add("@TCNumber", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SRNNumber", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Admissionno", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Mname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Fname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Nationality", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ScheduleCaste", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@FirstAdmissiondateWithClass", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Dob", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@DobInWords", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Lastclass", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@LastclassInWords", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Lastschool", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Failedclass", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Subjects", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@QualifiedPromotion", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@PromotionclassInFigures", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@PromotionclassInWords", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@MonthUptoPaid", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Concessionname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Workingdays", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Presentdays", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Nccdetail", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Games", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Generalconduct", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Applicationdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Issuedate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Reason", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ChallanNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // The address is still filled in for get, even though every record field above
                    // it is DBNull.
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // These four are not DBNull. The get loop never assigns them, so they carry
                    // the initial values from their declarations at the top of the method.
                    sp.Add("@AadharNumber", DbType.String, Aadharnumber, ParameterDirection.Input);
                    sp.Add("@RegistrationXI", DbType.String, RegistrationXI, ParameterDirection.Input);
                    sp.Add("@RegistrationNoix", DbType.String, RegistrationNoix, ParameterDirection.Input);
                    sp.Add("@DeactivateDate", DbType.String, DeactivateDate, ParameterDirection.Input);
                }
                // Output parameters shared by all branches. Their values exist only after
                // ExecuteDataSet returns, which is why they are read after the call.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the procedure and fills ds1, naming its first table from the tables array.
                // A database error thrown here skips all the mapping below and ends in the catch,
                // carrying the database's message.
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetSlcCopy", ds1, tables, sp);
                // Convert.ToString turns a null or DBNull value into an empty string, so code and
                // message are strings here even if the procedure never set them.
                string code = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));



                // Collects one SlcList per returned row. The same mapping serves every action, so
                // save, update and block also return whatever rows the procedure's result set
                // contains.
                List<SlcList> slcRows = new List<SlcList>();
                if (ds1 != null)
                {
                    // Reads the first table by index. If the procedure returns no result set at
                    // all, Tables[0] throws, and the response carries that exception's message
                    // with code "0".
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds1.Tables[0].Rows)
                        {
                            // Every named column must exist in the result, or the row indexer
                            // throws. Text columns use Convert.ToString, which maps DBNull to an
                            // empty string. BranchId, SlcId, StudentId and CreatedBy use
                            // Convert.ToInt32, which throws on DBNull, so one such null fails the
                            // whole call. Application and issue dates return as dd-MM-yyyy.
                            // CreatedOn and UpdatedOn use a 12-hour clock with an AM/PM marker, so
                            // 14:05 shows as "02:05 PM". The UpdatedOn column fills ModifyDate.
                            slcRows.Add(new SlcList
                            {
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                SlcId = Convert.ToInt32(row["SlcId"]),
                                SRNNumber = Convert.ToString(row["SRNNumber"]),
                                TCNumber = Convert.ToString(row["TCNumber"]),
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                Admissionno = Convert.ToString(row["Admissionno"]),
                                Name = Convert.ToString(row["Name"]),
                                Mname = Convert.ToString(row["Mname"]),
                                Fname = Convert.ToString(row["Fname"]),
                                Nationality = Convert.ToString(row["Nationality"]),
                                ScheduleCaste = Convert.ToString(row["ScheduleCaste"]),
                                FirstAdmissiondateWithClass = Convert.ToString(row["FirstAdmissiondateWithClass"]),
                                Dob = Convert.ToString(row["Dob"]),
                                DobInWords = Convert.ToString(row["DobInWords"]),
                                Lastclass = Convert.ToString(row["Lastclass"]),
                                LastclassInWords = Convert.ToString(row["LastclassInWords"]),
                                Lastschool = Convert.ToString(row["Lastschool"]),
                                Failedclass = Convert.ToString(row["Failedclass"]),
                                Subjects = Convert.ToString(row["Subjects"]),
                                QualifiedPromotion = Convert.ToString(row["QualifiedPromotion"]),
                                PromotionclassInFigures = Convert.ToString(row["PromotionclassInFigures"]),
                                PromotionclassInWords = Convert.ToString(row["PromotionclassInWords"]),
                                MonthUptoPaid = Convert.ToString(row["MonthUptoPaid"]),
                                Concessionname = Convert.ToString(row["Concessionname"]),
                                Workingdays = Convert.ToString(row["Workingdays"]),
                                Presentdays = Convert.ToString(row["Presentdays"]),
                                Nccdetail = Convert.ToString(row["Nccdetail"]),
                                Games = Convert.ToString(row["Games"]),
                                Generalconduct = Convert.ToString(row["Generalconduct"]),
                                AadharNumber = Convert.ToString(row["AadharNumber"]),
                                RegistrationXI = Convert.ToString(row["RegistrationXI"]),
                                RegistrationNoix = Convert.ToString(row["RegistrationNoix"]),
                                DeactivateDate = Convert.ToString(row["DeactivateDate"]),

                                Applicationdate = row["Applicationdate"] != DBNull.Value && row["Applicationdate"] != null ? Convert.ToDateTime(row["Applicationdate"]).ToString("dd-MM-yyyy") : null,
                                Issuedate = row["Issuedate"] != DBNull.Value && row["Issuedate"] != null ? Convert.ToDateTime(row["Issuedate"]).ToString("dd-MM-yyyy") : null,
                                Reason = Convert.ToString(row["Reason"]),
                                Remarks = Convert.ToString(row["Remarks"]),
                                CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                IsActive = Convert.ToString(row["IsActive"]),
                                CreatedOn = row["CreatedOn"] != DBNull.Value && row["CreatedOn"] != null ? Convert.ToDateTime(row["CreatedOn"]).ToString("dd-MM-yyyy hh:mm tt") : null,
                                ModifyDate = row["UpdatedOn"] != DBNull.Value && row["UpdatedOn"] != null ? Convert.ToDateTime(row["UpdatedOn"]).ToString("dd-MM-yyyy hh:mm tt") : null,

                                BranchName = Convert.ToString(row["BranchName"]),
                                BranchAddress = Convert.ToString(row["BranchAddress"]),
                                BranchPhoneNo = Convert.ToString(row["BranchPhoneNo"]),
                                BranchEmail = Convert.ToString(row["BranchEmail"]),
                                AffiliationNo = Convert.ToString(row["AffiliationNo"]),
                                SchoolCode = Convert.ToString(row["SchoolCode"]),
                                BranchLogo = Convert.ToString(row["BranchLogo"]),
                                ChallanStatus = Convert.ToString(row["ChallanStatus"]),
                                ChallanNo = Convert.ToString(row["ChallanNo"])


                            });

                        }
                        // All rows go into a single SlcBO wrapped in a one-element list. Callers
                        // find the records in the first element's slcList, not as one SlcBO per
                        // row.
                        List<SlcBO> slc = new List<SlcBO>();

                        slc.Add(new SlcBO
                        {

                            slcList = slcRows

                        });

                        // The procedure's own code and message reach the caller only on this path,
                        // where at least one row came back.
                        objResponse.responseCode = code;
                        objResponse.responseMessage = message;
                        // RecordCount equals the first table's row count. That matches
                        // slcRows.Count, because every row is mapped or the whole call fails.
                        objResponse.RecordCount = (ds1.Tables[0].Rows.Count);
                        objResponse.responseObject = slc;


                    }
                    else
                    {
                        // When no rows come back, @Rcode and @Rmessage are discarded in favour of
                        // this fixed text and code "0". responseObject is left unset, so whatever
                        // the procedure reported is not visible to the caller on this path.
                        objResponse.responseMessage = "Record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Every failure is reported as code "0" with the exception text, whether it comes
                // from a badly formatted date, a missing column, a null integer or the database.
                // RecordCount and responseObject are not set here.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            // Reached on every path, so the caller always receives a response object and never an
            // exception from this method.
            return objResponse;
        }
    }
}

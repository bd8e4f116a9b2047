/*
 * Turns a request that carries a list of Slc items and an action word into one call of the stored
 * procedure Fee.AddUpdateGetSlc, then maps the rows it returns into a response object. The action
 * "save", "update", "block" or "get" decides which values fill the same fixed set of procedure
 * parameters, and the procedure does the database work. It reports back through the output
 * parameters @Rcode and @Rmessage. Whatever action ran, rows in the first returned table are
 * converted field by field into SlcList objects, wrapped in one SlcBO and placed in the response
 * with a record count. Any exception is caught and turned into responseCode "0" with the
 * exception's message, so callers always get a response object back.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    #region Slc
    public partial class Slc
    {
        #region Save/Update/GetById/Block Slc
        /// <summary>
        /// Save/Update/GetById/Block Slc
        /// </summary>
        /// <param name="objSlcBO"></param>
        /// <returns></returns>
        public ResponseSlcBO SaveUpdateGetSlc(SlcBO objSlcBO)
        {
            // The response is created before the try block so the catch can fill it, and the
            // method returns a non-null object on every path, failures included.
            ResponseSlcBO objSlcBOList = new ResponseSlcBO();
            try
            {
                // ExecuteDataSet fills this below, and only its first table is read afterwards.
                DataSet ds = new DataSet();
                DataTable dtUser = new DataTable();
                Hashtable htSettings = new Hashtable();

                // The connection string is read from a Hashtable kept in application state under
                // "Setting". Outside an HTTP request HttpContext.Current is null, and with no
                // "Setting" entry the indexing hits null. Either way the NullReferenceException is
                // caught below and reported as responseCode "0".
                dal.CommandExecutor cmd = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsList = new DataSet();
                // The procedure's first result set is loaded under the name "Slc". The mapping
                // further down reads it by index 0, not by this name.
                String[] tableNames = { "Slc" };
                // Parameters are built for SQL Server and must match the names the procedure
                // declares. Each of the four action branches adds the same set of names in the
                // same order, so a parameter added to one branch usually has to be added to all
                // four.
                dal.SpParameters prms = new dal.SpParameters(dal.RdbmsType.SqlServer);

                // @Action is sent exactly as received, while the branch choice below compares a
                // lowercased copy. "Save" and "save" both take the save branch, but the procedure
                // sees the original casing.
                prms.Add("@Action", DbType.String, objSlcBO.Action, ParameterDirection.Input);
                // These locals hold the values of one input item. They start as "" or 0, so when
                // slcList is empty the strings go out as empty text and the ids as 0.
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
                string PEN = "";
                string TCNumber = "";
                int SlcId = 0;
                int BranchId = 0;
                int CreatedBy = 0;
                int StudentId = 0;

                // A null Action throws NullReferenceException here and ends in the catch block. An
                // action matching none of the four words adds no further inputs, so the procedure
                // then runs with only @Action, @ipAddress absent, and the two output parameters.
                if (objSlcBO.Action.ToLower() == "save")
                {
                    // Each pass overwrites the same locals, so with several items only the last
                    // item's values reach the procedure. A null slcList throws and ends in the
                    // catch block.
                    foreach (SlcList Slc in objSlcBO.slcList)
                    {
                        SlcId = Slc.SlcId;
                        BranchId = Slc.BranchId;
                        TCNumber = Slc.TCNumber;
                        SRNNumber = Slc.SRNNumber;
                        PEN = Slc.PermanentEduNo;
                        StudentId = Slc.StudentId;
                        Admissionno = Slc.Admissionno;
                        Name = Slc.Name;
                        Mname = Slc.Mname;
                        Fname = Slc.Fname;
                        Nationality = Slc.Nationality;
                        ScheduleCaste = Slc.ScheduleCaste;
                        FirstAdmissiondateWithClass = Slc.FirstAdmissiondateWithClass;
                        Dob = Slc.Dob;
                        DobInWords = Slc.DobInWords;
                        Lastclass = Slc.Lastclass;
                        LastclassInWords = Slc.LastclassInWords;
                        Lastschool = Slc.Lastschool;
                        Failedclass = Slc.Failedclass;
                        Subjects = Slc.Subjects;
                        QualifiedPromotion = Slc.QualifiedPromotion;
                        PromotionclassInFigures = Slc.PromotionclassInFigures;
                        PromotionclassInWords = Slc.PromotionclassInWords;
                        MonthUptoPaid = Slc.MonthUptoPaid;
                        Concessionname = Slc.Concessionname;
                        Workingdays = Slc.Workingdays;
                        Presentdays = Slc.Presentdays;
                        Nccdetail = Slc.Nccdetail;
                        Games = Slc.Games;
                        Generalconduct = Slc.Generalconduct;
                        Applicationdate = Slc.Applicationdate;
                        Issuedate = Slc.Issuedate;
                        Reason = Slc.Reason;
                        Remarks = Slc.Remarks;
                        CreatedBy = Slc.CreatedBy;
                        IsActive = Slc.IsActive;
                        ChallanNo = Slc.ChallanNo;
                    }

                    // On save @SlcId is always sent as database null, whatever SlcId the item
                    // carries. Update and block send the item's SlcId instead.
                    prms.Add("@SlcId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    prms.Add("@TCNumber", DbType.String, TCNumber, ParameterDirection.Input);
                    prms.Add("@SRNNumber", DbType.String, SRNNumber, ParameterDirection.Input);
                    prms.Add("@PEN", DbType.String, PEN, ParameterDirection.Input);
                    prms.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                    prms.Add("@Admissionno", DbType.String, Admissionno, ParameterDirection.Input);
                    prms.Add("@Name", DbType.String, Name, ParameterDirection.Input);
                    prms.Add("@Mname", DbType.String, Mname, ParameterDirection.Input);
                    prms.Add("@Fname", DbType.String, Fname, ParameterDirection.Input);
                    prms.Add("@Nationality", DbType.String, Nationality, ParameterDirection.Input);
                    prms.Add("@ScheduleCaste", DbType.String, ScheduleCaste, ParameterDirection.Input);
                    prms.Add("@FirstAdmissiondateWithClass", DbType.String, FirstAdmissiondateWithClass, ParameterDirection.Input);
                    prms.Add("@Dob", DbType.String, Dob, ParameterDirection.Input);
                    prms.Add("@DobInWords", DbType.String, DobInWords, ParameterDirection.Input);
                    prms.Add("@Lastclass", DbType.String, Lastclass, ParameterDirection.Input);
                    prms.Add("@LastclassInWords", DbType.String, LastclassInWords, ParameterDirection.Input);
                    prms.Add("@Lastschool", DbType.String, Lastschool, ParameterDirection.Input);
                    prms.Add("@Failedclass", DbType.String, Failedclass, ParameterDirection.Input);
                    prms.Add("@Subjects", DbType.String, Subjects, ParameterDirection.Input);
                    prms.Add("@QualifiedPromotion", DbType.String, QualifiedPromotion, ParameterDirection.Input);
                    prms.Add("@PromotionclassInFigures", DbType.String, PromotionclassInFigures, ParameterDirection.Input);
                    prms.Add("@PromotionclassInWords", DbType.String, PromotionclassInWords, ParameterDirection.Input);
                    prms.Add("@MonthUptoPaid", DbType.String, MonthUptoPaid, ParameterDirection.Input);
                    prms.Add("@Concessionname", DbType.String, Concessionname, ParameterDirection.Input);
                    prms.Add("@Workingdays", DbType.String, Workingdays, ParameterDirection.Input);
                    prms.Add("@Presentdays", DbType.String, Presentdays, ParameterDirection.Input);
                    prms.Add("@Nccdetail", DbType.String, Nccdetail, ParameterDirection.Input);
                    prms.Add("@Games", DbType.String, Games, ParameterDirection.Input);
                    prms.Add("@Generalconduct", DbType.String, Generalconduct, ParameterDirection.Input);
                    // Dates arrive as day-month-year separated by dashes and are re-emitted as
                    // year-month-day text, so "DD-MM-YYYY" becomes "YYYY-MM-DD". ParseExact throws
                    // FormatException for any other layout, such as slashes or year first. That
                    // exception ends the whole call in the catch block before the procedure runs.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        DateTime App = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        prms.Add("@Applicationdate", DbType.String, App.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        // An empty or null application date is replaced by the server's current
                        // local date in the same year-month-day form. On save this method
                        // therefore never sends null for @Applicationdate.
                        prms.Add("@Applicationdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime Issue = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        prms.Add("@Issuedate", DbType.String, Issue.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        // The issue date follows the same rule: a blank value becomes the server's
                        // current date, and a malformed one throws before anything is sent.
                        prms.Add("@Issuedate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    prms.Add("@Reason", DbType.String, Reason, ParameterDirection.Input);
                    prms.Add("@ChallanNo", DbType.String, ChallanNo, ParameterDirection.Input);
                    prms.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                    // CreatedBy is sent as given by the item, and as 0 when slcList is empty.
                    prms.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // IsActive is compared case-insensitively against "active". "Active" or
                    // "ACTIVE" sends 1, and any other text, including "inactive" or "", sends 0. A
                    // null IsActive throws NullReferenceException into the catch block.
                    if (IsActive.ToLower() == "active")
                    {
                        prms.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        prms.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }

                    // The caller's address from CommonMethods.GetIPAddress is sent with each of
                    // the four actions, get included.
                    prms.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSlcBO.Action.ToLower() == "update")
                {
                    {
                        // The same overwrite rule as save applies: only the last item in slcList
                        // counts.
                        foreach (SlcList Slc in objSlcBO.slcList)
                        {
                            SlcId = Slc.SlcId;
                            BranchId = Slc.BranchId;
                            TCNumber = Slc.TCNumber;
                            SRNNumber = Slc.SRNNumber;
                            PEN = Slc.PermanentEduNo;
                            StudentId = Slc.StudentId;
                            Admissionno = Slc.Admissionno;
                            Name = Slc.Name;
                            Mname = Slc.Mname;
                            Fname = Slc.Fname;
                            Nationality = Slc.Nationality;
                            ScheduleCaste = Slc.ScheduleCaste;
                            FirstAdmissiondateWithClass = Slc.FirstAdmissiondateWithClass;
                            Dob = Slc.Dob;
                            DobInWords = Slc.DobInWords;
                            Lastclass = Slc.Lastclass;
                            LastclassInWords = Slc.LastclassInWords;
                            Lastschool = Slc.Lastschool;
                            Failedclass = Slc.Failedclass;
                            Subjects = Slc.Subjects;
                            QualifiedPromotion = Slc.QualifiedPromotion;
                            PromotionclassInFigures = Slc.PromotionclassInFigures;
                            PromotionclassInWords = Slc.PromotionclassInWords;
                            MonthUptoPaid = Slc.MonthUptoPaid;
                            Concessionname = Slc.Concessionname;
                            Workingdays = Slc.Workingdays;
                            Presentdays = Slc.Presentdays;
                            Nccdetail = Slc.Nccdetail;
                            Games = Slc.Games;
                            Generalconduct = Slc.Generalconduct;
                            Applicationdate = Slc.Applicationdate;
                            Issuedate = Slc.Issuedate;
                            Reason = Slc.Reason;
                            Remarks = Slc.Remarks;
                            CreatedBy = Slc.CreatedBy;
                            IsActive = Slc.IsActive;
                            ChallanNo = Slc.ChallanNo;
                        }
                    }
                    // With an empty slcList, SlcId stays 0 and 0 is sent here, not database null.
                    prms.Add("@SlcId", DbType.Int32, SlcId, ParameterDirection.Input);
                    prms.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    prms.Add("@TCNumber", DbType.String, TCNumber, ParameterDirection.Input);
                    prms.Add("@SRNNumber", DbType.String, SRNNumber, ParameterDirection.Input);
                    prms.Add("@PEN", DbType.String, PEN, ParameterDirection.Input);
                    prms.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                    prms.Add("@Admissionno", DbType.String, Admissionno, ParameterDirection.Input);
                    prms.Add("@Name", DbType.String, Name, ParameterDirection.Input);
                    prms.Add("@Mname", DbType.String, Mname, ParameterDirection.Input);
                    prms.Add("@Fname", DbType.String, Fname, ParameterDirection.Input);
                    prms.Add("@Nationality", DbType.String, Nationality, ParameterDirection.Input);
                    prms.Add("@ScheduleCaste", DbType.String, ScheduleCaste, ParameterDirection.Input);
                    prms.Add("@FirstAdmissiondateWithClass", DbType.String, FirstAdmissiondateWithClass, ParameterDirection.Input);
                    prms.Add("@Dob", DbType.String, Dob, ParameterDirection.Input);
                    prms.Add("@DobInWords", DbType.String, DobInWords, ParameterDirection.Input);
                    prms.Add("@Lastclass", DbType.String, Lastclass, ParameterDirection.Input);
                    prms.Add("@LastclassInWords", DbType.String, LastclassInWords, ParameterDirection.Input);
                    prms.Add("@Lastschool", DbType.String, Lastschool, ParameterDirection.Input);
                    prms.Add("@Failedclass", DbType.String, Failedclass, ParameterDirection.Input);
                    prms.Add("@Subjects", DbType.String, Subjects, ParameterDirection.Input);
                    prms.Add("@QualifiedPromotion", DbType.String, QualifiedPromotion, ParameterDirection.Input);
                    prms.Add("@PromotionclassInFigures", DbType.String, PromotionclassInFigures, ParameterDirection.Input);
                    prms.Add("@PromotionclassInWords", DbType.String, PromotionclassInWords, ParameterDirection.Input);
                    prms.Add("@MonthUptoPaid", DbType.String, MonthUptoPaid, ParameterDirection.Input);
                    prms.Add("@Concessionname", DbType.String, Concessionname, ParameterDirection.Input);
                    prms.Add("@Workingdays", DbType.String, Workingdays, ParameterDirection.Input);
                    prms.Add("@Presentdays", DbType.String, Presentdays, ParameterDirection.Input);
                    prms.Add("@Nccdetail", DbType.String, Nccdetail, ParameterDirection.Input);
                    prms.Add("@Games", DbType.String, Games, ParameterDirection.Input);
                    prms.Add("@Generalconduct", DbType.String, Generalconduct, ParameterDirection.Input);
                    // Date handling is identical to save. Day-month-year input is reordered to
                    // year-month-day, a blank value becomes today, and a layout mismatch throws
                    // into the catch block.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        DateTime App = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        prms.Add("@Applicationdate", DbType.String, App.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        // A blank application date on update also becomes the current date, so an
                        // update cannot clear this field through this method.
                        prms.Add("@Applicationdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime Issue = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        prms.Add("@Issuedate", DbType.String, Issue.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        // Likewise a blank issue date on update is sent as the current date rather
                        // than null.
                        prms.Add("@Issuedate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    prms.Add("@Reason", DbType.String, Reason, ParameterDirection.Input);
                    prms.Add("@ChallanNo", DbType.String, ChallanNo, ParameterDirection.Input);
                    prms.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                    prms.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // The same case-insensitive "active" test as save decides between 1 and 0, and
                    // a null value throws.
                    if (IsActive.ToLower() == "active")
                    {
                        prms.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        prms.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    prms.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSlcBO.Action.ToLower() == "block")
                {
                    // Only the last item's values survive the loop, as in save and update.
                    foreach (SlcList Slc in objSlcBO.slcList)
                    {
                        SlcId = Slc.SlcId;
                        BranchId = Slc.BranchId;
                        TCNumber = Slc.TCNumber;
                        SRNNumber = Slc.SRNNumber;
                        PEN = Slc.PermanentEduNo;
                        StudentId = Slc.StudentId;
                        Admissionno = Slc.Admissionno;
                        Name = Slc.Name;
                        Mname = Slc.Mname;
                        Fname = Slc.Fname;
                        Nationality = Slc.Nationality;
                        ScheduleCaste = Slc.ScheduleCaste;
                        FirstAdmissiondateWithClass = Slc.FirstAdmissiondateWithClass;
                        Dob = Slc.Dob;
                        DobInWords = Slc.DobInWords;
                        Lastclass = Slc.Lastclass;
                        LastclassInWords = Slc.LastclassInWords;
                        Lastschool = Slc.Lastschool;
                        Failedclass = Slc.Failedclass;
                        Subjects = Slc.Subjects;
                        QualifiedPromotion = Slc.QualifiedPromotion;
                        PromotionclassInFigures = Slc.PromotionclassInFigures;
                        PromotionclassInWords = Slc.PromotionclassInWords;
                        MonthUptoPaid = Slc.MonthUptoPaid;
                        Concessionname = Slc.Concessionname;
                        Workingdays = Slc.Workingdays;
                        Presentdays = Slc.Presentdays;
                        Nccdetail = Slc.Nccdetail;
                        Games = Slc.Games;
                        Generalconduct = Slc.Generalconduct;
                        Applicationdate = Slc.Applicationdate;
                        Issuedate = Slc.Issuedate;
                        Reason = Slc.Reason;
                        Remarks = Slc.Remarks;
                        CreatedBy = Slc.CreatedBy;
                        IsActive = Slc.IsActive;
                        ChallanNo = Slc.ChallanNo;
                    }
                    // Block sends the item's SlcId, or 0 when slcList is empty.
                    prms.Add("@SlcId", DbType.Int32, SlcId, ParameterDirection.Input);
                    prms.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    prms.Add("@TCNumber", DbType.String, TCNumber, ParameterDirection.Input);
                    prms.Add("@SRNNumber", DbType.String, SRNNumber, ParameterDirection.Input);
                    prms.Add("@PEN", DbType.String, PEN, ParameterDirection.Input);
                    prms.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                    prms.Add("@Admissionno", DbType.String, Admissionno, ParameterDirection.Input);
                    prms.Add("@Name", DbType.String, Name, ParameterDirection.Input);
                    prms.Add("@Mname", DbType.String, Mname, ParameterDirection.Input);
                    prms.Add("@Fname", DbType.String, Fname, ParameterDirection.Input);
                    prms.Add("@Nationality", DbType.String, Nationality, ParameterDirection.Input);
                    prms.Add("@ScheduleCaste", DbType.String, ScheduleCaste, ParameterDirection.Input);
                    prms.Add("@FirstAdmissiondateWithClass", DbType.String, FirstAdmissiondateWithClass, ParameterDirection.Input);
                    prms.Add("@Dob", DbType.String, Dob, ParameterDirection.Input);
                    prms.Add("@DobInWords", DbType.String, DobInWords, ParameterDirection.Input);
                    prms.Add("@Lastclass", DbType.String, Lastclass, ParameterDirection.Input);
                    prms.Add("@LastclassInWords", DbType.String, LastclassInWords, ParameterDirection.Input);
                    prms.Add("@Lastschool", DbType.String, Lastschool, ParameterDirection.Input);
                    prms.Add("@Failedclass", DbType.String, Failedclass, ParameterDirection.Input);
                    prms.Add("@Subjects", DbType.String, Subjects, ParameterDirection.Input);
                    prms.Add("@QualifiedPromotion", DbType.String, QualifiedPromotion, ParameterDirection.Input);
                    prms.Add("@PromotionclassInFigures", DbType.String, PromotionclassInFigures, ParameterDirection.Input);
                    prms.Add("@PromotionclassInWords", DbType.String, PromotionclassInWords, ParameterDirection.Input);
                    prms.Add("@MonthUptoPaid", DbType.String, MonthUptoPaid, ParameterDirection.Input);
                    prms.Add("@Concessionname", DbType.String, Concessionname, ParameterDirection.Input);
                    prms.Add("@Workingdays", DbType.String, Workingdays, ParameterDirection.Input);
                    prms.Add("@Presentdays", DbType.String, Presentdays, ParameterDirection.Input);
                    prms.Add("@Nccdetail", DbType.String, Nccdetail, ParameterDirection.Input);
                    prms.Add("@Games", DbType.String, Games, ParameterDirection.Input);
                    prms.Add("@Generalconduct", DbType.String, Generalconduct, ParameterDirection.Input);
                    // Even for block the dates must parse. A malformed date in the item makes the
                    // block request fail with responseCode "0" before the procedure is called.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        DateTime App = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        prms.Add("@Applicationdate", DbType.String, App.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        // A blank application date on block is sent as the current date, the same
                        // as on save and update.
                        prms.Add("@Applicationdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime Issue = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        prms.Add("@Issuedate", DbType.String, Issue.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        prms.Add("@Issuedate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    prms.Add("@Reason", DbType.String, Reason, ParameterDirection.Input);
                    prms.Add("@ChallanNo", DbType.String, ChallanNo, ParameterDirection.Input);
                    prms.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                    prms.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // IsActive is evaluated for block too, so a null value fails this action as
                    // well.
                    if (IsActive.ToLower() == "active")
                    {
                        prms.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        prms.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    prms.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSlcBO.Action.ToLower() == "get")
                {
                    // BranchId comes from the last item, or stays 0 when slcList is empty.
                    foreach (SlcList fi in objSlcBO.slcList)
                    {
                        BranchId = fi.BranchId;
                    }
                    prms.Add("@SlcId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    prms.Add("@TCNumber", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@SRNNumber", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@PEN", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Admissionno", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Mname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Fname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Nationality", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@ScheduleCaste", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@FirstAdmissiondateWithClass", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Dob", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@DobInWords", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Lastclass", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@LastclassInWords", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Lastschool", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Failedclass", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Subjects", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@QualifiedPromotion", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@PromotionclassInFigures", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@PromotionclassInWords", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@MonthUptoPaid", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Concessionname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Workingdays", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Presentdays", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Nccdetail", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Games", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Generalconduct", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // With the dates null in get mode, neither ParseExact nor the current-date
                    // default runs.
                    prms.Add("@Applicationdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Issuedate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Reason", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@ChallanNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // IsActive goes as null here, unlike the 1 or 0 the other actions send.
                    prms.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // @Rcode and @Rmessage are output parameters. The values 0 and "" given here are
                // only starting values and are replaced by whatever the procedure sets.
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Each of the four branches, and an unrecognised action too, ends in this single
                // call, which fills ds and the output parameters. A database error throws and is
                // handled by the catch block.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetSlc", ds, tableNames, prms);
                // Output values are read only after execution completes. Convert.ToString turns a
                // null or DBNull output into "" rather than throwing.
                string rcode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                string rmsg = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));

                // Rows are collected for every action, so save, update and block responses also
                // carry whatever rows the procedure returns.
                List<SlcList> objSlcList = new List<SlcList>();
                if (ds != null)
                {
                    // With zero rows the else branch below reports its own fixed result and
                    // discards the procedure's code and message.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Each column is read by name, so a missing column throws
                            // ArgumentException and the call ends in the catch block. String
                            // columns use Convert.ToString, which yields "" for DBNull, while
                            // ClassId, BranchId, SlcId, StudentId and CreatedBy use
                            // Convert.ToInt32, which throws on DBNull. Dates are turned back into
                            // dd-MM-yyyy text, mirroring the input layout, and null dates become
                            // null strings. CreatedOn and UpdatedOn keep the time on a 12-hour
                            // clock, so 14:05 prints as 02:05 followed by the current culture's PM
                            // designator. The UpdatedOn column lands in ModifyDate.
                            objSlcList.Add(new SlcList
                            {
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                HouseName = Convert.ToString(row["HouseName"]),


                                BranchId = Convert.ToInt32(row["BranchId"]),
                                SlcId = Convert.ToInt32(row["SlcId"]),

                                SRNNumber = Convert.ToString(row["SRNNumber"]),
                                PermanentEduNo = Convert.ToString(row["PermanentEduNo"]),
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
                                Applicationdate = row["Applicationdate"] != DBNull.Value && row["Applicationdate"] != null
  ? Convert.ToDateTime(row["Applicationdate"]).ToString("dd-MM-yyyy")
  : null,
                                Issuedate = row["Issuedate"] != DBNull.Value && row["Issuedate"] != null
  ? Convert.ToDateTime(row["Issuedate"]).ToString("dd-MM-yyyy")
  : null,
                                Reason = Convert.ToString(row["Reason"]),
                                Remarks = Convert.ToString(row["Remarks"]),
                                CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                IsActive = Convert.ToString(row["IsActive"]),
                                CreatedOn = row["CreatedOn"] != DBNull.Value && row["CreatedOn"] != null
  ? Convert.ToDateTime(row["CreatedOn"]).ToString(("dd-MM-yyyy hh:mm tt"))
  : null,
                                ModifyDate = row["UpdatedOn"] != DBNull.Value && row["UpdatedOn"] != null
  ? Convert.ToDateTime(row["UpdatedOn"]).ToString(("dd-MM-yyyy hh:mm tt"))
  : null,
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
                        }//End foreach
                        // All rows go into a single SlcBO, so responseObject holds one element
                        // whose slcList carries every mapped row.
                        List<SlcBO> objSlclst = new List<SlcBO>();
                        objSlclst.Add(new SlcBO()
                        {
                            slcList = objSlcList
                        });
                        // On success the code and message come from the procedure, not from this
                        // method.
                        objSlcBOList.responseCode = rcode;
                        objSlcBOList.responseMessage = rmsg;
                        // RecordCount equals the number of rows in the first table, which is also
                        // the number of SlcList items built above.
                        objSlcBOList.RecordCount = ds.Tables[0].Rows.Count;
                        objSlcBOList.responseObject = objSlclst;


                    }
                    else
                    {
                        // When no rows come back the response carries code "0" and this fixed
                        // message, even for save, update or block and whatever the procedure put
                        // in @Rcode and @Rmessage. responseObject keeps the value the new response
                        // started with.
                        objSlcBOList.responseMessage = "Record not exist in database";
                        objSlcBOList.RecordCount = 0;
                        objSlcBOList.responseCode = "0";
                    }
                }



            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Any failure above ends here with responseCode "0" and the exception's message.
                // Failures include a null action or list, a bad date, a null IsActive, a database
                // error, and a missing or null numeric column. RecordCount and responseObject keep
                // whatever was set before the throw.
                objSlcBOList.responseCode = "0";
                objSlcBOList.responseMessage = ex.Message;

            }
            // This return is reached on every path, so callers tell success from failure only
            // through responseCode and responseMessage.
            return objSlcBOList;
        }
        #endregion
    }
    #endregion
}

/*
 * Sends one Slc record to the SQL Server stored procedure Fee.AddUpdateGetSlc_ZENRATIA, or asks it
 * for the records of one branch, and turns the procedure's first result table back into SlcList
 * objects. SaveUpdateGetSlcZENRATIA chooses a parameter set from the lowercased Action. Save,
 * update and block copy every field of the request's slcList into the parameters, while get passes
 * only BranchId and sends nulls for the rest. Dates travel to and from callers as dd-MM-yyyy text
 * and go to the procedure as yyyy-MM-dd text, and on the way in IsActive is turned from the text
 * Active into 1 or 0. The connection string comes from the Setting hashtable in ASP.NET
 * application state, so the method needs a live HttpContext, and any exception inside the body
 * comes back as responseCode "0" with the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public partial class Slc
    {


        #region SlcZenratia

        /// <summary>
        /// Returns a ResponseSlcBO whose responseObject, when the procedure yields rows, holds one
        /// SlcBO that wraps every row as a SlcList. objSlcBO must not be null and must have a
        /// non-null Action, and slcList must be enumerable for every recognised action. A null in
        /// any of these throws inside the try and comes back as responseCode "0" instead of
        /// reaching the caller as an exception.
        /// </summary>
        public ResponseSlcBO SaveUpdateGetSlcZENRATIA(SlcBO objSlcBO)
        {
            // The response is created outside the try so that the catch block can still fill it
            // and return it. Its fields keep their defaults unless a later step sets them.
            ResponseSlcBO respSlcBo = new ResponseSlcBO();
            try
            {
                DataSet dsSlcZENRATIA = new DataSet();
                DataTable dtSlc = new DataTable();
                Hashtable htIn = new Hashtable();
                // Reads the application-wide settings hashtable. If HttpContext.Current is null or
                // the Setting entry is missing, this line or the next one throws, and the catch
                // reports the message.
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                // A new executor is built on every call from the ConnectionString entry of those
                // settings, so no connection state is kept between requests.
                CommandExecutor _cmdExecuter = new CommandExecutor((string)htSetting["ConnectionString"], true);
                DataSet ds = new DataSet();
                // This table name is passed to ExecuteDataSet along with ds. The reading code
                // below still finds the result by index, as Tables[0], not by this name.
                string[] strTables = new[] { "Slc" };
                // Every recognised branch adds the same parameter names, so the procedure sees one
                // signature whatever the action. The two output parameters are appended after the
                // branch for every action.
                SpParameters prm = new SpParameters(RdbmsType.SqlServer);
                // @Action receives the caller's text unchanged, while the branch tests below
                // compare a lowercased copy. An action of Save therefore runs the save branch, but
                // the procedure receives Save with its capital letter.
                prm.Add("@Action", DbType.String, objSlcBO.Action, ParameterDirection.Input);
                // The empty-string defaults matter when slcList has no items. The parameters then
                // carry empty strings rather than null, and IsActive.ToLower() below gets an empty
                // string and gives 0 instead of throwing.
                string SRNNumber = "", ChallanNo = "", IsActive = "", Admissionno = "", Name = "", Mname = "", Fname = "", Nationality = "", ScheduleCaste = "", FirstAdmissiondateWithClass = "", Dob = "", DobInWords = "", Lastclass = "", LastclassInWords = "", Lastschool = "", Failedclass = "", Subjects = "", QualifiedPromotion = "", PromotionclassInFigures = "", PromotionclassInWords = "", MonthUptoPaid = "", Concessionname = "", Workingdays = "", Presentdays = "", Nccdetail = "", Games = "", Generalconduct = "", Applicationdate = "", Issuedate = "", Reason = "", Remarks = "", TCNumber = "", PEN = "";
                // With no items in slcList, the procedure receives 0 for these ids, except SlcId
                // on save and get, where DBNull is sent.
                int BranchId = 0, SlcId = 0, CreatedBy = 0, StudentId = 0;

                string Rcode;
                string Rmessage;
                // Each of save, update, block and get builds the full parameter list. Any other
                // action text adds no field parameters, so the procedure runs with only @Action
                // and the two output parameters.
                if (objSlcBO.Action.ToLower() == "save")
                {
                    // Each item overwrites the same locals, so with several items only the last
                    // one is sent. The procedure is called once per request, not once per item.
                    foreach (SlcList objSlclist in objSlcBO.slcList)
                    {
                        SlcId = objSlclist.SlcId;
                        BranchId = objSlclist.BranchId;
                        TCNumber = objSlclist.TCNumber;
                        SRNNumber = objSlclist.SRNNumber;
                        // On save the number comes from PermanentEduNo. Update and block read
                        // PermanentEducationNum, and fall back to PermanentEduNo when it is null.
                        PEN = objSlclist.PermanentEduNo;
                        StudentId = objSlclist.StudentId;
                        Admissionno = objSlclist.Admissionno;
                        Name = objSlclist.Name;
                        Mname = objSlclist.Mname;
                        Fname = objSlclist.Fname;
                        Nationality = objSlclist.Nationality;
                        ScheduleCaste = objSlclist.ScheduleCaste;
                        FirstAdmissiondateWithClass = objSlclist.FirstAdmissiondateWithClass;
                        Dob = objSlclist.Dob;
                        DobInWords = objSlclist.DobInWords;
                        Lastclass = objSlclist.Lastclass;
                        LastclassInWords = objSlclist.LastclassInWords;
                        Lastschool = objSlclist.Lastschool;
                        Failedclass = objSlclist.Failedclass;
                        Subjects = objSlclist.Subjects;
                        QualifiedPromotion = objSlclist.QualifiedPromotion;
                        PromotionclassInFigures = objSlclist.PromotionclassInFigures;
                        PromotionclassInWords = objSlclist.PromotionclassInWords;
                        MonthUptoPaid = objSlclist.MonthUptoPaid;
                        Concessionname = objSlclist.Concessionname;
                        Workingdays = objSlclist.Workingdays;
                        Presentdays = objSlclist.Presentdays;
                        Nccdetail = objSlclist.Nccdetail;
                        Games = objSlclist.Games;
                        Generalconduct = objSlclist.Generalconduct;
                        Applicationdate = objSlclist.Applicationdate;
                        Issuedate = objSlclist.Issuedate;
                        Reason = objSlclist.Reason;
                        Remarks = objSlclist.Remarks;
                        // CreatedBy is taken from the item in save, update and block alike, so
                        // update and block also send the item's CreatedBy value.
                        CreatedBy = objSlclist.CreatedBy;
                        IsActive = objSlclist.IsActive;
                        ChallanNo = objSlclist.ChallanNo;
                    }
                    // Save sends a null @SlcId whatever the item's SlcId holds. Update and block
                    // send the copied value instead.
                    prm.Add("@SlcId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    prm.Add("@TCNumber", DbType.String, TCNumber, ParameterDirection.Input);
                    prm.Add("@SRNNumber", DbType.String, SRNNumber, ParameterDirection.Input);
                    prm.Add("@PEN", DbType.String, PEN, ParameterDirection.Input);
                    prm.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                    prm.Add("@Admissionno", DbType.String, Admissionno, ParameterDirection.Input);
                    prm.Add("@Name", DbType.String, Name, ParameterDirection.Input);
                    prm.Add("@Mname", DbType.String, Mname, ParameterDirection.Input);
                    prm.Add("@Fname", DbType.String, Fname, ParameterDirection.Input);
                    prm.Add("@Nationality", DbType.String, Nationality, ParameterDirection.Input);
                    prm.Add("@ScheduleCaste", DbType.String, ScheduleCaste, ParameterDirection.Input);
                    prm.Add("@FirstAdmissiondateWithClass", DbType.String, FirstAdmissiondateWithClass, ParameterDirection.Input);
                    // Dob is passed on as the caller's text with no parsing or reformatting,
                    // unlike the application date and issue date below.
                    prm.Add("@Dob", DbType.String, Dob, ParameterDirection.Input);
                    prm.Add("@DobInWords", DbType.String, DobInWords, ParameterDirection.Input);
                    prm.Add("@Lastclass", DbType.String, Lastclass, ParameterDirection.Input);
                    prm.Add("@LastclassInWords", DbType.String, LastclassInWords, ParameterDirection.Input);
                    prm.Add("@Lastschool", DbType.String, Lastschool, ParameterDirection.Input);
                    prm.Add("@Failedclass", DbType.String, Failedclass, ParameterDirection.Input);
                    prm.Add("@Subjects", DbType.String, Subjects, ParameterDirection.Input);
                    prm.Add("@QualifiedPromotion", DbType.String, QualifiedPromotion, ParameterDirection.Input);
                    prm.Add("@PromotionclassInFigures", DbType.String, PromotionclassInFigures, ParameterDirection.Input);
                    prm.Add("@PromotionclassInWords", DbType.String, PromotionclassInWords, ParameterDirection.Input);
                    prm.Add("@MonthUptoPaid", DbType.String, MonthUptoPaid, ParameterDirection.Input);
                    prm.Add("@Concessionname", DbType.String, Concessionname, ParameterDirection.Input);
                    // Workingdays and Presentdays are sent as strings, and nothing here checks
                    // that they hold numbers.
                    prm.Add("@Workingdays", DbType.String, Workingdays, ParameterDirection.Input);
                    prm.Add("@Presentdays", DbType.String, Presentdays, ParameterDirection.Input);
                    prm.Add("@Nccdetail", DbType.String, Nccdetail, ParameterDirection.Input);
                    prm.Add("@Games", DbType.String, Games, ParameterDirection.Input);
                    prm.Add("@Generalconduct", DbType.String, Generalconduct, ParameterDirection.Input);
                    // The application date arrives as day-month-year text. A null or empty value
                    // falls back to the current server date rather than sending null.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        // With the invariant culture, ParseExact expects a two-digit day, a
                        // two-digit month and a four-digit year joined by hyphens, in that order.
                        // Day 5 of month 3 is written 05-03 and then the year, and is sent as the
                        // year followed by -03-05. Any other shape throws FormatException, which
                        // ends the whole request in the catch before the procedure runs.
                        DateTime ApplicationdateDate = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        // The date goes as a string parameter, not as DbType.Date, so the
                        // procedure receives text in year-month-day order.
                        prm.Add("@Applicationdate", DbType.String, ApplicationdateDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        // DateTime.Now reads the web server's local clock, so an empty application
                        // date becomes the server's current day.
                        prm.Add("@Applicationdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // The issue date follows the same rules as the application date: it is parsed
                    // from day-month-year, sent as year-month-day, and set to today when empty.
                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime IssuedateDate = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        prm.Add("@Issuedate", DbType.String, IssuedateDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        prm.Add("@Issuedate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    prm.Add("@Reason", DbType.String, Reason, ParameterDirection.Input);
                    prm.Add("@ChallanNo", DbType.String, ChallanNo, ParameterDirection.Input);
                    prm.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                    // @CreatedBy is sent as Int32. With no items it is 0.
                    prm.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // Only the text active, in any letter case, gives 1, and every other value,
                    // including an empty string, gives 0. A null IsActive from the item throws
                    // here, and the request fails through the catch.
                    if (IsActive.ToLower() == "active")
                    {
                        prm.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        prm.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    // The caller's IP address from CommonMethods.GetIPAddress is sent with every
                    // recognised action, including get.
                    prm.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSlcBO.Action.ToLower() == "update")
                {
                    // Update copies the same fields as save, and only the last item in slcList
                    // survives the loop.
                    foreach (SlcList item in objSlcBO.slcList)
                    {
                        SlcId = item.SlcId;
                        BranchId = item.BranchId;
                        TCNumber = item.TCNumber;
                        SRNNumber = item.SRNNumber;
                        // Update reads PermanentEducationNum, and falls back to the PermanentEduNo
                        // property that save and get use.
                        PEN = item.PermanentEducationNum ?? item.PermanentEduNo;
                        StudentId = item.StudentId;
                        Admissionno = item.Admissionno;
                        Name = item.Name;
                        Mname = item.Mname;
                        Fname = item.Fname;
                        Nationality = item.Nationality;
                        ScheduleCaste = item.ScheduleCaste;
                        FirstAdmissiondateWithClass = item.FirstAdmissiondateWithClass;
                        Dob = item.Dob;
                        DobInWords = item.DobInWords;
                        Lastclass = item.Lastclass;
                        LastclassInWords = item.LastclassInWords;
                        Lastschool = item.Lastschool;
                        Failedclass = item.Failedclass;
                        Subjects = item.Subjects;
                        QualifiedPromotion = item.QualifiedPromotion;
                        PromotionclassInFigures = item.PromotionclassInFigures;
                        PromotionclassInWords = item.PromotionclassInWords;
                        MonthUptoPaid = item.MonthUptoPaid;
                        Concessionname = item.Concessionname;
                        Workingdays = item.Workingdays;
                        Presentdays = item.Presentdays;
                        Nccdetail = item.Nccdetail;
                        Games = item.Games;
                        Generalconduct = item.Generalconduct;
                        Applicationdate = item.Applicationdate;
                        Issuedate = item.Issuedate;
                        Reason = item.Reason;
                        Remarks = item.Remarks;
                        CreatedBy = item.CreatedBy;
                        IsActive = item.IsActive;
                        ChallanNo = item.ChallanNo;
                    }
                    // Unlike save, update passes the item's SlcId. An item that carries no id
                    // sends 0.
                    prm.Add("@SlcId", DbType.Int32, SlcId, ParameterDirection.Input);
                    prm.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    prm.Add("@TCNumber", DbType.String, TCNumber, ParameterDirection.Input);
                    prm.Add("@SRNNumber", DbType.String, SRNNumber, ParameterDirection.Input);
                    prm.Add("@PEN", DbType.String, PEN, ParameterDirection.Input);
                    prm.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                    prm.Add("@Admissionno", DbType.String, Admissionno, ParameterDirection.Input);
                    prm.Add("@Name", DbType.String, Name, ParameterDirection.Input);
                    prm.Add("@Mname", DbType.String, Mname, ParameterDirection.Input);
                    prm.Add("@Fname", DbType.String, Fname, ParameterDirection.Input);
                    prm.Add("@Nationality", DbType.String, Nationality, ParameterDirection.Input);
                    prm.Add("@ScheduleCaste", DbType.String, ScheduleCaste, ParameterDirection.Input);
                    prm.Add("@FirstAdmissiondateWithClass", DbType.String, FirstAdmissiondateWithClass, ParameterDirection.Input);
                    prm.Add("@Dob", DbType.String, Dob, ParameterDirection.Input);
                    prm.Add("@DobInWords", DbType.String, DobInWords, ParameterDirection.Input);
                    prm.Add("@Lastclass", DbType.String, Lastclass, ParameterDirection.Input);
                    prm.Add("@LastclassInWords", DbType.String, LastclassInWords, ParameterDirection.Input);
                    prm.Add("@Lastschool", DbType.String, Lastschool, ParameterDirection.Input);
                    prm.Add("@Failedclass", DbType.String, Failedclass, ParameterDirection.Input);
                    prm.Add("@Subjects", DbType.String, Subjects, ParameterDirection.Input);
                    prm.Add("@QualifiedPromotion", DbType.String, QualifiedPromotion, ParameterDirection.Input);
                    prm.Add("@PromotionclassInFigures", DbType.String, PromotionclassInFigures, ParameterDirection.Input);
                    prm.Add("@PromotionclassInWords", DbType.String, PromotionclassInWords, ParameterDirection.Input);
                    prm.Add("@MonthUptoPaid", DbType.String, MonthUptoPaid, ParameterDirection.Input);
                    prm.Add("@Concessionname", DbType.String, Concessionname, ParameterDirection.Input);
                    prm.Add("@Workingdays", DbType.String, Workingdays, ParameterDirection.Input);
                    prm.Add("@Presentdays", DbType.String, Presentdays, ParameterDirection.Input);
                    prm.Add("@Nccdetail", DbType.String, Nccdetail, ParameterDirection.Input);
                    prm.Add("@Games", DbType.String, Games, ParameterDirection.Input);
                    prm.Add("@Generalconduct", DbType.String, Generalconduct, ParameterDirection.Input);
                    // This is the same date conversion as in save, so a wrongly formatted date
                    // fails the whole update before the procedure is called.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        DateTime ApplicationdateDate = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        prm.Add("@Applicationdate", DbType.String, ApplicationdateDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        prm.Add("@Applicationdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime IssuedateDate = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        prm.Add("@Issuedate", DbType.String, IssuedateDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        prm.Add("@Issuedate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    prm.Add("@Reason", DbType.String, Reason, ParameterDirection.Input);
                    prm.Add("@ChallanNo", DbType.String, ChallanNo, ParameterDirection.Input);
                    prm.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                    prm.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // The active-text mapping is the same as in save, and a null IsActive throws
                    // here as well.
                    if (IsActive.ToLower() == "active")
                    {
                        prm.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        prm.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    prm.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objSlcBO.Action.ToLower() == "block")
                {
                    // Block reads the item exactly as update does, taking PermanentEducationNum
                    // first and PermanentEduNo when that is null. The procedure can tell the two
                    // actions apart only through @Action.
                    foreach (SlcList item in objSlcBO.slcList)
                    {
                        SlcId = item.SlcId;
                        BranchId = item.BranchId;
                        TCNumber = item.TCNumber;
                        SRNNumber = item.SRNNumber;
                        PEN = item.PermanentEducationNum ?? item.PermanentEduNo;
                        StudentId = item.StudentId;
                        Admissionno = item.Admissionno;
                        Name = item.Name;
                        Mname = item.Mname;
                        Fname = item.Fname;
                        Nationality = item.Nationality;
                        ScheduleCaste = item.ScheduleCaste;
                        FirstAdmissiondateWithClass = item.FirstAdmissiondateWithClass;
                        Dob = item.Dob;
                        DobInWords = item.DobInWords;
                        Lastclass = item.Lastclass;
                        LastclassInWords = item.LastclassInWords;
                        Lastschool = item.Lastschool;
                        Failedclass = item.Failedclass;
                        Subjects = item.Subjects;
                        QualifiedPromotion = item.QualifiedPromotion;
                        PromotionclassInFigures = item.PromotionclassInFigures;
                        PromotionclassInWords = item.PromotionclassInWords;
                        MonthUptoPaid = item.MonthUptoPaid;
                        Concessionname = item.Concessionname;
                        Workingdays = item.Workingdays;
                        Presentdays = item.Presentdays;
                        Nccdetail = item.Nccdetail;
                        Games = item.Games;
                        Generalconduct = item.Generalconduct;
                        Applicationdate = item.Applicationdate;
                        Issuedate = item.Issuedate;
                        Reason = item.Reason;
                        Remarks = item.Remarks;
                        CreatedBy = item.CreatedBy;
                        IsActive = item.IsActive;
                        ChallanNo = item.ChallanNo;
                    }
                    // The parameter list for block matches the update list value for value,
                    // including the item's SlcId.
                    prm.Add("@SlcId", DbType.Int32, SlcId, ParameterDirection.Input);
                    prm.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    prm.Add("@TCNumber", DbType.String, TCNumber, ParameterDirection.Input);
                    prm.Add("@SRNNumber", DbType.String, SRNNumber, ParameterDirection.Input);
                    prm.Add("@PEN", DbType.String, PEN, ParameterDirection.Input);
                    prm.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                    prm.Add("@Admissionno", DbType.String, Admissionno, ParameterDirection.Input);
                    prm.Add("@Name", DbType.String, Name, ParameterDirection.Input);
                    prm.Add("@Mname", DbType.String, Mname, ParameterDirection.Input);
                    prm.Add("@Fname", DbType.String, Fname, ParameterDirection.Input);
                    prm.Add("@Nationality", DbType.String, Nationality, ParameterDirection.Input);
                    prm.Add("@ScheduleCaste", DbType.String, ScheduleCaste, ParameterDirection.Input);
                    prm.Add("@FirstAdmissiondateWithClass", DbType.String, FirstAdmissiondateWithClass, ParameterDirection.Input);
                    prm.Add("@Dob", DbType.String, Dob, ParameterDirection.Input);
                    prm.Add("@DobInWords", DbType.String, DobInWords, ParameterDirection.Input);
                    prm.Add("@Lastclass", DbType.String, Lastclass, ParameterDirection.Input);
                    prm.Add("@LastclassInWords", DbType.String, LastclassInWords, ParameterDirection.Input);
                    prm.Add("@Lastschool", DbType.String, Lastschool, ParameterDirection.Input);
                    prm.Add("@Failedclass", DbType.String, Failedclass, ParameterDirection.Input);
                    prm.Add("@Subjects", DbType.String, Subjects, ParameterDirection.Input);
                    prm.Add("@QualifiedPromotion", DbType.String, QualifiedPromotion, ParameterDirection.Input);
                    prm.Add("@PromotionclassInFigures", DbType.String, PromotionclassInFigures, ParameterDirection.Input);
                    prm.Add("@PromotionclassInWords", DbType.String, PromotionclassInWords, ParameterDirection.Input);
                    prm.Add("@MonthUptoPaid", DbType.String, MonthUptoPaid, ParameterDirection.Input);
                    prm.Add("@Concessionname", DbType.String, Concessionname, ParameterDirection.Input);
                    prm.Add("@Workingdays", DbType.String, Workingdays, ParameterDirection.Input);
                    prm.Add("@Presentdays", DbType.String, Presentdays, ParameterDirection.Input);
                    prm.Add("@Nccdetail", DbType.String, Nccdetail, ParameterDirection.Input);
                    prm.Add("@Games", DbType.String, Games, ParameterDirection.Input);
                    prm.Add("@Generalconduct", DbType.String, Generalconduct, ParameterDirection.Input);
                    // Block still parses both dates, so a wrongly formatted date in the item also
                    // stops a block request.
                    if (!string.IsNullOrEmpty(Applicationdate))
                    {
                        DateTime ApplicationdateDate = DateTime.ParseExact(Applicationdate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        prm.Add("@Applicationdate", DbType.String, ApplicationdateDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        prm.Add("@Applicationdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(Issuedate))
                    {
                        DateTime IssuedateDate = DateTime.ParseExact(Issuedate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        prm.Add("@Issuedate", DbType.String, IssuedateDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        prm.Add("@Issuedate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    prm.Add("@Reason", DbType.String, Reason, ParameterDirection.Input);
                    prm.Add("@ChallanNo", DbType.String, ChallanNo, ParameterDirection.Input);
                    prm.Add("@Remarks", DbType.String, Remarks, ParameterDirection.Input);
                    prm.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        prm.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        prm.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    prm.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                else if (objSlcBO.Action.ToLower() == "get")
                {
                    // Get uses only BranchId from the items, again keeping the last one. With an
                    // empty slcList it asks for branch 0.
                    foreach (SlcList item in objSlcBO.slcList)
                    {
                        BranchId = item.BranchId;
                    }
                    // Every field except BranchId is sent as DBNull, so the procedure still
                    // receives its full parameter signature, with nulls for the values get does
                    // not use.
                    prm.Add("@SlcId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    prm.Add("@TCNumber", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@SRNNumber", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@PEN", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Admissionno", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Mname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Fname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Nationality", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@ScheduleCaste", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@FirstAdmissiondateWithClass", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Dob", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@DobInWords", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Lastclass", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@LastclassInWords", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Lastschool", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Failedclass", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Subjects", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@QualifiedPromotion", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@PromotionclassInFigures", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@PromotionclassInWords", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@MonthUptoPaid", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Concessionname", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Workingdays", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Presentdays", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Nccdetail", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Games", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Generalconduct", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Applicationdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Issuedate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Reason", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@ChallanNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    prm.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Even a read sends the caller's IP address.
                    prm.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // The output parameters are added after the branch so that all actions share them.
                // @Rcode is declared Int16, so the procedure's code must fit that range.
                prm.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prm.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure and fills ds. A database error throws here and is reported by
                // the catch with the provider's message.
                _cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetSlc_ZENRATIA", ds, strTables, prm);
                // The output values are read back only after the call and turned into strings. An
                // output that comes back as DBNull becomes an empty string through
                // Convert.ToString.
                Rcode = Convert.ToString(prm.GetOutputParamValue("@Rcode"));
                Rmessage = Convert.ToString(prm.GetOutputParamValue("@Rmessage"));
                // objSlcList is local to this call, so each request fills its own list.
                List<SlcList> objSlcList = new List<SlcList>();
                if (ds != null)
                {
                    // If the procedure returns no result set at all, Tables[0] throws and the
                    // catch reports the exception message.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one SlcList, in the order the procedure returns the
                        // rows.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Every column named here must exist in the first result table, or the
                            // indexer throws. A DBNull in ClassId, BranchId, SlcId, StudentId or
                            // CreatedBy makes Convert.ToInt32 throw, while DBNull text columns
                            // become empty strings. The two dates come back as dd-MM-yyyy,
                            // CreatedOn and UpdatedOn as twelve-hour dd-MM-yyyy hh:mm tt, and null
                            // dates stay null. The PermanentEducationNum column fills
                            // PermanentEduNo, UpdatedOn fills ModifyDate, and IsActive is passed
                            // through as text.
                            objSlcList.Add(new SlcList
                            {
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                HouseName = Convert.ToString(row["HouseName"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                SlcId = Convert.ToInt32(row["SlcId"]),
                                SRNNumber = Convert.ToString(row["SRNNumber"]),
                                PermanentEduNo = Convert.ToString(row["PermanentEducationNum"]),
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
                                Applicationdate = row["Applicationdate"] == DBNull.Value || row["Applicationdate"] == null ? (string)null : Convert.ToDateTime(row["Applicationdate"]).ToString("dd-MM-yyyy"),

                                Issuedate = row["Issuedate"] == DBNull.Value || row["Issuedate"] == null ? (string)null: Convert.ToDateTime(row["Issuedate"]).ToString("dd-MM-yyyy"),
                                Reason = Convert.ToString(row["Reason"]),
                                Remarks = Convert.ToString(row["Remarks"]),
                                CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                IsActive = Convert.ToString(row["IsActive"]),
                                CreatedOn = row["CreatedOn"] == DBNull.Value || row["CreatedOn"] == null ? (string)null : Convert.ToDateTime(row["CreatedOn"]).ToString("dd-MM-yyyy hh:mm tt"),
                                ModifyDate = row["UpdatedOn"] == DBNull.Value || row["UpdatedOn"] == null ? (string)null : Convert.ToDateTime(row["UpdatedOn"]).ToString("dd-MM-yyyy hh:mm tt"),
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
                        // All rows go into one SlcBO inside a one-element list, so callers read
                        // the records from the first entry's slcList.
                        var innerList = new List<SlcBO>();
                        innerList.Add(new SlcBO { slcList = objSlcList });
                        // Rcode and Rmessage from the procedure reach the caller only on this
                        // path. The empty-result path below replaces them.
                        respSlcBo.responseCode = Rcode;
                        respSlcBo.responseMessage = Rmessage;
                        // RecordCount counts only the rows of the first table.
                        respSlcBo.RecordCount = ds.Tables[0].Rows.Count;
                        respSlcBo.responseObject = innerList;
                    }
                    else
                    {
                        // With zero rows, the procedure's own code and message are dropped and a
                        // fixed message with code "0" is returned. This also happens for save,
                        // update or block whenever the procedure returns an empty first table.
                        respSlcBo.responseMessage = "Record not exist in database";
                        respSlcBo.RecordCount = 0;
                        respSlcBo.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Any failure ends here with code "0" and the exception text, whether it comes
                // from missing settings, date parsing, the database call or row conversion.
                // RecordCount and responseObject keep whatever values they already had.
                respSlcBo.responseCode = "0";
                respSlcBo.responseMessage = ex.Message;
            }
            // The same object is returned on success, on an empty result and after an exception.
            // Callers must therefore check responseCode and RecordCount rather than wait for an
            // exception.
            return respSlcBo;
        }

        #endregion
    }
}

/*
 * Calls SQL Server stored procedures for a prize table and for prize hand-out records, then turns
 * the procedures' output values and first result table into response objects. Each public method
 * follows one pattern. It reads the connection string from the application-wide Setting hashtable,
 * builds an SpParameters list of inputs plus @Rcode and @Rmessage outputs, and fills a DataSet
 * through CommandExecutor.ExecuteDataSet. The price-table methods group rows by trimmed PrizeType
 * into PositionList entries, while the distribution methods map each row to one OTPVerifyBO.
 * Exceptions raised inside each try block are reported as responseCode "0" with the exception
 * message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;


namespace BusinessLayer.SuperAdmin.API
{
    /// <summary>
    /// Holds no state of its own besides objPriceTblBOList. Each method builds its own executor,
    /// DataSet and parameter list, so that property is the only thing that carries from one call to
    /// the next.
    /// </summary>
    public class GetPriceTblDetails
    {
        /// <summary>
        /// Backing field for _getInstance; it starts null and is set on the first read of that
        /// property.
        /// </summary>
        private static GetPriceTblDetails PriceTbl;
        /// <summary>
        /// Returns the one instance kept in PriceTbl and creates it on first read. Later reads
        /// return the same object, so every caller that goes through this property shares the same
        /// objPriceTblBOList.
        /// </summary>
        public static GetPriceTblDetails _getInstance
        {
            get
            {
                // Only the first read finds PriceTbl null. The object made here then stays in the
                // static field for as long as the AppDomain lives.
                if (PriceTbl == null)
                    PriceTbl = new GetPriceTblDetails();
                return PriceTbl;
            }
        }
        #region List of Property
        /// <summary>
        /// Each grouping method (GetPriceTblDetail, GetPriceTblDetail_V2,
        /// GetReferPriceTblDetail_V1, GetReferPriceTblDetail_V2) resets this to a new empty list
        /// before it reads rows. The grouped result goes into the response object, not into this
        /// list.
        /// </summary>
        public List<GetPriceTblDetailsBO> objPriceTblBOList { get; set; }
        #endregion
        public ResponsePriceTblBO GetPriceTblDetail(GetPriceTblDetailsBO objPriceTblBO)
        {
            // Created before the try so that the catch can fill it; the method returns it on every
            // path, including when the procedure or a conversion throws.
            ResponsePriceTblBO objresponse = new ResponsePriceTblBO();            
            try
            {
                // Settings come from the ASP.NET Application store, so this works only while
                // HttpContext.Current is set. Outside a request, reading Application on a null
                // context throws, and the catch returns code "0". The cast expects a Hashtable
                // holding a ConnectionString string.
                Hashtable Setting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                // The connection string is read fresh on each call, and the executor is local to
                // this method rather than kept on the shared instance.
                CommandExecutor cmdExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Table names handed to ExecuteDataSet along with the DataSet; the code below
                // reads only ds.Tables[0].
                string[] strTables = { "Quiz.PriceTbl" };
                // Every input and output parameter must be added to this one object, because the
                // output values are read back from it after the call.
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                // @Action is sent in its original casing; only the branch test below lowers it. If
                // Action is null, ToLower throws on the next line, so the procedure never runs and
                // the catch returns code "0".
                objParam.Add("@Action", DbType.String, objPriceTblBO.Action, ParameterDirection.Input);
                // Save sends PrizeId as DBNull and every field value from the request. An Action
                // outside save, get, deactivate and update matches no branch, so only @Action and
                // the three outputs are sent.
                if (objPriceTblBO.Action.ToLower() == "save")
                {
                    objParam.Add("@PrizeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PrizeName", DbType.String, objPriceTblBO.PrizeName, ParameterDirection.Input);
                    objParam.Add("@PrizeType", DbType.String, objPriceTblBO.PrizeType, ParameterDirection.Input);
                    objParam.Add("@PrizePhoto", DbType.String, objPriceTblBO.PrizePhoto, ParameterDirection.Input);                    
                    // PrizeDate is optional, and null or empty sends DBNull. A non-empty value
                    // must match dd/MM/yyyy exactly, with two-digit day and month. A single-digit
                    // day or a hyphen separator makes ParseExact throw a FormatException, and the
                    // catch returns code "0" before the procedure runs.
                    if (!String.IsNullOrEmpty(objPriceTblBO.PrizeDate))
                    {
                        DateTime PrizeDate = DateTime.ParseExact(objPriceTblBO.PrizeDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        // The parsed value is sent as text in year-month-day order, so the day and
                        // month move to the end relative to the input. The format drops the
                        // midnight time part that ParseExact produced.
                        objParam.Add("@PrizeDate", DbType.String, PrizeDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objParam.Add("@PrizeDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    objParam.Add("@PrizePosition", DbType.String, objPriceTblBO.PrizePosition, ParameterDirection.Input);
                    objParam.Add("@PrizeDescription", DbType.String, objPriceTblBO.PrizeDescription, ParameterDirection.Input);
                }
                else if (objPriceTblBO.Action.ToLower() == "get" || objPriceTblBO.Action.ToLower() == "deactivate")
                {
                    // Get and deactivate share one branch, and in both PrizeType is the only field
                    // value taken from the request. Deactivate also supplies the request's
                    // PrizeId, while get sends PrizeId as DBNull.
                    if (objPriceTblBO.Action.ToLower() == "deactivate")
                    {
                        objParam.Add("@PrizeId", DbType.Int32, objPriceTblBO.PrizeId, ParameterDirection.Input);
                    }
                    else
                    {
                        objParam.Add("@PrizeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    objParam.Add("@PrizeName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // PrizeType is passed unchanged for both get and deactivate, so the procedure
                    // receives whatever the request held, including null or empty text.
                    objParam.Add("@PrizeType", DbType.String, objPriceTblBO.PrizeType, ParameterDirection.Input);
                    objParam.Add("@PrizePhoto", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PrizeDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PrizePosition", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PrizeDescription", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objPriceTblBO.Action.ToLower() == "update")
                {
                    // Update sends the request's PrizeId together with every field, converting
                    // PrizeDate exactly as save does.
                    objParam.Add("@PrizeId", DbType.Int32, objPriceTblBO.PrizeId, ParameterDirection.Input);
                    objParam.Add("@PrizeName", DbType.String, objPriceTblBO.PrizeName, ParameterDirection.Input);
                    objParam.Add("@PrizeType", DbType.String, objPriceTblBO.PrizeType, ParameterDirection.Input);
                    objParam.Add("@PrizePhoto", DbType.String, objPriceTblBO.PrizePhoto, ParameterDirection.Input);
                    if (!String.IsNullOrEmpty(objPriceTblBO.PrizeDate))
                    {
                        DateTime PrizeDate = DateTime.ParseExact(objPriceTblBO.PrizeDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objParam.Add("@PrizeDate", DbType.String, PrizeDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objParam.Add("@PrizeDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    objParam.Add("@PrizePosition", DbType.String,objPriceTblBO.PrizePosition, ParameterDirection.Input);
                    objParam.Add("@PrizeDescription", DbType.String, objPriceTblBO.PrizeDescription, ParameterDirection.Input);
                }

                // Output parameters are read back through GetOutputParamValue once ExecuteDataSet
                // returns, so they have to be in objParam before the call.
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // A third output used only by the price-table procedures. It reaches the caller
                // only when rows come back, inside the single response element.
                objParam.Add("@PrizeNote", DbType.String, "", ParameterDirection.Output);

                // Runs the procedure and fills ds. A database error surfaces here as an exception
                // and goes to the catch, and in that case no output values are read.
                cmdExecutor.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[examptc].[GetPriceTblDetails]",
                    ds,
                    strTables,
                    objParam
                );                                
                // Convert.ToString turns a null or DBNull output into an empty string, so Rcode is
                // "" rather than null if the procedure leaves @Rcode unset. A returned value of 1
                // becomes "1".
                string Rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                string PrizeNote = Convert.ToString(objParam.GetOutputParamValue("@PrizeNote"));

                objPriceTblBOList = new List<GetPriceTblDetailsBO>();
                // Collects one PositionList per distinct PrizeType; it is filled only in the
                // branch that has rows.
                List<PositionList> positionList = new List<PositionList>();

                if (ds != null)
                {
                    // Reads only the first table. If ds holds no table at all, this indexer throws
                    // and the catch reports code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // First pass: records each row's trimmed PrizeType so that groups can be
                        // keyed. A DBNull PrizeType converts to empty text, so every such row ends
                        // up in one shared group.
                        string[] DistinctData = new string[ds.Tables[0].Rows.Count];

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DistinctData[i] = Convert.ToString(ds.Tables[0].Rows[i]["PrizeType"]).Trim();
                        }
                        // Distinct compares keys with the default ordinal, case-sensitive string
                        // equality. After trimming, " Gold" and "Gold" merge, but "gold" and
                        // "Gold" stay separate. For example, types "A", "B " and "A" give the keys
                        // "A" and "B".
                        DistinctData = DistinctData.Distinct().ToArray();
                        // Second pass: for each key, scans every row again and keeps the rows
                        // whose trimmed PrizeType matches, so the work grows with keys times rows.
                        // For example, 3 keys and 40 rows take 120 comparisons. Each row lands in
                        // exactly one group, because its trimmed value equals exactly one key.
                        for (int j = 0; j < DistinctData.Length; j++)
                        {
                            List<PositionListNested> PositionListNested = new List<PositionListNested>();
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                // Compares the row's trimmed PrizeType with the trimmed group key.
                                // Only rows whose trimmed value equals the key join the
                                // group.
                                if (Convert.ToString(row["PrizeType"]).Trim() == DistinctData[j])
                                {
                                    // PrizeType here keeps the raw, untrimmed column text, so a
                                    // row stored as "B " shows "B " while its group key is "B".
                                    // PrizeId goes through Convert.ToInt32, which throws on DBNull
                                    // and fails the whole call. A non-empty PrizeDate must read
                                    // back as yyyy-MM-dd text and is rewritten as dd/MM/yyyy, the
                                    // reverse of the save conversion; an empty value stays empty.
                                    PositionListNested.Add(new PositionListNested()
                                    {
                                        PrizeId = Convert.ToInt32(row["PrizeId"]),
                                        PrizeName = Convert.ToString(row["PrizeName"]),
                                        PrizeType = Convert.ToString(row["PrizeType"]),
                                        PrizePhoto = Convert.ToString(row["PrizePhoto"]),
                                        PrizeDate = Convert.ToString(row["PrizeDate"]) != "" ? DateTime.ParseExact(Convert.ToString(row["PrizeDate"]), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("dd/MM/yyyy") : "",
                                        PrizePosition = Convert.ToString(row["PrizePosition"]),
                                        PrizeDescription = Convert.ToString(row["PrizeDescription"]),
                                    });
                                }
                            }
                          // The group's PrizePosition is set to the PrizeType key, not to any
                          // row's PrizePosition column; the rows' own positions stay in the nested
                          // entries.
                          positionList.Add(new PositionList()
                            {
                              PrizePosition = Convert.ToString(DistinctData[j]),
                              PositionListNested = PositionListNested
                          });
                        }
                        // A fresh response replaces the one created before the try. Nothing had
                        // been set on the earlier object along this path, so nothing is lost.
                        objresponse = new ResponsePriceTblBO();
                        var btchobj = new List<GetPriceTblDetailsBO>();                    
                        // On this path the result is a one-element list holding @PrizeNote and all
                        // the groups. RecordCount below counts source rows, not groups: 5 rows
                        // spread over 2 types give RecordCount 5 and two PositionList entries.
                        btchobj.Add(new GetPriceTblDetailsBO()
                        {                      
                            PrizeNote = PrizeNote,
                            PositionList = positionList
                        });

                        objresponse.responseObject = btchobj;
                        objresponse.responseCode = Rcode;
                        objresponse.RecordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        // With no rows, only the procedure code and message and a zero count are
                        // set. responseObject is not assigned.
                        objresponse.responseCode = Rcode;
                        objresponse.responseMessage = Rmessage;
                        objresponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from reading settings, parsing dates, converting row values or running
                // the procedure all end here. The caller gets responseCode "0", RecordCount 0 and
                // the exception text instead of a thrown error.
                objresponse.responseCode = "0";
                objresponse.RecordCount = 0;
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }
        /// <summary>
        /// Looks up prize records through [quiz].[GetDetailsAfterResultOTPVerify] using VerifyOTP
        /// together with the school, branch and app-access ids. Each returned row is mapped to one
        /// OTPVerifyBO.
        /// </summary>
        public ResponseClass<OTPVerifyBO> GetDetailsAfterResultOTPVerify(OTP objOTPBO)
        {
            ResponseClass<OTPVerifyBO> objresponse = new ResponseClass<OTPVerifyBO>();
            try
            {
                // Uses the same Application-store settings lookup as the other methods, so it
                // needs a current HTTP context.
                Hashtable Setting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "Quiz.PriceTbl" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                // All four inputs are sent as Int32 values taken directly from objOTPBO, with no
                // range or null check in this method.
                objParam.Add("@OTP", DbType.Int32, objOTPBO.VerifyOTP, ParameterDirection.Input);
                objParam.Add("@SchoolId", DbType.Int32, objOTPBO.SchoolId, ParameterDirection.Input);
                objParam.Add("@BranchId", DbType.Int32, objOTPBO.BranchId, ParameterDirection.Input);
                objParam.Add("@AppAccessId", DbType.Int32, objOTPBO.AppAccessId, ParameterDirection.Input);                

                // Only two outputs here, because the distribution procedures return no @PrizeNote.
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[quiz].[GetDetailsAfterResultOTPVerify]",
                    ds,
                    strTables,
                    objParam
                );

                // Outputs are read after execution; null or DBNull values become empty strings.
                string Rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                // Filled only when rows come back, and assigned to responseObject only in that
                // case.
                List<OTPVerifyBO> lstPrizeDistribution = new List<OTPVerifyBO>();

                if (ds != null)
                {
                    // This method tests ds for null rather than checking ds.Tables.Count, so a
                    // DataSet with no table makes Tables[0] throw and the catch answers with code
                    // "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one OTPVerifyBO. AssignId, DistributorId, StudentId,
                        // classId, sectionId and prizeOTP go through Convert.ToInt32, which throws
                        // on DBNull, so one such null in any row fails the whole call. String
                        // columns turn DBNull into empty text. Column mobileno1 feeds mobile,
                        // address feeds pickupAddress and displaybranchname feeds school.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            lstPrizeDistribution.Add(new OTPVerifyBO()
                            {
                                assignId = Convert.ToInt32(row["AssignId"]),
                                distributorId = Convert.ToInt32(row["DistributorId"]),
                                studentName = Convert.ToString(row["studentName"]),
                                studentId = Convert.ToInt32(row["StudentId"]),
                                mobile = Convert.ToString(row["mobileno1"]),
                                fatherName = Convert.ToString(row["fatherName"]),
                                motherName = Convert.ToString(row["motherName"]),
                                className = Convert.ToString(row["className"]),
                                classId = Convert.ToInt32(row["classId"]),
                                sectioName = Convert.ToString(row["sectionName"]),
                                sectionId = Convert.ToInt32(row["sectionId"]),
                                position = Convert.ToString(row["position"]),
                                prizeOTP = Convert.ToInt32(row["prizeOTP"]),
                                examName = Convert.ToString(row["examName"]),
                                examDate = Convert.ToString(row["examDate"]),
                                prizeName = Convert.ToString(row["prizeName"]),
                                prizePhoto = Convert.ToString(row["prizePhoto"]),
                                name = Convert.ToString(row["name"]),
                                contactPerson = Convert.ToString(row["contactPerson"]),
                                contactNo = Convert.ToString(row["contactNo"]),
                                pickupAddress = Convert.ToString(row["address"]),
                                location = Convert.ToString(row["location"]),
                                prizeDistributionDate = Convert.ToString(row["prizeDistributionDate"]),
                                prizeTakenStatus = Convert.ToString(row["prizeTakenStatus"]),
                                school = Convert.ToString(row["displaybranchname"]),
                                remarks = Convert.ToString(row["Remarks"])
                            });
                        }
                        // recordCount equals the number of rows read, which here is also
                        // lstPrizeDistribution.Count.
                        objresponse.responseObject = lstPrizeDistribution;
                        objresponse.responseCode = Rcode;
                        objresponse.recordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        // With no rows, only the message and a zero count are set; responseCode
                        // and responseObject are not assigned on this path.
                        objresponse.responseMessage = Rmessage;
                        objresponse.recordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors map to code "0" with the exception message and a zero count;
                // responseObject is left as it was.
                objresponse.responseCode = "0";
                objresponse.recordCount = 0;
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }
        /// <summary>
        /// Records a prize hand-out through [quiz].[FinalPrizeDistributionStatus], sending
        /// AssignId, a Photo string and AppAccessId. Any rows the procedure sends back are mapped
        /// into the same OTPVerifyBO shape the listing methods use.
        /// </summary>
        public ResponseClass<OTPVerifyBO> FinalPrizeDistributionStatus(PrizeBO objPrizeBO)
        {
            ResponseClass<OTPVerifyBO> objresponse = new ResponseClass<OTPVerifyBO>();
            try
            {
                Hashtable Setting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "Prize" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@AssignId", DbType.Int32, objPrizeBO.AssignId, ParameterDirection.Input);
                // Photo is passed as the string given, with no null or length check in this
                // method.
                objParam.Add("@Photo", DbType.String, objPrizeBO.Photo, ParameterDirection.Input);                
                objParam.Add("@AppAccessId", DbType.Int32, objPrizeBO.AppAccessId, ParameterDirection.Input);

                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[quiz].[FinalPrizeDistributionStatus]",
                    ds,
                    strTables,
                    objParam
                );

                // Outputs are read before the table checks, so the success path and the no-table
                // path can both report them.
                string Rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                List<OTPVerifyBO> lstPrizeDistribution = new List<OTPVerifyBO>();

                // Checks that a result set exists before indexing Tables[0]. With no table at all,
                // the else branch below still returns the procedure's code and message.
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The mapping matches GetDetailsAfterResultOTPVerify and adds
                        // prizeTakenTime, which joins P_Taken_Date and P_Taken_Time with " - ".
                        // For example, a date text D and a time text 10:30 give "D - 10:30". A
                        // DBNull column is not null, so ?. does not short-circuit; DBNull.ToString
                        // gives empty text, and two nulls produce " - ".
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            lstPrizeDistribution.Add(new OTPVerifyBO()
                            {
                                assignId = Convert.ToInt32(row["AssignId"]),
                                distributorId = Convert.ToInt32(row["DistributorId"]),
                                studentName = Convert.ToString(row["studentName"]),
                                studentId = Convert.ToInt32(row["StudentId"]),
                                mobile = Convert.ToString(row["mobileno1"]),
                                fatherName = Convert.ToString(row["fatherName"]),
                                motherName = Convert.ToString(row["motherName"]),
                                className = Convert.ToString(row["className"]),
                                classId = Convert.ToInt32(row["classId"]),
                                sectioName = Convert.ToString(row["sectionName"]),
                                sectionId = Convert.ToInt32(row["sectionId"]),
                                position = Convert.ToString(row["position"]),
                                prizeOTP = Convert.ToInt32(row["prizeOTP"]),
                                examName = Convert.ToString(row["examName"]),
                                examDate = Convert.ToString(row["examDate"]),
                                prizeName = Convert.ToString(row["prizeName"]),
                                prizePhoto = Convert.ToString(row["prizePhoto"]),
                                name = Convert.ToString(row["name"]),
                                contactPerson = Convert.ToString(row["contactPerson"]),
                                contactNo = Convert.ToString(row["contactNo"]),
                                pickupAddress = Convert.ToString(row["address"]),
                                location = Convert.ToString(row["location"]),
                                prizeDistributionDate = Convert.ToString(row["prizeDistributionDate"]),
                                prizeTakenStatus = Convert.ToString(row["prizeTakenStatus"]),
                                prizeTakenTime = Convert.ToString(row["P_Taken_Date"]?.ToString()+" - "+row["P_Taken_Time"]?.ToString()),
                                school = Convert.ToString(row["displaybranchname"]),
                                remarks = Convert.ToString(row["Remarks"])
                            });
                        }
                        // Rcode is copied on this path and on the no-table path. The empty-table
                        // branch below sets only the message and the count, leaving responseCode
                        // and responseObject unassigned.
                        objresponse.responseObject = lstPrizeDistribution;
                        objresponse.responseCode = Rcode;
                        objresponse.recordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        objresponse.responseMessage = Rmessage;
                        objresponse.recordCount = 0;
                    }
                }
                else
                {
                    // No result set: responseObject is set to null explicitly, and the procedure's
                    // own code and message are still passed through with a zero count.
                    objresponse.responseObject = null;
                    objresponse.responseCode = Rcode;
                    objresponse.recordCount = 0;
                    objresponse.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                // As in the other methods, any exception becomes code "0" plus the exception
                // message.
                objresponse.responseCode = "0";
                objresponse.recordCount = 0;
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }

        /// <summary>
        /// Fetches prize records for one student from [quiz].[GetPrizeDetailsforPrize] by
        /// StudentId. Its row mapping differs from GetDetailsAfterResultOTPVerify in three ways: a
        /// DBNull prizeOTP becomes 0 instead of throwing, prizeTakenTime is built from the two
        /// taken columns, and P_TakenPhoto is copied into prizeTakenPhoto.
        /// </summary>
        public ResponseClass<OTPVerifyBO> GetPrizeDetailsForPrizeforStudent(PrizeBO objPrizeBO)
        {
            ResponseClass<OTPVerifyBO> objresponse = new ResponseClass<OTPVerifyBO>();
            try
            {
                Hashtable Setting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "Prize" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                // StudentId is the only input, sent as Int32 as given.
                objParam.Add("@StudentId", DbType.Int32, objPrizeBO.StudentId, ParameterDirection.Input);

                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[quiz].[GetPrizeDetailsforPrize]",
                    ds,
                    strTables,
                    objParam
                );

                string Rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                List<OTPVerifyBO> lstPrizeDistribution = new List<OTPVerifyBO>();

                // A result set must exist before Tables[0] is read; without one, the else branch
                // passes the procedure's status through.
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Because of the DBNull check on prizeOTP, rows with no prizeOTP value
                        // still load, with 0 in that field. A null in any other Int32 column, such
                        // as classId or sectionId, still throws and fails the call.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            lstPrizeDistribution.Add(new OTPVerifyBO()
                            {
                                assignId = Convert.ToInt32(row["AssignId"]),
                                distributorId = Convert.ToInt32(row["DistributorId"]),
                                studentName = Convert.ToString(row["studentName"]),
                                studentId = Convert.ToInt32(row["StudentId"]),
                                mobile = Convert.ToString(row["mobileno1"]),
                                fatherName = Convert.ToString(row["fatherName"]),
                                motherName = Convert.ToString(row["motherName"]),
                                className = Convert.ToString(row["className"]),
                                classId = Convert.ToInt32(row["classId"]),
                                sectioName = Convert.ToString(row["sectionName"]),
                                sectionId = Convert.ToInt32(row["sectionId"]),
                                position = Convert.ToString(row["position"]),

                                prizeOTP = (System.DBNull.Value == row["prizeOTP"]) ? 0 : Convert.ToInt32(row["prizeOTP"]),

                                examName = Convert.ToString(row["examName"]),
                                examDate = Convert.ToString(row["examDate"]),
                                prizeName = Convert.ToString(row["prizeName"]),
                                prizePhoto = Convert.ToString(row["prizePhoto"]),
                                name = Convert.ToString(row["name"]),
                                contactPerson = Convert.ToString(row["contactPerson"]),
                                contactNo = Convert.ToString(row["contactNo"]),
                                pickupAddress = Convert.ToString(row["address"]),
                                location = Convert.ToString(row["location"]),
                                prizeDistributionDate = Convert.ToString(row["prizeDistributionDate"]),
                                prizeTakenStatus = Convert.ToString(row["prizeTakenStatus"]),
                                prizeTakenTime = Convert.ToString(row["P_Taken_Date"]?.ToString() + " - " + row["P_Taken_Time"]?.ToString()),
                                school = Convert.ToString(row["displaybranchname"]),
                                prizeTakenPhoto = Convert.ToString(row["P_TakenPhoto"]),
                                remarks = Convert.ToString(row["Remarks"])
                            });
                        }
                        // recordCount is the row count of the first table.
                        objresponse.responseObject = lstPrizeDistribution;
                        objresponse.responseCode = Rcode;
                        objresponse.recordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        objresponse.responseMessage = Rmessage;
                        objresponse.recordCount = 0;
                    }
                }
                else
                {
                    // No result set: responseObject is null, and the procedure's code and message
                    // pass through with a zero count.
                    objresponse.responseObject = null;
                    objresponse.responseCode = Rcode;
                    objresponse.recordCount = 0;
                    objresponse.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                objresponse.responseCode = "0";
                objresponse.recordCount = 0;
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }
        /// <summary>
        /// Lists past hand-outs for a branch and app-access id from
        /// [quiz].[PrizeDistributionHistory], optionally bounded by a from date and a to date. Each
        /// bound is optional on its own, and a missing one is sent as DBNull. How an open bound
        /// filters is decided inside the procedure.
        /// </summary>
        public ResponseClass<OTPVerifyBO> PrizeDistributionHistory(PrizeBO objPrizeBO)
        {
            ResponseClass<OTPVerifyBO> objresponse = new ResponseClass<OTPVerifyBO>();
            try
            {
                Hashtable Setting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "Prize" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);

                objParam.Add("@BranchId", DbType.Int32, objPrizeBO.BranchId, ParameterDirection.Input);
                objParam.Add("@AppAccessId", DbType.Int32, objPrizeBO.AppAccessId, ParameterDirection.Input);

                // These dates use dd-MM-yyyy with hyphens, unlike the dd/MM/yyyy with slashes that
                // the price-table methods expect. Text in the slash form makes ParseExact throw
                // here, and the call returns code "0" before the procedure runs.
                if (!String.IsNullOrEmpty(objPrizeBO.FromDate))
                {
                    DateTime FromDate = DateTime.ParseExact(objPrizeBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // Sent as yyyy-MM-dd text. FromDate and ToDate are never compared here, so a
                    // from date later than the to date is passed through as it stands.
                    objParam.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The upper bound is parsed independently of FromDate, with the same format and
                // conversion.
                if (!String.IsNullOrEmpty(objPrizeBO.ToDate))
                {
                    DateTime ToDate = DateTime.ParseExact(objPrizeBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParam.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs only if both dates parsed, so a malformed ToDate stops the call even when
                // FromDate was valid.
                cmdExecutor.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[quiz].[PrizeDistributionHistory]",
                    ds,
                    strTables,
                    objParam
                );

                string Rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                List<OTPVerifyBO> lstPrizeDistribution = new List<OTPVerifyBO>();

                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The mapping includes prizeTakenTime and prizeTakenPhoto. prizeOTP has no
                        // DBNull guard here, so a history row without that value throws and the
                        // whole call returns code "0".
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            lstPrizeDistribution.Add(new OTPVerifyBO()
                            {
                                assignId = Convert.ToInt32(row["AssignId"]),
                                distributorId = Convert.ToInt32(row["DistributorId"]),
                                studentName = Convert.ToString(row["studentName"]),
                                studentId = Convert.ToInt32(row["StudentId"]),
                                mobile = Convert.ToString(row["mobileno1"]),
                                fatherName = Convert.ToString(row["fatherName"]),
                                motherName = Convert.ToString(row["motherName"]),
                                className = Convert.ToString(row["className"]),
                                classId = Convert.ToInt32(row["classId"]),
                                sectioName = Convert.ToString(row["sectionName"]),
                                sectionId = Convert.ToInt32(row["sectionId"]),
                                position = Convert.ToString(row["position"]),
                                prizeOTP = Convert.ToInt32(row["prizeOTP"]),
                                examName = Convert.ToString(row["examName"]),
                                examDate = Convert.ToString(row["examDate"]),
                                prizeName = Convert.ToString(row["prizeName"]),
                                prizePhoto = Convert.ToString(row["prizePhoto"]),
                                name = Convert.ToString(row["name"]),
                                contactPerson = Convert.ToString(row["contactPerson"]),
                                contactNo = Convert.ToString(row["contactNo"]),
                                pickupAddress = Convert.ToString(row["address"]),
                                location = Convert.ToString(row["location"]),
                                prizeDistributionDate = Convert.ToString(row["prizeDistributionDate"]),
                                prizeTakenStatus = Convert.ToString(row["prizeTakenStatus"]),
                                prizeTakenTime = Convert.ToString(row["P_Taken_Date"]?.ToString() + " - " + row["P_Taken_Time"]?.ToString()),
                                school = Convert.ToString(row["displaybranchname"]),
                                prizeTakenPhoto = Convert.ToString(row["P_TakenPhoto"]),
                                remarks = Convert.ToString(row["Remarks"])
                            });
                        }
                        objresponse.responseObject = lstPrizeDistribution;
                        objresponse.responseCode = Rcode;
                        objresponse.recordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        objresponse.responseMessage = Rmessage;
                        objresponse.recordCount = 0;
                    }
                }
                else
                {
                    // Missing result set: the procedure's code and message are returned with a
                    // null object and zero count.
                    objresponse.responseObject = null;
                    objresponse.responseCode = Rcode;
                    objresponse.recordCount = 0;
                    objresponse.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                objresponse.responseCode = "0";
                objresponse.recordCount = 0;
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }

        /// <summary>
        /// Returns the hand-out list for a branch from [Quiz].[GetListForPrizeDistribution]. Its
        /// parameters, dd-MM-yyyy date handling and row mapping match PrizeDistributionHistory
        /// exactly; only the procedure name differs, so a change to the date format in one method
        /// does not carry to the other.
        /// </summary>
        public ResponseClass<OTPVerifyBO> GetListForPrizeDistribution(PrizeBO objPrizeBO)
        {
            ResponseClass<OTPVerifyBO> objresponse = new ResponseClass<OTPVerifyBO>();
            try
            {
                Hashtable Setting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "Prize" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@BranchId", DbType.Int32, objPrizeBO.BranchId, ParameterDirection.Input);
                objParam.Add("@AppAccessId", DbType.Int32, objPrizeBO.AppAccessId, ParameterDirection.Input);

                // Optional lower bound in dd-MM-yyyy form, converted to yyyy-MM-dd; null or empty
                // sends DBNull, and malformed text throws and yields code "0".
                if (!String.IsNullOrEmpty(objPrizeBO.FromDate))
                {
                    DateTime FromDate = DateTime.ParseExact(objPrizeBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParam.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Optional upper bound, handled the same way and independently of the lower one.
                if (!String.IsNullOrEmpty(objPrizeBO.ToDate))
                {
                    DateTime ToDate = DateTime.ParseExact(objPrizeBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParam.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[Quiz].[GetListForPrizeDistribution]",
                    ds,
                    strTables,
                    objParam
                );

                string Rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                List<OTPVerifyBO> lstPrizeDistribution = new List<OTPVerifyBO>();

                // Checks for a result set before reading Tables[0]; the else branch reports the
                // procedure's status without rows.
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The row mapping is the same as in the history method: prizeOTP is
                            // converted without a DBNull check, and prizeTakenTime and
                            // prizeTakenPhoto are included.
                            lstPrizeDistribution.Add(new OTPVerifyBO()
                            {
                                assignId = Convert.ToInt32(row["AssignId"]),
                                distributorId = Convert.ToInt32(row["DistributorId"]),
                                studentName = Convert.ToString(row["studentName"]),
                                studentId = Convert.ToInt32(row["StudentId"]),
                                mobile = Convert.ToString(row["mobileno1"]),
                                fatherName = Convert.ToString(row["fatherName"]),
                                motherName = Convert.ToString(row["motherName"]),
                                className = Convert.ToString(row["className"]),
                                classId = Convert.ToInt32(row["classId"]),
                                sectioName = Convert.ToString(row["sectionName"]),
                                sectionId = Convert.ToInt32(row["sectionId"]),
                                position = Convert.ToString(row["position"]),
                                prizeOTP = Convert.ToInt32(row["prizeOTP"]),
                                examName = Convert.ToString(row["examName"]),
                                examDate = Convert.ToString(row["examDate"]),
                                prizeName = Convert.ToString(row["prizeName"]),
                                prizePhoto = Convert.ToString(row["prizePhoto"]),
                                name = Convert.ToString(row["name"]),
                                contactPerson = Convert.ToString(row["contactPerson"]),
                                contactNo = Convert.ToString(row["contactNo"]),
                                pickupAddress = Convert.ToString(row["address"]),
                                location = Convert.ToString(row["location"]),
                                prizeDistributionDate = Convert.ToString(row["prizeDistributionDate"]),
                                prizeTakenStatus = Convert.ToString(row["prizeTakenStatus"]),
                                prizeTakenTime = Convert.ToString(row["P_Taken_Date"]?.ToString() + " - " + row["P_Taken_Time"]?.ToString()),
                                school = Convert.ToString(row["displaybranchname"]),
                                prizeTakenPhoto = Convert.ToString(row["P_TakenPhoto"]),
                                remarks = Convert.ToString(row["Remarks"])
                            });
                        }
                        objresponse.responseObject = lstPrizeDistribution;
                        objresponse.responseCode = Rcode;
                        objresponse.recordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        objresponse.responseMessage = Rmessage;
                        objresponse.recordCount = 0;
                    }
                }
                else
                {
                    // No table came back, so responseObject is null and the procedure's code and
                    // message pass through.
                    objresponse.responseObject = null;
                    objresponse.responseCode = Rcode;
                    objresponse.recordCount = 0;
                    objresponse.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                // Exceptions become code "0" with a zero count and the exception message.
                objresponse.responseCode = "0";
                objresponse.recordCount = 0;
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }
        public ResponsePriceTblBO GetPriceTblDetail_V2(GetPriceTblDetailsBO objPriceTblBO)
        {
            ResponsePriceTblBO objresponse = new ResponsePriceTblBO();
            try
            {
                Hashtable Setting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "Quiz.PriceTbl" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@Action", DbType.String, objPriceTblBO.Action, ParameterDirection.Input);
                if (objPriceTblBO.Action.ToLower() == "save")
                {
                    objParam.Add("@PrizeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Save sends the request's ItemId with the prize fields, while PrizeId stays
                    // DBNull.
                    objParam.Add("@ItemId", DbType.Int32, objPriceTblBO.ItemId, ParameterDirection.Input);
                    objParam.Add("@PrizeName", DbType.String, objPriceTblBO.PrizeName, ParameterDirection.Input);
                    objParam.Add("@PrizeType", DbType.String, objPriceTblBO.PrizeType, ParameterDirection.Input);
                    objParam.Add("@PrizePhoto", DbType.String, objPriceTblBO.PrizePhoto, ParameterDirection.Input);
                    // PrizeDate is optional and given in dd/MM/yyyy. It is reordered to
                    // yyyy-MM-dd, and null or empty sends DBNull.
                    if (!String.IsNullOrEmpty(objPriceTblBO.PrizeDate))
                    {
                        DateTime PrizeDate = DateTime.ParseExact(objPriceTblBO.PrizeDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objParam.Add("@PrizeDate", DbType.String, PrizeDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objParam.Add("@PrizeDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    objParam.Add("@PrizePosition", DbType.String, objPriceTblBO.PrizePosition, ParameterDirection.Input);
                    objParam.Add("@PrizeDescription", DbType.String, objPriceTblBO.PrizeDescription, ParameterDirection.Input);
                }
                else if (objPriceTblBO.Action.ToLower() == "get" || objPriceTblBO.Action.ToLower() == "deactivate")
                {
                    // Deactivate targets one PrizeId and sends ItemId as DBNull, while get sends
                    // both ids as DBNull. The outer test admits only get and deactivate, so the
                    // inner else-if always matches when it is reached.
                    if (objPriceTblBO.Action.ToLower() == "deactivate")
                    {
                        objParam.Add("@PrizeId", DbType.Int32, objPriceTblBO.PrizeId, ParameterDirection.Input);
                        objParam.Add("@ItemId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else if(objPriceTblBO.Action.ToLower() == "get")
                    {
                        objParam.Add("@PrizeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        objParam.Add("@ItemId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    objParam.Add("@PrizeName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // As in the first form, PrizeType is the only request value sent for get and
                    // deactivate.
                    objParam.Add("@PrizeType", DbType.String, objPriceTblBO.PrizeType, ParameterDirection.Input);
                    objParam.Add("@PrizePhoto", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PrizeDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PrizePosition", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PrizeDescription", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objPriceTblBO.Action.ToLower() == "update")
                {
                    // Update sends every field, including PrizeId and ItemId, and converts
                    // PrizeDate as save does.
                    objParam.Add("@PrizeId", DbType.Int32, objPriceTblBO.PrizeId, ParameterDirection.Input);
                    objParam.Add("@PrizeName", DbType.String, objPriceTblBO.PrizeName, ParameterDirection.Input);
                    objParam.Add("@PrizeType", DbType.String, objPriceTblBO.PrizeType, ParameterDirection.Input);
                    objParam.Add("@PrizePhoto", DbType.String, objPriceTblBO.PrizePhoto, ParameterDirection.Input);
                    objParam.Add("@ItemId", DbType.Int32, objPriceTblBO.ItemId, ParameterDirection.Input);
                    if (!String.IsNullOrEmpty(objPriceTblBO.PrizeDate))
                    {
                        DateTime PrizeDate = DateTime.ParseExact(objPriceTblBO.PrizeDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objParam.Add("@PrizeDate", DbType.String, PrizeDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objParam.Add("@PrizeDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    objParam.Add("@PrizePosition", DbType.String, objPriceTblBO.PrizePosition, ParameterDirection.Input);
                    objParam.Add("@PrizeDescription", DbType.String, objPriceTblBO.PrizeDescription, ParameterDirection.Input);
                }

                // The same three outputs as the first form, read back after the call.
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@PrizeNote", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[examptc].[GetPriceTblDetails_v2]",
                    ds,
                    strTables,
                    objParam
                );
                // Outputs are converted to strings, so null or DBNull become empty text.
                string Rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                string PrizeNote = Convert.ToString(objParam.GetOutputParamValue("@PrizeNote"));

                objPriceTblBOList = new List<GetPriceTblDetailsBO>();
                List<PositionList> positionList = new List<PositionList>();

                if (ds != null)
                {
                    // Only the first table is read, and grouping uses the same two passes as
                    // GetPriceTblDetail.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Holds each row's trimmed PrizeType; it is then reduced to distinct keys.
                        string[] DistinctData = new string[ds.Tables[0].Rows.Count];

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DistinctData[i] = Convert.ToString(ds.Tables[0].Rows[i]["PrizeType"]).Trim();
                        }
                        DistinctData = DistinctData.Distinct().ToArray();
                        // For each key, every row is scanned again, and rows whose trimmed
                        // PrizeType equals the key go into that group.
                        for (int j = 0; j < DistinctData.Length; j++)
                        {
                            List<PositionListNested> PositionListNested = new List<PositionListNested>();
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                if (Convert.ToString(row["PrizeType"]).Trim() == DistinctData[j])
                                {
                                    // A DBNull ItemId becomes 0, so prizes without an item still
                                    // load, and ItemName turns DBNull into empty text. PrizeId has
                                    // no such guard and throws on DBNull. A non-empty PrizeDate
                                    // must read as yyyy-MM-dd text to be rewritten as dd/MM/yyyy.
                                    PositionListNested.Add(new PositionListNested()
                                    {
                                        PrizeId = Convert.ToInt32(row["PrizeId"]),
                                        PrizeName = Convert.ToString(row["PrizeName"]),
                                        PrizeType = Convert.ToString(row["PrizeType"]),
                                        PrizePhoto = Convert.ToString(row["PrizePhoto"]),
                                        ItemId = (System.DBNull.Value == row["ItemId"]) ? 0 : Convert.ToInt32(row["ItemId"]),
                                        ItemName = Convert.ToString(row["ItemName"]),
                                        PrizeDate = Convert.ToString(row["PrizeDate"]) != "" ? DateTime.ParseExact(Convert.ToString(row["PrizeDate"]), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("dd/MM/yyyy") : "",
                                        PrizePosition = Convert.ToString(row["PrizePosition"]),
                                        PrizeDescription = Convert.ToString(row["PrizeDescription"]),
                                    });
                                }
                            }
                            // The group label is the PrizeType key, not a row's PrizePosition.
                            positionList.Add(new PositionList()
                            {
                                PrizePosition = Convert.ToString(DistinctData[j]),
                                PositionListNested = PositionListNested
                            });
                        }
                        objresponse = new ResponsePriceTblBO();
                        var btchobj = new List<GetPriceTblDetailsBO>();
                        // A single element carries @PrizeNote and the groups. RecordCount counts
                        // rows, so 4 rows across 3 types give RecordCount 4 and three groups.
                        btchobj.Add(new GetPriceTblDetailsBO()
                        {
                            PrizeNote = PrizeNote,
                            PositionList = positionList
                        });

                        objresponse.responseObject = btchobj;
                        objresponse.responseCode = Rcode;
                        objresponse.RecordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        // With no rows, only the code, the message and a zero count are set;
                        // responseObject is not assigned.
                        objresponse.responseCode = Rcode;
                        objresponse.responseMessage = Rmessage;
                        objresponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures give code "0", a zero count and the exception message.
                objresponse.responseCode = "0";
                objresponse.RecordCount = 0;
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }
        
        //PriceTable refferal_v1
        public ResponsePriceTblBO GetReferPriceTblDetail_V1(GetPriceTblDetailsBO objPriceTblBO)
        {
            // Reads referral prizes from [Refer].[GetReferPrizeDetails_V1]. Action is not branched
            // on here: the request's Action and PrizeType are sent and every other prize field
            // goes as DBNull, so any Action value produces the same parameter set. Rows are
            // grouped by PrizeType like the other price-table methods, and each entry also gets
            // ReferCount.
            ResponsePriceTblBO objresponse = new ResponsePriceTblBO();
            try
            {
                Hashtable Setting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "Quiz.PriceTbl" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                // Action is passed as given; this method never lowers or compares it.
                objParam.Add("@Action", DbType.String, objPriceTblBO.Action, ParameterDirection.Input);
                objParam.Add("@PrizeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                objParam.Add("@PrizeName", DbType.String, DBNull.Value, ParameterDirection.Input);
                // PrizeType is the only request field sent, and this method adds no @PrizeDate
                // parameter.
                objParam.Add("@PrizeType", DbType.String, objPriceTblBO.PrizeType, ParameterDirection.Input);
                objParam.Add("@PrizePhoto", DbType.String, DBNull.Value, ParameterDirection.Input);
                objParam.Add("@PrizePosition", DbType.String, DBNull.Value, ParameterDirection.Input);
                objParam.Add("@PrizeDescription", DbType.String, DBNull.Value, ParameterDirection.Input);                

                // Same three outputs as the other price-table calls.
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@PrizeNote", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[Refer].[GetReferPrizeDetails_V1]",
                    ds,
                    strTables,
                    objParam
                );
                // Outputs are converted to strings once the procedure returns.
                string Rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                string PrizeNote = Convert.ToString(objParam.GetOutputParamValue("@PrizeNote"));

                objPriceTblBOList = new List<GetPriceTblDetailsBO>();
                List<PositionList> positionList = new List<PositionList>();

                if (ds != null)
                {
                    // Grouping follows GetPriceTblDetail: collect the trimmed PrizeType of each
                    // row, keep the distinct keys, then gather the matching rows for each key.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string[] DistinctData = new string[ds.Tables[0].Rows.Count];

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DistinctData[i] = Convert.ToString(ds.Tables[0].Rows[i]["PrizeType"]).Trim();
                        }
                        DistinctData = DistinctData.Distinct().ToArray();
                        for (int j = 0; j < DistinctData.Length; j++)
                        {
                            List<PositionListNested> PositionListNested = new List<PositionListNested>();
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                if (Convert.ToString(row["PrizeType"]).Trim() == DistinctData[j])
                                {
                                    // ReferCount goes through Convert.ToInt32 with no DBNull
                                    // guard, so a row missing it throws and fails the whole call.
                                    // PrizeDate is still read from the rows and rewritten from
                                    // yyyy-MM-dd to dd/MM/yyyy, even though no date is sent.
                                    PositionListNested.Add(new PositionListNested()
                                    {
                                        PrizeId = Convert.ToInt32(row["PrizeId"]),
                                        PrizeName = Convert.ToString(row["PrizeName"]),
                                        PrizeType = Convert.ToString(row["PrizeType"]),
                                        PrizePhoto = Convert.ToString(row["PrizePhoto"]),
                                        ReferCount = Convert.ToInt32(row["ReferCount"]),
                                        PrizeDate = Convert.ToString(row["PrizeDate"]) != "" ? DateTime.ParseExact(Convert.ToString(row["PrizeDate"]), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("dd/MM/yyyy") : "",
                                        PrizePosition = Convert.ToString(row["PrizePosition"]),
                                        PrizeDescription = Convert.ToString(row["PrizeDescription"]),
                                    });
                                }
                            }
                            positionList.Add(new PositionList()
                            {
                                PrizePosition = Convert.ToString(DistinctData[j]),
                                PositionListNested = PositionListNested
                            });
                        }
                        // The response holds one element with @PrizeNote and the groups, and
                        // RecordCount is the number of rows, not groups.
                        objresponse = new ResponsePriceTblBO();
                        var btchobj = new List<GetPriceTblDetailsBO>();
                        btchobj.Add(new GetPriceTblDetailsBO()
                        {
                            PrizeNote = PrizeNote,
                            PositionList = positionList
                        });

                        objresponse.responseObject = btchobj;
                        objresponse.responseCode = Rcode;
                        objresponse.RecordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        // With no rows, only the code, the message and a zero count are set.
                        objresponse.responseCode = Rcode;
                        objresponse.responseMessage = Rmessage;
                        objresponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions give code "0" and the exception message.
                objresponse.responseCode = "0";
                objresponse.RecordCount = 0;
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }

        //PriceTable refferal_v2
        public ResponsePriceTblBO GetReferPriceTblDetail_V2(GetPriceTblDetailsBO objPriceTblBO)
        {
            // Saves or reads referral prizes through [Refer].[GetReferPrizeDetails_V2]. Only save
            // and get are branched, so any other Action, including update or deactivate, sends
            // just @Action and the outputs. Neither branch sends @PrizeDate, yet PrizeDate is
            // still read from the returned rows.
            ResponsePriceTblBO objresponse = new ResponsePriceTblBO();
            try
            {
                Hashtable Setting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "Quiz.PriceTbl" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@Action", DbType.String, objPriceTblBO.Action, ParameterDirection.Input);
                if (objPriceTblBO.Action.ToLower() == "save")
                {
                    objParam.Add("@PrizeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Save sends ItemId and ReferCount from the request together with the prize
                    // fields, while PrizeId stays DBNull.
                    objParam.Add("@ItemId", DbType.Int32, objPriceTblBO.ItemId, ParameterDirection.Input);
                    objParam.Add("@ReferCount", DbType.Int32, objPriceTblBO.ReferCount, ParameterDirection.Input);
                    objParam.Add("@PrizeName", DbType.String, objPriceTblBO.PrizeName, ParameterDirection.Input);
                    objParam.Add("@PrizeType", DbType.String, objPriceTblBO.PrizeType, ParameterDirection.Input);
                    objParam.Add("@PrizePhoto", DbType.String, objPriceTblBO.PrizePhoto, ParameterDirection.Input);
                    objParam.Add("@PrizePosition", DbType.String, objPriceTblBO.PrizePosition, ParameterDirection.Input);
                    objParam.Add("@PrizeDescription", DbType.String, objPriceTblBO.PrizeDescription, ParameterDirection.Input);
                }
                else if (objPriceTblBO.Action.ToLower() == "get")
                {
                    // Get sends only PrizeType from the request; the ids, name, ReferCount, photo,
                    // position and description all go as DBNull.
                    objParam.Add("@PrizeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@ItemId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PrizeName", DbType.String, DBNull.Value, ParameterDirection.Input);                    
                    objParam.Add("@ReferCount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PrizeType", DbType.String, objPriceTblBO.PrizeType, ParameterDirection.Input);
                    objParam.Add("@PrizePhoto", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PrizePosition", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PrizeDescription", DbType.String, DBNull.Value, ParameterDirection.Input);
                }                

                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@PrizeNote", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[Refer].[GetReferPrizeDetails_V2]",
                    ds,
                    strTables,
                    objParam
                );
                // The outputs are read back and converted to strings.
                string Rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                string PrizeNote = Convert.ToString(objParam.GetOutputParamValue("@PrizeNote"));

                objPriceTblBOList = new List<GetPriceTblDetailsBO>();
                List<PositionList> positionList = new List<PositionList>();

                if (ds != null)
                {
                    // Uses the same two-pass grouping by trimmed PrizeType as the other
                    // price-table methods.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string[] DistinctData = new string[ds.Tables[0].Rows.Count];

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DistinctData[i] = Convert.ToString(ds.Tables[0].Rows[i]["PrizeType"]).Trim();
                        }
                        DistinctData = DistinctData.Distinct().ToArray();
                        for (int j = 0; j < DistinctData.Length; j++)
                        {
                            List<PositionListNested> PositionListNested = new List<PositionListNested>();
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                if (Convert.ToString(row["PrizeType"]).Trim() == DistinctData[j])
                                {
                                    // Each entry carries both item fields and ReferCount. A DBNull
                                    // ItemId becomes 0, but a DBNull in PrizeId or ReferCount
                                    // throws and fails the call. PrizeDate is rewritten from
                                    // yyyy-MM-dd to dd/MM/yyyy when present.
                                    PositionListNested.Add(new PositionListNested()
                                    {
                                        PrizeId = Convert.ToInt32(row["PrizeId"]),
                                        PrizeName = Convert.ToString(row["PrizeName"]),
                                        PrizeType = Convert.ToString(row["PrizeType"]),
                                        PrizePhoto = Convert.ToString(row["PrizePhoto"]),
                                        ItemId = (System.DBNull.Value == row["ItemId"]) ? 0 : Convert.ToInt32(row["ItemId"]),
                                        ItemName = Convert.ToString(row["ItemName"]),
                                        PrizeDate = Convert.ToString(row["PrizeDate"]) != "" ? DateTime.ParseExact(Convert.ToString(row["PrizeDate"]), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("dd/MM/yyyy") : "",
                                        ReferCount = Convert.ToInt32(row["ReferCount"]),                                        
                                        PrizePosition = Convert.ToString(row["PrizePosition"]),
                                        PrizeDescription = Convert.ToString(row["PrizeDescription"]),
                                    });
                                }
                            }
                            positionList.Add(new PositionList()
                            {
                                PrizePosition = Convert.ToString(DistinctData[j]),
                                PositionListNested = PositionListNested
                            });
                        }
                        // RecordCount again counts rows, and the single result element holds
                        // PrizeNote and the groups.
                        objresponse = new ResponsePriceTblBO();
                        var btchobj = new List<GetPriceTblDetailsBO>();
                        btchobj.Add(new GetPriceTblDetailsBO()
                        {
                            PrizeNote = PrizeNote,
                            PositionList = positionList
                        });

                        objresponse.responseObject = btchobj;
                        objresponse.responseCode = Rcode;
                        objresponse.RecordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        // No rows: only the code, the message and a zero count are set.
                        objresponse.responseCode = Rcode;
                        objresponse.responseMessage = Rmessage;
                        objresponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures give code "0" with the exception message.
                objresponse.responseCode = "0";
                objresponse.RecordCount = 0;
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }

        //Refferal List
        public ResponseClass<OTPVerifyBO> GetListForReferPrizeDistribution(PrizeBO objPrizeBO)
        {
            // Lists referral prizes awaiting hand-out for a branch from
            // [Refer].[GetListForReferPrizeDistribution]. Its parameters, dd-MM-yyyy date handling
            // and row mapping mirror GetListForPrizeDistribution; only the procedure name differs.
            ResponseClass<OTPVerifyBO> objresponse = new ResponseClass<OTPVerifyBO>();
            try
            {
                Hashtable Setting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "Prize" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@BranchId", DbType.Int32, objPrizeBO.BranchId, ParameterDirection.Input);
                objParam.Add("@AppAccessId", DbType.Int32, objPrizeBO.AppAccessId, ParameterDirection.Input);

                // Optional from date in dd-MM-yyyy form, sent as yyyy-MM-dd. Missing sends DBNull,
                // and malformed text throws and yields code "0".
                if (!String.IsNullOrEmpty(objPrizeBO.FromDate))
                {
                    DateTime FromDate = DateTime.ParseExact(objPrizeBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParam.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Optional to date, handled the same way and parsed independently.
                if (!String.IsNullOrEmpty(objPrizeBO.ToDate))
                {
                    DateTime ToDate = DateTime.ParseExact(objPrizeBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParam.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[Refer].[GetListForReferPrizeDistribution]",
                    ds,
                    strTables,
                    objParam
                );

                // Outputs are read whether or not a table came back.
                string Rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                List<OTPVerifyBO> lstPrizeDistribution = new List<OTPVerifyBO>();

                // A result set is required before Tables[0] is read; without one, the else branch
                // still passes on the procedure's status.
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // prizeOTP has no DBNull guard here, unlike
                            // GetReferPrizeDetailsForPrizeforStudent, so a row lacking it fails
                            // the call. prizeTakenTime joins the two taken columns with " - ", and
                            // prizeTakenPhoto is included.
                            lstPrizeDistribution.Add(new OTPVerifyBO()
                            {
                                assignId = Convert.ToInt32(row["AssignId"]),
                                distributorId = Convert.ToInt32(row["DistributorId"]),
                                studentName = Convert.ToString(row["studentName"]),
                                studentId = Convert.ToInt32(row["StudentId"]),
                                mobile = Convert.ToString(row["mobileno1"]),
                                fatherName = Convert.ToString(row["fatherName"]),
                                motherName = Convert.ToString(row["motherName"]),
                                className = Convert.ToString(row["className"]),
                                classId = Convert.ToInt32(row["classId"]),
                                sectioName = Convert.ToString(row["sectionName"]),
                                sectionId = Convert.ToInt32(row["sectionId"]),
                                position = Convert.ToString(row["position"]),
                                prizeOTP = Convert.ToInt32(row["prizeOTP"]),
                                examName = Convert.ToString(row["examName"]),
                                examDate = Convert.ToString(row["examDate"]),
                                prizeName = Convert.ToString(row["prizeName"]),
                                prizePhoto = Convert.ToString(row["prizePhoto"]),
                                name = Convert.ToString(row["name"]),
                                contactPerson = Convert.ToString(row["contactPerson"]),
                                contactNo = Convert.ToString(row["contactNo"]),
                                pickupAddress = Convert.ToString(row["address"]),
                                location = Convert.ToString(row["location"]),
                                prizeDistributionDate = Convert.ToString(row["prizeDistributionDate"]),
                                prizeTakenStatus = Convert.ToString(row["prizeTakenStatus"]),
                                prizeTakenTime = Convert.ToString(row["P_Taken_Date"]?.ToString() + " - " + row["P_Taken_Time"]?.ToString()),
                                school = Convert.ToString(row["displaybranchname"]),
                                prizeTakenPhoto = Convert.ToString(row["P_TakenPhoto"]),
                                remarks=Convert.ToString(row["Remarks"])
                            });
                        }
                        objresponse.responseObject = lstPrizeDistribution;
                        objresponse.responseCode = Rcode;
                        objresponse.recordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        objresponse.responseMessage = Rmessage;
                        objresponse.recordCount = 0;
                    }
                }
                else
                {
                    // No result set: a null object with the procedure's code and message and a
                    // zero count.
                    objresponse.responseObject = null;
                    objresponse.responseCode = Rcode;
                    objresponse.recordCount = 0;
                    objresponse.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                // Exceptions become code "0" with the message.
                objresponse.responseCode = "0";
                objresponse.recordCount = 0;
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }
        public ResponseClass<OTPVerifyBO> FinalReferPrizeDistributionStatus(PrizeBO objPrizeBO)
        {
            // Records a referral prize hand-out through
            // [Refer].[FinalReferPrizeDistributionStatus]. Compared with
            // FinalPrizeDistributionStatus it also sends WinnerImage, and the rows it returns are
            // mapped the same way, without prizeTakenPhoto.
            ResponseClass<OTPVerifyBO> objresponse = new ResponseClass<OTPVerifyBO>();
            try
            {
                Hashtable Setting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "Prize" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@AssignId", DbType.Int32, objPrizeBO.AssignId, ParameterDirection.Input);
                objParam.Add("@Photo", DbType.String, objPrizeBO.Photo, ParameterDirection.Input);
                // WinnerImage is sent as a string alongside Photo, and both go to the procedure
                // unchanged.
                objParam.Add("@WinnerImage", DbType.String, objPrizeBO.WinnerImage, ParameterDirection.Input);
                objParam.Add("@AppAccessId", DbType.Int32, objPrizeBO.AppAccessId, ParameterDirection.Input);

                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[Refer].[FinalReferPrizeDistributionStatus]",
                    ds,
                    strTables,
                    objParam
                );

                // Outputs are converted to strings after execution; null or DBNull become empty
                // text.
                string Rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                List<OTPVerifyBO> lstPrizeDistribution = new List<OTPVerifyBO>();

                if (ds.Tables.Count > 0)
                {
                    // An empty table sets only the message and a zero count, leaving responseCode
                    // and responseObject unassigned.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Uses the same field mapping as FinalPrizeDistributionStatus,
                            // including the joined prizeTakenTime. The same Int32 columns throw on
                            // DBNull.
                            lstPrizeDistribution.Add(new OTPVerifyBO()
                            {
                                assignId = Convert.ToInt32(row["AssignId"]),
                                distributorId = Convert.ToInt32(row["DistributorId"]),
                                studentName = Convert.ToString(row["studentName"]),
                                studentId = Convert.ToInt32(row["StudentId"]),
                                mobile = Convert.ToString(row["mobileno1"]),
                                fatherName = Convert.ToString(row["fatherName"]),
                                motherName = Convert.ToString(row["motherName"]),
                                className = Convert.ToString(row["className"]),
                                classId = Convert.ToInt32(row["classId"]),
                                sectioName = Convert.ToString(row["sectionName"]),
                                sectionId = Convert.ToInt32(row["sectionId"]),
                                position = Convert.ToString(row["position"]),
                                prizeOTP = Convert.ToInt32(row["prizeOTP"]),
                                examName = Convert.ToString(row["examName"]),
                                examDate = Convert.ToString(row["examDate"]),
                                prizeName = Convert.ToString(row["prizeName"]),
                                prizePhoto = Convert.ToString(row["prizePhoto"]),
                                name = Convert.ToString(row["name"]),
                                contactPerson = Convert.ToString(row["contactPerson"]),
                                contactNo = Convert.ToString(row["contactNo"]),
                                pickupAddress = Convert.ToString(row["address"]),
                                location = Convert.ToString(row["location"]),
                                prizeDistributionDate = Convert.ToString(row["prizeDistributionDate"]),
                                prizeTakenStatus = Convert.ToString(row["prizeTakenStatus"]),
                                prizeTakenTime = Convert.ToString(row["P_Taken_Date"]?.ToString() + " - " + row["P_Taken_Time"]?.ToString()),
                                school = Convert.ToString(row["displaybranchname"]),
                                remarks = Convert.ToString(row["Remarks"])
                            });
                        }
                        objresponse.responseObject = lstPrizeDistribution;
                        objresponse.responseCode = Rcode;
                        objresponse.recordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        objresponse.responseMessage = Rmessage;
                        objresponse.recordCount = 0;
                    }
                }
                else
                {
                    // No table: the procedure's code and message are returned with a null object.
                    objresponse.responseObject = null;
                    objresponse.responseCode = Rcode;
                    objresponse.recordCount = 0;
                    objresponse.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                // Any exception yields code "0" and the exception message.
                objresponse.responseCode = "0";
                objresponse.recordCount = 0;
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }
        public ResponseClass<OTPVerifyBO> ReferPrizeDistributionHistory(PrizeBO objPrizeBO)
        {
            // Referral counterpart of PrizeDistributionHistory. It takes the same branch,
            // app-access and optional date inputs, calls [Refer].[ReferPrizeDistributionHistory],
            // and maps rows with prizeTakenTime and prizeTakenPhoto.
            ResponseClass<OTPVerifyBO> objresponse = new ResponseClass<OTPVerifyBO>();
            try
            {
                Hashtable Setting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "Prize" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);

                objParam.Add("@BranchId", DbType.Int32, objPrizeBO.BranchId, ParameterDirection.Input);
                objParam.Add("@AppAccessId", DbType.Int32, objPrizeBO.AppAccessId, ParameterDirection.Input);

                // The from date must be dd-MM-yyyy when given and is sent as yyyy-MM-dd; null or
                // empty sends DBNull.
                if (!String.IsNullOrEmpty(objPrizeBO.FromDate))
                {
                    DateTime FromDate = DateTime.ParseExact(objPrizeBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParam.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The to date is handled the same way, with no check against the from date.
                if (!String.IsNullOrEmpty(objPrizeBO.ToDate))
                {
                    DateTime ToDate = DateTime.ParseExact(objPrizeBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParam.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[Refer].[ReferPrizeDistributionHistory]",
                    ds,
                    strTables,
                    objParam
                );

                // The outputs are read back before the table checks.
                string Rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                List<OTPVerifyBO> lstPrizeDistribution = new List<OTPVerifyBO>();

                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // prizeOTP is converted without a DBNull guard, so a history row
                            // without it throws and the whole call returns code "0".
                            lstPrizeDistribution.Add(new OTPVerifyBO()
                            {
                                assignId = Convert.ToInt32(row["AssignId"]),
                                distributorId = Convert.ToInt32(row["DistributorId"]),
                                studentName = Convert.ToString(row["studentName"]),
                                studentId = Convert.ToInt32(row["StudentId"]),
                                mobile = Convert.ToString(row["mobileno1"]),
                                fatherName = Convert.ToString(row["fatherName"]),
                                motherName = Convert.ToString(row["motherName"]),
                                className = Convert.ToString(row["className"]),
                                classId = Convert.ToInt32(row["classId"]),
                                sectioName = Convert.ToString(row["sectionName"]),
                                sectionId = Convert.ToInt32(row["sectionId"]),
                                position = Convert.ToString(row["position"]),
                                prizeOTP = Convert.ToInt32(row["prizeOTP"]),
                                examName = Convert.ToString(row["examName"]),
                                examDate = Convert.ToString(row["examDate"]),
                                prizeName = Convert.ToString(row["prizeName"]),
                                prizePhoto = Convert.ToString(row["prizePhoto"]),
                                name = Convert.ToString(row["name"]),
                                contactPerson = Convert.ToString(row["contactPerson"]),
                                contactNo = Convert.ToString(row["contactNo"]),
                                pickupAddress = Convert.ToString(row["address"]),
                                location = Convert.ToString(row["location"]),
                                prizeDistributionDate = Convert.ToString(row["prizeDistributionDate"]),
                                prizeTakenStatus = Convert.ToString(row["prizeTakenStatus"]),
                                prizeTakenTime = Convert.ToString(row["P_Taken_Date"]?.ToString() + " - " + row["P_Taken_Time"]?.ToString()),
                                school = Convert.ToString(row["displaybranchname"]),
                                prizeTakenPhoto = Convert.ToString(row["P_TakenPhoto"]),
                                remarks = Convert.ToString(row["Remarks"])
                            });
                        }
                        objresponse.responseObject = lstPrizeDistribution;
                        objresponse.responseCode = Rcode;
                        objresponse.recordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        objresponse.responseMessage = Rmessage;
                        objresponse.recordCount = 0;
                    }
                }
                else
                {
                    // Missing result set: the procedure's status is passed through with a null
                    // object and a zero count.
                    objresponse.responseObject = null;
                    objresponse.responseCode = Rcode;
                    objresponse.recordCount = 0;
                    objresponse.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                objresponse.responseCode = "0";
                objresponse.recordCount = 0;
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }

        //Refferal Student Details
        public ResponseClass<OTPVerifyBO> GetReferPrizeDetailsForPrizeforStudent(PrizeBO objPrizeBO)
        {
            // Fetches referral prize rows for one student from
            // [Refer].[GetReferPrizeDetailsforPrize] by StudentId. Like
            // GetPrizeDetailsForPrizeforStudent, it turns a DBNull prizeOTP into 0 and includes
            // prizeTakenPhoto.
            ResponseClass<OTPVerifyBO> objresponse = new ResponseClass<OTPVerifyBO>();
            try
            {
                Hashtable Setting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTables = { "Prize" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                // StudentId is the only input besides the two outputs.
                objParam.Add("@StudentId", DbType.Int32, objPrizeBO.StudentId, ParameterDirection.Input);

                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet
                (
                    CommandType.StoredProcedure,
                    "[Refer].[GetReferPrizeDetailsforPrize]",
                    ds,
                    strTables,
                    objParam
                );

                string Rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                List<OTPVerifyBO> lstPrizeDistribution = new List<OTPVerifyBO>();

                // Checks that a table exists before reading Tables[0]; the else branch still
                // reports the procedure's code and message.
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The DBNull check on prizeOTP lets rows without that value load with
                            // 0. Other Int32 columns such as AssignId, classId or sectionId still
                            // throw on DBNull and fail the call.
                            lstPrizeDistribution.Add(new OTPVerifyBO()
                            {
                                assignId = Convert.ToInt32(row["AssignId"]),
                                distributorId = Convert.ToInt32(row["DistributorId"]),
                                studentName = Convert.ToString(row["studentName"]),
                                studentId = Convert.ToInt32(row["StudentId"]),
                                mobile = Convert.ToString(row["mobileno1"]),
                                fatherName = Convert.ToString(row["fatherName"]),
                                motherName = Convert.ToString(row["motherName"]),
                                className = Convert.ToString(row["className"]),
                                classId = Convert.ToInt32(row["classId"]),
                                sectioName = Convert.ToString(row["sectionName"]),
                                sectionId = Convert.ToInt32(row["sectionId"]),
                                position = Convert.ToString(row["position"]),

                                prizeOTP = (System.DBNull.Value == row["prizeOTP"]) ? 0 : Convert.ToInt32(row["prizeOTP"]),

                                examName = Convert.ToString(row["examName"]),
                                examDate = Convert.ToString(row["examDate"]),
                                prizeName = Convert.ToString(row["prizeName"]),
                                prizePhoto = Convert.ToString(row["prizePhoto"]),
                                name = Convert.ToString(row["name"]),
                                contactPerson = Convert.ToString(row["contactPerson"]),
                                contactNo = Convert.ToString(row["contactNo"]),
                                pickupAddress = Convert.ToString(row["address"]),
                                location = Convert.ToString(row["location"]),
                                prizeDistributionDate = Convert.ToString(row["prizeDistributionDate"]),
                                prizeTakenStatus = Convert.ToString(row["prizeTakenStatus"]),
                                prizeTakenTime = Convert.ToString(row["P_Taken_Date"]?.ToString() + " - " + row["P_Taken_Time"]?.ToString()),
                                school = Convert.ToString(row["displaybranchname"]),
                                prizeTakenPhoto = Convert.ToString(row["P_TakenPhoto"]),
                                remarks = Convert.ToString(row["Remarks"])
                            });
                        }
                        // recordCount is the number of rows in the first table.
                        objresponse.responseObject = lstPrizeDistribution;
                        objresponse.responseCode = Rcode;
                        objresponse.recordCount = ds.Tables[0].Rows.Count;
                        objresponse.responseMessage = Rmessage;
                    }
                    else
                    {
                        objresponse.responseMessage = Rmessage;
                        objresponse.recordCount = 0;
                    }
                }
                else
                {
                    // No result set: responseObject is null, the procedure's code and message pass
                    // through, and the count is zero.
                    objresponse.responseObject = null;
                    objresponse.responseCode = Rcode;
                    objresponse.recordCount = 0;
                    objresponse.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                // Exceptions become code "0" with a zero count and the exception message, and the
                // response is returned as usual.
                objresponse.responseCode = "0";
                objresponse.recordCount = 0;
                objresponse.responseMessage = ex.Message;
            }
            return objresponse;
        }
    }
}

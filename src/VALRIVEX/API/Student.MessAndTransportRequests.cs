/*
 * Handles meal and transport requests for students and reads mess and request lists, each method
 * making one round trip to a SQL Server stored procedure. Every method reads the connection string
 * from the "Setting" hashtable in HttpContext.Current.Application and builds its input parameters
 * plus the shared @Rcode and @Rmessage outputs. It then fills a DataSet through
 * CommandExecutor.ExecuteDataSet and copies the output values and the rows of the first table into
 * a ResponseStudent. Rows are mapped only when the data set holds exactly one table. Any
 * exception, whether from a null list, a bad date string or an unconvertible column, is caught and
 * returned as code "0" with the exception message and a null responseObject. None of the methods
 * reads or writes a field of the class, so they can be called in any order.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
  public partial class Student:Common

  {
        /// <summary>
        /// Writes or reads meal requests depending on objStudent.Action, which is compared after
        /// ToLower, so "Insert", "GET" and "GetForStaff" match as well. The rows come back wrapped
        /// in a list holding one Student whose MealList carries every row, and RecordCount is the
        /// row count of the first table. A null Action makes ToLower throw a
        /// NullReferenceException, which the catch turns into code "0".
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStudent AddGetRequestMeal(BusinessLayer.VALRIVEX.BO.Student objStudent)

        {


            try
            {
                Hashtable hshOut = new Hashtable();
              
                // The connection string is read from application state through
                // HttpContext.Current. Outside a web request Current is null, so this line throws
                // and the method answers through the catch with code "0" instead of reaching the
                // database.
                CommandExecutor cmd = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);



                // Builds the table-valued argument for @StudentList, with one row per requested
                // student and a 1-based RowNo in list order. For students with ids 14, 9 and 22
                // the rows are (14,1), (9,2) and (22,3). A null StudentList makes the foreach
                // throw, and the catch answers instead.
                var dt = new DataTable();
                dt.Columns.Add("StudentId");
                dt.Columns.Add("RowNo");
                // j numbers the student rows and r numbers the month rows. Each starts at 1 and
                // rises by one per added row, so the last RowNo of each table equals the length of
                // its list.
                var j = 1;
                var r = 1;
                foreach (var item in objStudent.StudentList)
                {
                    dt.Rows.Add(item.StudentId, j);
                    j = j + 1;
                }

                // Same pattern for @MonthList: each MonthId is paired with its own 1-based RowNo
                // taken from r. An empty MonthList yields a table that has both columns but no
                // rows, and that table is still passed as the structured argument.
                var dt_month = new DataTable();
                dt_month.Columns.Add("MonthId");
                dt_month.Columns.Add("RowNo");
                foreach (var item in objStudent.MonthList)
                {
                    dt_month.Rows.Add(item.MonthId, r);
                    r = r + 1;
                }

                DataSet objDataSet = new DataSet();
                string[] strTableArr = { "StudentMaster" };

                // Each of the three branches below sends the same nine parameter names, so the
                // procedure receives a full set whichever action is chosen. The branches differ
                // only in which values come from the caller and which are DBNull. An Action other
                // than the three handled words sends only @Action and the two outputs.
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                // Insert passes every caller value: BranchId, both lists, CreatedBy, feeid,
                // Status, Attachment, Remarks, and the value returned by
                // CommonMethods.GetIPAddress().
                if (objStudent.Action.ToLower() == "insert")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    objSpParameters.AddSQL("@StudentList", SqlDbType.Structured, dt, ParameterDirection.Input);
                    objSpParameters.AddSQL("@MonthList", SqlDbType.Structured, dt_month, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objStudent.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@feeid", DbType.Int32, objStudent.feeid, ParameterDirection.Input);
                    objSpParameters.Add("@Status", DbType.String, objStudent.Status, ParameterDirection.Input);
                    objSpParameters.Add("@Attachment", DbType.String, objStudent.Attachment, ParameterDirection.Input);
                    objSpParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.Add("@Remarks", DbType.String, objStudent.Remarks, ParameterDirection.Input);

                }
                else if (objStudent.Action.ToLower() == "get")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    objSpParameters.AddSQL("@StudentList", SqlDbType.Structured, dt, ParameterDirection.Input);
                    objSpParameters.AddSQL("@MonthList", SqlDbType.Structured, dt_month, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@feeid", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Attachment", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objStudent.Action.ToLower() == "getforstaff")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    objSpParameters.AddSQL("@StudentList", SqlDbType.Structured, dt, ParameterDirection.Input);
                    objSpParameters.AddSQL("@MonthList", SqlDbType.Structured, dt_month, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objStudent.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@feeid", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Attachment", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);

                }

                // Both outputs are registered after the inputs and read back only after execution.
                // @Rcode starts at 0 as a 16-bit value and @Rmessage starts as an empty string.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure and loads its result into objDataSet, passing strTableArr as
                // the single table name.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[AddGetRequestMeal23Feb2024]", objDataSet, strTableArr, objSpParameters);
                string strStatusCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string strStatusMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.MealList> objMealList = new List<BusinessLayer.VALRIVEX.BO.MealList>();
                if (objDataSet != null)
                {


                    // Rows are mapped only when exactly one table came back, so with zero or two
                    // tables MealList stays empty. With two tables, RecordCount below still
                    // reports the first table's rows, so it can be non-zero while MealList is
                    // empty.
                    if (objDataSet.Tables.Count == 1)
                    {
                        foreach (System.Data.DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // Each row becomes one MealList entry. StudentId goes through
                            // Convert.ToInt32, so a DBNull there throws InvalidCastException and
                            // the whole call ends in the catch. The text columns use
                            // Convert.ToString, which returns an empty string for DBNull instead
                            // of throwing.
                            objMealList.Add(new BusinessLayer.VALRIVEX.BO.MealList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                Date = Convert.ToString(dr["Date"]),
                                Status = Convert.ToString(dr["Status"]),
                                monthvalue = Convert.ToString(dr["monthvalue"]),
                                Attachment = Convert.ToString(dr["Attachment"]),
                                Remarks = Convert.ToString(dr["Remarks"])
                            });
                        }
                    }

                }
                // The response holds a one-element list: a single carrier Student whose MealList
                // holds all the rows, not one Student per row. Callers reach the rows through
                // responseObject[0].MealList.
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student() { MealList = objMealList });
                // RecordCount indexes Tables[0] directly, so if the data set holds no table, this
                // line throws and the catch response replaces the normal one.
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = strStatusCode,
                    responseMessage = strStatusMessage,
                    responseObject = objStudentList,
                    RecordCount=objDataSet.Tables[0].Rows.Count,
                };

            }
            catch (Exception exp)
            {
                StackTrace st = new StackTrace();
                // On any failure the response carries code "0" and the exception text,
                // responseObject is null and RecordCount is left at its default.
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = exp.Message,
                    responseObject = null
                };
            }
            finally
            {
            }

        }
        /// <summary>
        /// AddGetRequestTransport declares a local list with this same name, which hides this
        /// property inside that method. The returned response carries the local list, and this
        /// property is not assigned anywhere in the code here.
        /// </summary>
        public List<BusinessLayer.VALRIVEX.BO.TransportList> objTransportList { get; set; }
        /// <summary>
        /// Follows the same flow as AddGetRequestMeal for transport requests: the same three Action
        /// words, the same numbered student and month tables and the same error handling. The
        /// insert branch sends RouteId where the meal method sends feeid. Rows map to TransportList
        /// entries, which add RouteName, and are wrapped in the TransportList of one carrier
        /// Student.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStudent AddGetRequestTransport(BusinessLayer.VALRIVEX.BO.Student objStudent)

        {


            try
            {
                Hashtable hshOut = new Hashtable();
              
                // As in the meal method, this needs a live HttpContext, and a missing one ends in
                // the catch with code "0".
                CommandExecutor cmd = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);



                // Student and month tables are built exactly as in AddGetRequestMeal, each with
                // its own 1-based RowNo counter, so three students give RowNo 1 to 3 whatever the
                // month count.
                var dt = new DataTable();
                dt.Columns.Add("StudentId");
                dt.Columns.Add("RowNo");
                var j = 1;
                var r = 1;
                foreach (var item in objStudent.StudentList)
                {
                    dt.Rows.Add(item.StudentId, j);
                    j = j + 1;
                }

                var dt_month = new DataTable();
                dt_month.Columns.Add("MonthId");
                dt_month.Columns.Add("RowNo");
                foreach (var item in objStudent.MonthList)
                {
                    dt_month.Rows.Add(item.MonthId, r);
                    r = r + 1;
                }

                DataSet objDataSet = new DataSet();
                string[] strTableArr = { "StudentMaster" };

                // The parameters are added in a different order in each branch, but every branch
                // sends the same nine names: @BranchId, @StudentList, @MonthList, @CreatedBy,
                // @RouteId, @Status, @Attachment, @IPAddress and @Remarks.
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                // Insert takes RouteId, Status, Attachment, Remarks and CreatedBy from the caller
                // alongside both structured lists.
                if (objStudent.Action.ToLower() == "insert")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    objSpParameters.AddSQL("@MonthList", SqlDbType.Structured, dt_month, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objStudent.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@RouteId", DbType.Int32, objStudent.RouteId, ParameterDirection.Input);
                    objSpParameters.Add("@Status", DbType.String, objStudent.Status, ParameterDirection.Input);
                    objSpParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.AddSQL("@StudentList", SqlDbType.Structured, dt, ParameterDirection.Input);
                    objSpParameters.Add("@Attachment", DbType.String, objStudent.Attachment, ParameterDirection.Input);
                    objSpParameters.Add("@Remarks", DbType.String, objStudent.Remarks, ParameterDirection.Input);

                }
                else if (objStudent.Action.ToLower() == "get")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    objSpParameters.AddSQL("@StudentList", SqlDbType.Structured, dt, ParameterDirection.Input);
                    objSpParameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.AddSQL("@MonthList", SqlDbType.Structured, dt_month, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@RouteId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);                 
                    objSpParameters.Add("@Attachment", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                
                }
                else if (objStudent.Action.ToLower() == "getforstaff")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    objSpParameters.AddSQL("@StudentList", SqlDbType.Structured, dt, ParameterDirection.Input);
                    objSpParameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.AddSQL("@MonthList", SqlDbType.Structured, dt_month, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objStudent.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@RouteId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Attachment", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Same call shape as the meal method, but it runs the transport procedure with the
                // same single table name.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[AddGetRequestTransport2]", objDataSet, strTableArr, objSpParameters);
                string strStatusCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string strStatusMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // This local list receives the rows and becomes part of the response. The class
                // property of the same name is not touched.
                List<BusinessLayer.VALRIVEX.BO.TransportList> objTransportList = new List<BusinessLayer.VALRIVEX.BO.TransportList>();
                if (objDataSet != null)
                {


                    // As with meals, rows are mapped only for exactly one result table, while
                    // RecordCount below still reads Tables[0].
                    if (objDataSet.Tables.Count == 1)
                    {
                        foreach (System.Data.DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // StudentId is converted with Convert.ToInt32 and throws on DBNull.
                            // The other fields, including RouteName, are text read through
                            // Convert.ToString.
                            objTransportList.Add(new BusinessLayer.VALRIVEX.BO.TransportList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                Date = Convert.ToString(dr["Date"]),
                                Status = Convert.ToString(dr["Status"]),
                                monthvalue = Convert.ToString(dr["monthvalue"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                                Attachment = Convert.ToString(dr["Attachment"]),


                            });
                        }
                    }

                }
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // One carrier Student holds the whole TransportList, so responseObject always has
                // one element when no exception occurs.
                objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student() { TransportList = objTransportList });
               
                // Tables[0] is indexed here even when the mapping above was skipped, so a data set
                // with no table throws and the caller receives the catch response.
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = strStatusCode,
                    responseMessage = strStatusMessage,
                    responseObject = objStudentList,
                    RecordCount=objDataSet.Tables[0].Rows.Count,
                 };

            }
            catch (Exception exp)
            {
                // The failure response mirrors the meal method: code "0", the exception message
                // and a null responseObject.
                StackTrace st = new StackTrace();
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = exp.Message,
                    responseObject = null
                };
            }
            finally
            {
            }

        }
        /// <summary>
        /// Returns full student records for the given Action, ClassId, SectionId, BranchId and
        /// StudentId, with one Student per result row. Unlike the request methods, it sets no
        /// RecordCount and builds no structured parameters.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStudent GetStudentListForMess(BusinessLayer.VALRIVEX.BO.Student objStudent)

        {


            try
            {
                Hashtable hshOut = new Hashtable();
              
                CommandExecutor cmd = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] strTableArr = { "StudentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // All five inputs are passed exactly as the caller set them. None is replaced with
                // DBNull here, unlike the read branches of the request methods.
                objSpParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);


                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Mess.SP_GETStudentListForMess", objDataSet, strTableArr, objSpParameters);
                string strStatusCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string strStatusMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (objDataSet != null)
                {
                    

                    if (objDataSet.Tables.Count == 1)
                    {
                        // Several fields read columns with different names: StudentId from
                        // StudentMasterId, State from StateName, StateId from StateMasterId,
                        // CountryId from CountryMasterId, ClassName and ClassId from
                        // ClassMasterName and ClassMasterId, AdmissionNo from AdmissionNumber,
                        // BankAccountNo from ParentsAccountNumber and FeeGroupName from FeeGroup.
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // DOB, anniversaryDate and AdmissionDate become null for DBNull and
                            // are otherwise formatted as dd-MM-yyyy, so a DOB of 5 March 2010 is
                            // returned as "05-03-2010". FeeGroupId and ACID fall back to 0 on
                            // DBNull. Every other Convert.ToInt32 column, such as GenderId, CityId
                            // or TransportId, throws on DBNull and sends the whole call to the
                            // catch.
                            objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                            {
                                StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                CityName = Convert.ToString(dr["CityName"]),
                                CityId = Convert.ToInt32(dr["CityId"]),
                                State = Convert.ToString(dr["StateName"]),
                                StateId = Convert.ToInt32(dr["StateMasterId"]),
                                CountryName = Convert.ToString(dr["CountryName"]),
                                CountryId = Convert.ToInt32(dr["CountryMasterId"]),
                                Pincode = Convert.ToString(dr["Pincode"]),
                                DOB = dr["DOB"] == DBNull.Value || dr["DOB"] == null ? (string)null : Convert.ToDateTime(dr["DOB"]).ToString("dd-MM-yyyy"),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                LandlineNo = Convert.ToString(dr["LandlineNo"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                SubjectList = Convert.ToString(dr["ClassSubjectList"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                HaveAppacces = Convert.ToInt32(dr["HaveAppacces"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Section = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                BankAccountNo = Convert.ToString(dr["ParentsAccountNumber"]),
                                AnniversaryDate = dr["anniversaryDate"] == DBNull.Value || dr["anniversaryDate"] == null ? (string)null : Convert.ToDateTime(dr["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                AdmissionDate = dr["AdmissionDate"] == DBNull.Value || dr["AdmissionDate"] == null ? (string)null : Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy"),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                TransportId = Convert.ToInt32(dr["TransportId"]),
                                TransportName = Convert.ToString(dr["TransportName"]),
                                TerminalId = Convert.ToInt32(dr["TerminalId"]),
                                TerminalName = Convert.ToString(dr["TerminalName"]),
                                FatherJobName = Convert.ToString(dr["FatherJobName"]),
                                FatherMaxQualificationName = Convert.ToString(dr["FatherMaxQualificationName"]),
                                MotherJobName = Convert.ToString(dr["MotherJobName"]),
                                MotherMaxQualificationName = Convert.ToString(dr["MotherMaxQualificationName"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                FeeGroupId = dr["FeeGroupId"] == DBNull.Value || dr["FeeGroupId"] == null ? 0 : Convert.ToInt32(dr["FeeGroupId"].ToString()),
                                FeeGroupName = Convert.ToString(dr["FeeGroup"]),
                                FatherAadharNo = Convert.ToString(dr["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(dr["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(dr["FamilyIdNo"]),
                                ACID = dr["ACID"] == DBNull.Value || dr["ACID"] == null ? 0 : Convert.ToInt32(dr["ACID"].ToString()),
                                HouseName = Convert.ToString(dr["HouseName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                StudentType = Convert.ToString(dr["StudentType"]),
                                SRNNo = Convert.ToString(dr["SRNNo"]),
                                SubCategory = Convert.ToString(dr["SubCategory"]),
                                AppDownload = Convert.ToString(dr["AppDownload"]),
                                CbseRegNo = Convert.ToString(dr["CbseRegNo"]),
                                CbseRegNo2 = Convert.ToString(dr["CbseRegNo2"]),
                            });
                        }
                    }

                }
                // No RecordCount is set, and a result without exactly one table gives an empty
                // list with the procedure's codes rather than an exception.
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = strStatusCode,
                    responseMessage = strStatusMessage,
                    responseObject = objStudentList
                };

            }
            catch (Exception exp)
            {
                // Failures, including a failed conversion in any mapped row, return code "0" and
                // the exception message, and no partial list is returned.
                StackTrace st = new StackTrace();
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = exp.Message,
                    responseObject = null
                };
            }
            finally
            {
            }

        }
        /// <summary>
        /// Passes BranchId and MessId to Mess.GETStudentStrenth and returns one Student per row
        /// carrying MessId, MessName and the Total, Male and Female counts.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStudent GetMessStudentStrength(BusinessLayer.VALRIVEX.BO.Student objStudent)

        {


            try
            {
                Hashtable hshOut = new Hashtable();
              
                CommandExecutor cmd = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] strTableArr = { "StudentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@MessId", DbType.Int32, objStudent.MessId, ParameterDirection.Input);
                


                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GETStudentStrenth", objDataSet, strTableArr, objSpParameters);
                string strStatusCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string strStatusMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (objDataSet != null)
                {


                    if (objDataSet.Tables.Count == 1)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // Strength takes the Total column, and all three counts are kept as
                            // text through Convert.ToString. MessId is converted to an integer and
                            // throws on DBNull.
                            objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                            {
                                MessId = Convert.ToInt32(dr["MessId"]),
                                MessName = Convert.ToString(dr["MessName"]),
                                Strength = Convert.ToString(dr["Total"]),
                                Male = Convert.ToString(dr["Male"]),
                                Female = Convert.ToString(dr["Female"]),
                               
                            });
                        }
                    }

                }
                // Like the mess student list, this sets no RecordCount, so an empty list comes
                // back when the table count is not one.
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = strStatusCode,
                    responseMessage = strStatusMessage,
                    responseObject = objStudentList
                };

            }
            catch (Exception exp)
            {
                StackTrace st = new StackTrace();
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = exp.Message,
                    responseObject = null
                };
            }
            finally
            {
            }

        }
        /// <summary>
        /// Lists every request for one branch. Only BranchId goes in, and each row of the first
        /// table becomes one Student carrying request, student, class, status, month, date, route
        /// and attachment text.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStudent getStudentRequestAll(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {


            try
            {
                Hashtable hshOut = new Hashtable();
               
                CommandExecutor cmd = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                // The table name here differs from the "StudentMaster" name used by the methods
                // above.
                string[] strTableArr = { "StudentRequestList" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);



                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[getRequestAll]", objDataSet, strTableArr, objSpParameters);
                string strStatusCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string strStatusMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (objDataSet != null)
                {


                    if (objDataSet.Tables.Count == 1)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // ClassName reads ClassMasterName, and the month goes into Monthvalue
                            // with a capital M, a different member from the monthvalue used on
                            // MealList and TransportList entries.
                            objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                            {
                                Request = Convert.ToString(dr["Request"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                StaffName= Convert.ToString(dr["StaffName"]),
                                Status = Convert.ToString(dr["Status"]),
                                Monthvalue = Convert.ToString(dr["Monthvalue"]),
                                Date = Convert.ToString(dr["Date"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                                Attachment = Convert.ToString(dr["Attachment"]),
                           
                            });
                        }
                    }

                }
                // RecordCount is taken from Tables[0] even when the mapping was skipped because
                // the table count was not one, and a data set with no table throws here and ends
                // in the catch.
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = strStatusCode,
                    responseMessage = strStatusMessage,
                    RecordCount = objDataSet.Tables[0].Rows.Count,
                    responseObject = objStudentList

                };

            }
            catch (Exception exp)
            {
                // The error response carries code "0" and the exception message, and RecordCount
                // stays at its default.
                StackTrace st = new StackTrace();
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = exp.Message,
                    responseObject = null
                };
            }
            finally
            {
            }

        }
        /// <summary>
        /// Returns the same request list as getStudentRequestAll, narrowed by Action, an optional
        /// date range, ClassId and SectionId, and adds RequestFor and ActionDate to each row. It
        /// sets no RecordCount.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStudent getStudentRequestWithDatewise(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {


            try
            {
                Hashtable hshOut = new Hashtable();
               
                CommandExecutor cmd = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();
                string[] strTableArr = { "StudentRequestList" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // FromDate must match dd-MM-yyyy exactly, so "05-03-2024" is sent as the string
                // "2024-03-05". Other shapes, such as "5-3-2024" or "2024-03-05", make ParseExact
                // throw FormatException, which the catch reports as code "0". A null or empty
                // value sends DBNull.
                if (!string.IsNullOrEmpty(objStudent.FromDate))
                {
                    var payment = DateTime.ParseExact(objStudent.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@FromDate", DbType.String, payment.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // ToDate follows the same rule on its own, so one date can be supplied without the
                // other and each is converted or nulled independently.
                if (!string.IsNullOrEmpty(objStudent.ToDate))
                {
                    var payment = DateTime.ParseExact(objStudent.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@ToDate", DbType.String, payment.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }


                // ClassId and SectionId go in as given, with no DBNull substitution.
                objSpParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[getStudentRequestWithDatewise]", objDataSet, strTableArr, objSpParameters);
                string strStatusCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string strStatusMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (objDataSet != null)
                {


                    if (objDataSet.Tables.Count == 1)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // Adds RequestFor and ActionDate to the fields mapped in
                            // getStudentRequestAll, and both are kept as text from
                            // Convert.ToString.
                            objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                            {
                                Request = Convert.ToString(dr["Request"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                Status = Convert.ToString(dr["Status"]),
                                Monthvalue = Convert.ToString(dr["Monthvalue"]),
                                Date = Convert.ToString(dr["Date"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                                Attachment = Convert.ToString(dr["Attachment"]),
                                RequestFor = Convert.ToString(dr["RequestFor"]),
                                ActionDate=Convert.ToString(dr["ActionDate"])

                            });
                        }
                    }

                }
                // Because no RecordCount is read here, a data set without tables ends in an empty
                // list with the procedure's codes rather than an exception.
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = strStatusCode,
                    responseMessage = strStatusMessage,
                    responseObject = objStudentList
                };

            }
            catch (Exception exp)
            {
                // A bad date string, a failed conversion or a database error all end here with
                // code "0" and the exception message.
                StackTrace st = new StackTrace();
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = exp.Message,
                    responseObject = null
                };
            }
            finally
            {
            }

        }
    }
}

using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Web.UI.WebControls;
using System.Data;
using System.Web;
using System.Diagnostics;
using dal;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// None of the methods shown write to fields between calls; each builds its own executor,
    /// parameters and result lists, so the shared instance from _getInstance and a new instance
    /// behave the same for these calls.
    /// </summary>
    public class Circular
    {
        /// <summary>
        /// A single lazily created instance is shared by every caller of _getInstance.
        /// </summary>
        static Circular objectCircular;
        /// <summary>
        /// The first read creates the instance, and every later read returns that same object for
        /// as long as the static field lives.
        /// </summary>
        public static Circular _getInstance
        {
            get
            {
                if (objectCircular == null)
                {
                    objectCircular = new Circular();
                }
                return Circular.objectCircular;
            }
        }

        /// <summary>
        /// Not filled by the list-returning calls, which build their own lists on each call.
        /// </summary>
        public List<CircularList> objCircularList { get; set; }
        /// <summary>
        /// Not filled by the bus-list calls, which build their own lists on each call.
        /// </summary>
        public List<BusList> objBusList { get; set; }



        /// <summary>
        /// Returns the students of a branch, optionally narrowed by class, section and subject.
        /// returnStudentRecord sends any id of 0 or less to the procedure as NULL, so a CircularBO
        /// with only BranchId set brings no class, section or subject filter from this side.
        /// </summary>
        public ResponseCircularBO GetCirculareList(CircularBO objCircularBo)
        {
            ResponseCircularBO objResInnerClass = new ResponseCircularBO();
            try
            {
                // The ids are wrapped as int? only to match the helper's signature, so they are
                // never null here, and the helper's greater-than-zero test alone decides between
                // sending the value and sending NULL.
                int? branchId = new int?(objCircularBo.BranchId);
                int? classId = new int?(objCircularBo.ClassId);
                int? sectionId = new int?(objCircularBo.SectionId);
                int? subjectId = new int?(objCircularBo.SubjectId);
                DataSet dataSet = new DataSet();
                // An empty class list leaves the @ClassIdList table-valued parameter with no rows,
                // so only the single ClassId, SectionId and SubjectId values filter from this
                // side.
                dataSet = this.returnStudentRecord(branchId, classId, sectionId, "", subjectId);

                List<CircularList> objCircularList = new List<CircularList>();
                string responseCode = "";
                string responseMessage = "";
                // The status comes from the extra table that returnStudentRecord appends after the
                // procedure's results, so it is at index 1 only when the procedure returned
                // exactly one table. If the procedure returned none, Tables[1] does not exist, the
                // lookup throws, and the catch reports code "0".
                responseCode = dataSet.Tables[1].Rows[0]["Rcode"].ToString();
                responseMessage = dataSet.Tables[1].Rows[0]["Rmessage"].ToString();

                if (dataSet != null)
                {
                    // responseCode, RecordCount and responseObject are all assigned only on this
                    // branch, which copies the procedure's outcome and the mapped rows.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            // Convert.ToString turns a database NULL into an empty string, but
                            // Convert.ToInt32 throws on NULL, so a NULL StudentId, ClassId,
                            // SectionId or RollNo aborts the whole list and the response becomes
                            // code "0". DataRow lookup by column name ignores letter case, so
                            // "usedApp" matches however the procedure capitalises that column.
                            objCircularList.Add(new CircularList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]) ,
                                FatherName=Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                UsedApp = Convert.ToString(dr["usedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo= Convert.ToInt32(dr["RollNo"]),
                                EnrollmentNo= Convert.ToString(dr["EnrollmentNo"]),
                                AdmissionNumber= Convert.ToString(dr["AdmissionNumber"])
                            });
                        }

                        // The list is wrapped in a one-element List<CircularBO>, so a client finds
                        // the students at responseObject[0].NewCircularList.
                        List<CircularBO> bOList = new List<CircularBO>();
                        bOList.Add(new CircularBO()
                        {
                            NewCircularList = objCircularList
                        });
                        objResInnerClass.responseCode = responseCode;
                        // RecordCount is the raw row count, which equals the list length because
                        // every row becomes exactly one item.
                        objResInnerClass.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResInnerClass.responseObject = bOList;
                        objResInnerClass.responseMessage = responseMessage;
                    }
                    else
                    {
                        // With no rows the procedure's message is passed on with a count of 0,
                        // while responseCode is not assigned and responseObject is not set.
                        objResInnerClass.responseMessage = responseMessage;
                        objResInnerClass.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here, including a database error, a missing status table or a
                // NULL in an integer column, and the caller receives code "0" with the exception
                // text instead of an exception.
                objResInnerClass.responseCode = "0";
                objResInnerClass.RecordCount = 0;
                objResInnerClass.responseMessage = ex.Message;
            }

            return objResInnerClass;
        }

        /// <summary>
        /// Follows the same flow and row mapping as GetCirculareList, but the students come from
        /// the staff-based procedure through returnStudentRecordByStaffId, which adds StaffId and
        /// AdmissionStatus as filters and sends no class list.
        /// </summary>
        public ResponseCircularBO GetCirculareListForHostelByStaffId(CircularBO objCircularBo)
        {
            ResponseCircularBO objResInnerClass = new ResponseCircularBO();
            try
            {
                int? branchId = new int?(objCircularBo.BranchId);
                int? classId = new int?(objCircularBo.ClassId);
                int? sectionId = new int?(objCircularBo.SectionId);
                int? subjectId = new int?(objCircularBo.SubjectId);
                int? staffId = new int?(objCircularBo.StaffId);
                // AdmissionStatus is passed through unchanged as @Adm, so a null or empty value
                // reaches the procedure as given; only the integer class, section and subject ids
                // get the 0-to-NULL treatment.
                string admissionStatus= objCircularBo.AdmissionStatus;
                DataSet dataSet = new DataSet();
                dataSet = this.returnStudentRecordByStaffId(branchId, classId, sectionId, subjectId, staffId, admissionStatus);

                List<CircularList> objCircularList = new List<CircularList>();
                string responseCode = "";
                string responseMessage = "";
                // Tables[1] is the status table appended by returnStudentRecordByStaffId, so the
                // same one-result-table condition as in GetCirculareList applies.
                responseCode = dataSet.Tables[1].Rows[0]["Rcode"].ToString();
                responseMessage = dataSet.Tables[1].Rows[0]["Rmessage"].ToString();

                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            // The row mapping is field for field the one in GetCirculareList, with
                            // the same throwing on NULL integer cells.
                            objCircularList.Add(new CircularList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                UsedApp = Convert.ToString(dr["usedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"])
                            });
                        }

                        List<CircularBO> bOList = new List<CircularBO>();
                        bOList.Add(new CircularBO()
                        {
                            NewCircularList = objCircularList
                        });
                        objResInnerClass.responseCode = responseCode;
                        objResInnerClass.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResInnerClass.responseObject = bOList;
                        objResInnerClass.responseMessage = responseMessage;
                    }
                    else
                    {
                        // Without rows only the message and a zero count are set, as in
                        // GetCirculareList.
                        objResInnerClass.responseMessage = responseMessage;
                        objResInnerClass.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions become code "0" with the exception text and a count of 0.
                objResInnerClass.responseCode = "0";
                objResInnerClass.RecordCount = 0;
                objResInnerClass.responseMessage = ex.Message;
            }

            return objResInnerClass;
        }

        /// <summary>
        /// Works like GetCirculareList with FeeGroupId as an extra filter; the schedule helper
        /// calls a different procedure and sends a FeeGroupId of 0 or less as NULL.
        /// </summary>
        public ResponseCircularBO GetCirculareListForSchedule(CircularBO objCircularBo)
        {
            ResponseCircularBO objResInnerClass = new ResponseCircularBO();
            try
            {
                int? branchId = new int?(objCircularBo.BranchId);
                int? classId = new int?(objCircularBo.ClassId);
                int? sectionId = new int?(objCircularBo.SectionId);
                int? subjectId = new int?(objCircularBo.SubjectId);
                int? feeGroupId = new int?(objCircularBo.FeeGroupId); ;
                DataSet dataSet = new DataSet();
                // As in GetCirculareList the class list is empty, so @ClassIdList goes out with no
                // rows.
                dataSet = this.returnStudentRecordForSchedule(branchId, classId, sectionId, "", subjectId,feeGroupId);

                List<CircularList> objCircularList = new List<CircularList>();
                string responseCode = "";
                string responseMessage = "";
                // The status row is the one appended by returnStudentRecordForSchedule after the
                // procedure's results.
                responseCode = dataSet.Tables[1].Rows[0]["Rcode"].ToString();
                responseMessage = dataSet.Tables[1].Rows[0]["Rmessage"].ToString();

                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            objCircularList.Add(new CircularList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                UsedApp = Convert.ToString(dr["usedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"])
                            });
                        }

                        List<CircularBO> bOList = new List<CircularBO>();
                        bOList.Add(new CircularBO()
                        {
                            NewCircularList = objCircularList
                        });
                        objResInnerClass.responseCode = responseCode;
                        objResInnerClass.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResInnerClass.responseObject = bOList;
                        objResInnerClass.responseMessage = responseMessage;
                    }
                    else
                    {
                        // Without rows the procedure's message is kept and responseCode is left
                        // unassigned.
                        objResInnerClass.responseMessage = responseMessage;
                        objResInnerClass.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                objResInnerClass.responseCode = "0";
                objResInnerClass.RecordCount = 0;
                objResInnerClass.responseMessage = ex.Message;
            }

            return objResInnerClass;
        }
        /// <summary>
        /// Lists the students on one route of a branch. Unlike the class-based lookups, BranchId
        /// and RouteId are passed to the procedure as they are, so a RouteId of 0 is sent as 0
        /// rather than NULL.
        /// </summary>
        public ResponseCircularBO GetStudentListByRouteId(CircularBO objCircularBo)
        {
            ResponseCircularBO objResInnerClass = new ResponseCircularBO();
            try
            {
                int? branchId = new int?(objCircularBo.BranchId);
                int? routeId = new int?(objCircularBo.RouteId);
                  
                DataSet dataSet = new DataSet();
                // The helper appends the status table, so the Tables[1] reads below follow the
                // same rule as in GetCirculareList.
                dataSet = this.returnStudentRecordByRouteId(branchId, routeId);

                List<CircularList> objCircularList = new List<CircularList>();
                string responseCode = "";
                string responseMessage = "";
                // If the route procedure returns no result table, this index is missing and the
                // catch reports code "0".
                responseCode = dataSet.Tables[1].Rows[0]["Rcode"].ToString();
                responseMessage = dataSet.Tables[1].Rows[0]["Rmessage"].ToString();

                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            objCircularList.Add(new CircularList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                UsedApp = Convert.ToString(dr["usedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"])
                            });
                        }

                        List<CircularBO> bOList = new List<CircularBO>();
                        bOList.Add(new CircularBO()
                        {
                            NewCircularList = objCircularList
                        });
                        objResInnerClass.responseCode = responseCode;
                        objResInnerClass.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResInnerClass.responseObject = bOList;
                        objResInnerClass.responseMessage = responseMessage;
                    }
                    else
                    {
                        objResInnerClass.responseMessage = responseMessage;
                        objResInnerClass.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                objResInnerClass.responseCode = "0";
                objResInnerClass.RecordCount = 0;
                objResInnerClass.responseMessage = ex.Message;
            }

            return objResInnerClass;
        }

        /// <summary>
        /// Runs PTCSMS.GetStudentListForNotification directly instead of through a
        /// returnStudentRecord helper, so the status is read straight from the output parameters
        /// and no status table is appended. The procedure receives only BranchId and studentidList.
        /// </summary>
        public ResponseCircularBO GetStudentListForNotification(CircularBO objCircularBo)
        {
            ResponseCircularBO objResInnerClass = new ResponseCircularBO();
            try
            {
                // HttpContext.Current is set only while an ASP.NET request is being handled, so
                // this path, like every database path here, needs an active request and an
                // application-state entry "Setting" holding "ConnectionString".
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionStr = (string)settings["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(connectionStr, true);
                string[] tableNames = new string[]
                {"Student Master"};
                int? branchId = new int?(objCircularBo.BranchId);
                int? TransportShiftRouteRelationId = new int?(objCircularBo.TransportShiftRouteRelationId);
                DataSet dataSet = new DataSet();

                List<CircularList> objCircularList = new List<CircularList>();
                string responseCode = "";
                string responseMessage = "";

                SpParameters prms = new SpParameters(RdbmsType.SqlServer);
                prms.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                // studentidList goes out as one string parameter; this code does not split it into
                // separate ids.
                prms.Add("@studentidList", DbType.String, objCircularBo.studentidList, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                ce.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetStudentListForNotification", dataSet, tableNames, prms);

                // Output values can be read only after ExecuteDataSet returns, and
                // Convert.ToString turns a null or DBNull output into an empty string.
                responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));

                // Tables[0] is the procedure's first result table; if the procedure returns no
                // table, this indexing throws and the catch reports code "0".
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            objCircularList.Add(new CircularList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                UsedApp = Convert.ToString(dr["usedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"])
                            });
                        }

                        List<CircularBO> bOList = new List<CircularBO>();
                        bOList.Add(new CircularBO()
                        {
                            NewCircularList = objCircularList
                        });
                        // Here the code and message come from the output parameters rather than
                        // from an appended table.
                        objResInnerClass.responseCode = responseCode;
                        objResInnerClass.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResInnerClass.responseObject = bOList;
                        objResInnerClass.responseMessage = responseMessage;
                    }
                    else
                    {
                        objResInnerClass.responseMessage = responseMessage;
                        objResInnerClass.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                objResInnerClass.responseCode = "0";
                objResInnerClass.RecordCount = 0;
                objResInnerClass.responseMessage = ex.Message;
            }

            return objResInnerClass;
        }

        /// <summary>
        /// Lists the students for one TransportShiftRouteRelationId, which is passed unchanged as
        /// in the route lookup; otherwise it follows GetCirculareList step for step.
        /// </summary>
        public ResponseCircularBO GetStudentListByRoundId(CircularBO objCircularBo)
        {
            ResponseCircularBO objResInnerClass = new ResponseCircularBO();
            try
            {
                int? branchId = new int?(objCircularBo.BranchId);
                int? TransportShiftRouteRelationId = new int?(objCircularBo.TransportShiftRouteRelationId);
      
                DataSet dataSet = new DataSet();
                // returnStudentRecordByRoundId appends the Rcode/Rmessage table, which is read at
                // index 1 below.
                dataSet = this.returnStudentRecordByRoundId(branchId, TransportShiftRouteRelationId);

                List<CircularList> objCircularList = new List<CircularList>();
                string responseCode = "";
                string responseMessage = "";
                responseCode = dataSet.Tables[1].Rows[0]["Rcode"].ToString();
                responseMessage = dataSet.Tables[1].Rows[0]["Rmessage"].ToString();

                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            objCircularList.Add(new CircularList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                UsedApp = Convert.ToString(dr["usedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"])
                            });
                        }

                        List<CircularBO> bOList = new List<CircularBO>();
                        bOList.Add(new CircularBO()
                        {
                            NewCircularList = objCircularList
                        });
                        objResInnerClass.responseCode = responseCode;
                        objResInnerClass.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResInnerClass.responseObject = bOList;
                        objResInnerClass.responseMessage = responseMessage;
                    }
                    else
                    {
                        objResInnerClass.responseMessage = responseMessage;
                        objResInnerClass.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                objResInnerClass.responseCode = "0";
                objResInnerClass.RecordCount = 0;
                objResInnerClass.responseMessage = ex.Message;
            }

            return objResInnerClass;
        }


        /// <summary>
        /// Runs PTCSMS.getStudentlistForCircular and returns the procedure's result tables with a
        /// status table appended. classList is a comma-separated id string that becomes a
        /// one-column table-valued parameter: GetCirculareList passes an empty string, and
        /// SaveCircular passes ClassIdList in classid mode.
        /// </summary>
        private DataSet returnStudentRecord(int? branchId,int? classId,int? sectionId,string classList,int? subjectId)
        {
            DataTable dtClassIds = new DataTable();
            // The single classId column has no type set, so it holds strings; SQL Server matches
            // table-valued parameter columns by position, so this table's column count has to fit
            // the table type the parameter expects.
            dtClassIds.Columns.Add("classId");

            // Only the empty string skips the split, so a null classList reaches Split and throws.
            // Split on ',' keeps spaces and empty entries: for example, "3, 7," gives the rows
            // "3", " 7" and "".
            if (classList != string.Empty)
            {
                string[] classids = classList.Split(',');

                for (int i = 0; i < classids.Length; i++)
                {
                    dtClassIds.Rows.Add(classids[i]);
                }
            }

            Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
            string connectionStr = (string)settings["ConnectionString"];
            CommandExecutor ce = new CommandExecutor(connectionStr, true);
            DataSet dataSet = new DataSet();
            string[] tableNames = new string[]
            {"Student Master"};

            SpParameters prms = new SpParameters(RdbmsType.SqlServer);

            // A greater-than test on an int? is false for null as well as for 0 and negative
            // values, so each of those goes out as DBNull. For example, classId 5 sends 5 and
            // classId 0 sends NULL.
            if (classId > 0)
            {
                prms.Add("@ClassId", DbType.Int32, classId, ParameterDirection.Input);
            }
            else
            {
                prms.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
            }
            if (sectionId > 0)
            {
                prms.Add("@SectionId", DbType.Int32, sectionId, ParameterDirection.Input);
            }
            else
            {
                prms.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
            }
            // SubjectId follows the same rule, so a subject of 0 sends NULL, which is the value
            // SaveCircular passes whenever the BO has no subject.
            if (subjectId > 0)
            {
                prms.Add("@SubjectId", DbType.Int32, subjectId, ParameterDirection.Input);
            }
            else
            {
                prms.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
            }
            
            // BranchId gets no such check, so a null or 0 branch is sent as given.
            prms.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
            // @ActionResult always goes out as an empty string from this helper.
            prms.Add("@ActionResult", DbType.String, "", ParameterDirection.Input);

            prms.AddSQL("@ClassIdList", SqlDbType.Structured, dtClassIds, ParameterDirection.Input);
            prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
            ce.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.getStudentlistForCircular", dataSet, tableNames, prms);

            // Copying the outputs into a table lets the single DataSet return value carry both the
            // rows and the status.
            string rcode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
            string rmessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));

            // The status table has untyped Rcode and Rmessage columns and exactly one row; because
            // it is added last, its index equals the number of tables the procedure returned.
            DataTable dt = new DataTable();
            dt.Columns.Add("Rcode");
            dt.Columns.Add("Rmessage");
            dt.Rows.Add(rcode, rmessage);
            dataSet.Tables.Add(dt);

            return dataSet;
        }

        private DataSet returnStudentRecordByStaffId(int? branchId, int? classId, int? sectionId , int? subjectId,int? staffId,string admissionStatus)
        {
            Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
            string connectionStr = (string)settings["ConnectionString"];
            CommandExecutor ce = new CommandExecutor(connectionStr, true);
            DataSet dataSet = new DataSet();
            string[] tableNames = new string[]
            {"Student Master"};

            SpParameters prms = new SpParameters(RdbmsType.SqlServer);

            if (classId > 0)
            {
                prms.Add("@ClassId", DbType.Int32, classId, ParameterDirection.Input);
            }
            else
            {
                prms.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
            }
            if (sectionId > 0)
            {
                prms.Add("@SectionId", DbType.Int32, sectionId, ParameterDirection.Input);
            }
            else
            {
                prms.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
            }
            if (subjectId > 0)
            {
                prms.Add("@SubjectId", DbType.Int32, subjectId, ParameterDirection.Input);
            }
            else
            {
                prms.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
            }


            // The admission status is sent exactly as received, including null.
            prms.Add("@Adm", DbType.String, admissionStatus, ParameterDirection.Input);

            prms.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
            prms.Add("@StaffId",DbType.Int32,staffId, ParameterDirection.Input);


            prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
            ce.ExecuteDataSet(CommandType.StoredProcedure, "[PTCSMS].[getStudentlistForCircularBySTaffId]", dataSet, tableNames, prms);

            // The outputs are read after execution and stored in the same appended one-row table
            // as in returnStudentRecord.
            string rcode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
            string rmessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));

            DataTable dt = new DataTable();
            dt.Columns.Add("Rcode");
            dt.Columns.Add("Rmessage");
            dt.Rows.Add(rcode, rmessage);
            dataSet.Tables.Add(dt);

            return dataSet;
        }


        private DataSet returnStudentRecordForSchedule(int? branchId, int? classId, int? sectionId, string classList, int? subjectId,int? feeGroupId)
        {
            DataTable dtClassIds = new DataTable();
            dtClassIds.Columns.Add("classId");

            // A non-empty list is split on commas without trimming, exactly as in
            // returnStudentRecord.
            if (classList != string.Empty)
            {
                string[] classids = classList.Split(',');

                for (int i = 0; i < classids.Length; i++)
                {
                    dtClassIds.Rows.Add(classids[i]);
                }
            }

            Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
            string connectionStr = (string)settings["ConnectionString"];
            CommandExecutor ce = new CommandExecutor(connectionStr, true);
            DataSet dataSet = new DataSet();
            string[] tableNames = new string[]
            {"Student Master"};

            SpParameters prms = new SpParameters(RdbmsType.SqlServer);

            if (classId > 0)
            {
                prms.Add("@ClassId", DbType.Int32, classId, ParameterDirection.Input);
            }
            else
            {
                prms.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
            }
            if (sectionId > 0)
            {
                prms.Add("@SectionId", DbType.Int32, sectionId, ParameterDirection.Input);
            }
            else
            {
                prms.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
            }
            if (subjectId > 0)
            {
                prms.Add("@SubjectId", DbType.Int32, subjectId, ParameterDirection.Input);
            }
            else
            {
                prms.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
            }
            // FeeGroupId follows the same rule as the other ids, so null, 0 or a negative value
            // becomes NULL.
            if (feeGroupId > 0)
            {
                prms.Add("@FeeGroupId", DbType.Int32, feeGroupId, ParameterDirection.Input);
            }
            else
            {
                prms.Add("@FeeGroupId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
            }
            prms.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
            prms.Add("@ActionResult", DbType.String, "", ParameterDirection.Input);

            prms.AddSQL("@ClassIdList", SqlDbType.Structured, dtClassIds, ParameterDirection.Input);
            prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
            ce.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.getStudentlistForScheduleCircular", dataSet, tableNames, prms);

            string rcode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
            string rmessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));

            // The appended status table is what GetCirculareListForSchedule reads at index 1.
            DataTable dt = new DataTable();
            dt.Columns.Add("Rcode");
            dt.Columns.Add("Rmessage");
            dt.Rows.Add(rcode, rmessage);
            dataSet.Tables.Add(dt);

            return dataSet;
        }

        /// <summary>
        /// Passes two ids to PTCSMS.getStudentlistForRound without any greater-than-zero check,
        /// then appends the same status table as the other helpers.
        /// </summary>
        private DataSet returnStudentRecordByRoundId( int ? branchId, int ? TransportShiftRouteRelationId)
        {
            Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
            string connectionStr = (string)settings["ConnectionString"];
            CommandExecutor ce = new CommandExecutor(connectionStr, true);
            DataSet dataSet = new DataSet();
            string[] tableNames = new string[]
            {"Student Master"};

            SpParameters prms = new SpParameters(RdbmsType.SqlServer);

            prms.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
            prms.Add("@TransportShiftRouteRelationId", DbType.Int32, TransportShiftRouteRelationId, ParameterDirection.Input);
            prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
            ce.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.getStudentlistForRound", dataSet, tableNames, prms);

            string rcode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
            string rmessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));

            DataTable dt = new DataTable();
            dt.Columns.Add("Rcode");
            dt.Columns.Add("Rmessage");
            dt.Rows.Add(rcode, rmessage);
            dataSet.Tables.Add(dt);

            return dataSet;
        }

        /// <summary>
        /// Passes the branch and route ids to PTCSMS.getStudentlistForRoute unchecked and appends
        /// the status table that GetStudentListByRouteId reads.
        /// </summary>
        private DataSet returnStudentRecordByRouteId(int? branchId, int? routeId)
        {
            Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
            string connectionStr = (string)settings["ConnectionString"];
            CommandExecutor ce = new CommandExecutor(connectionStr, true);
            DataSet dataSet = new DataSet();
            string[] tableNames = new string[]
            {"Student Master"};

            SpParameters prms = new SpParameters(RdbmsType.SqlServer);

            prms.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
            prms.Add("@RouteId", DbType.Int32, routeId, ParameterDirection.Input); 
            prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
            ce.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.getStudentlistForRoute", dataSet, tableNames, prms);

            string rcode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
            string rmessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));

            DataTable dt = new DataTable();
            dt.Columns.Add("Rcode");
            dt.Columns.Add("Rmessage");
            dt.Rows.Add(rcode, rmessage);
            dataSet.Tables.Add(dt);

            return dataSet;
        }

       

        /// <summary>
        /// Reads sent-circular history for a branch, either filtered by a date range (Action
        /// "date", in any letter case) or unfiltered by date; the rows carry per-student send
        /// results and the circular's media paths.
        /// </summary>
        public ResponseCircularBO GetCircularReport(CircularBO objCircularBo)
        {
            ResponseCircularBO objResInnerClass = new ResponseCircularBO();

            try
            {
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionStr = (string)settings["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(connectionStr, true);
                string[] tableNames = new string[]
                {"Student Master"};

                SpParameters prms = new SpParameters(RdbmsType.SqlServer);
                prms.Add("@Action", DbType.String, objCircularBo.Action, ParameterDirection.Input);
                // Because of ToLower, "Date" or "DATE" also selects the range, while a null Action
                // throws here and ends in the catch with code "0".
                if (objCircularBo.Action.ToLower() == "date")
                {
                    // The input must match dd-MM-yyyy exactly, so a one-digit day or a slash
                    // separator throws FormatException, which is caught below. The parsed value is
                    // written back as yyyy-MM-dd text, year first, and sent as a string parameter.
                    DateTime fromdate = DateTime.ParseExact(objCircularBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime ToDate = DateTime.ParseExact(objCircularBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    prms.Add("@FromDate", DbType.String, fromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    prms.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);

                }
                else
                {
                    // Any other Action ignores FromDate and ToDate and sends NULL for both.
                    prms.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    prms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // BranchId is declared DbType.String here, whereas the student lookups declare it
                // Int32.
                prms.Add("@BranchId", DbType.String, objCircularBo.BranchId, ParameterDirection.Input);
                // The output parameter starts with the BO's Message, but only the value read back
                // after execution is used.
                prms.Add("@Rmessage", DbType.String, objCircularBo.Message, ParameterDirection.Output);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                DataSet dataSet = new DataSet();

                ce.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetCircularReport", dataSet, tableNames, prms);

                string rCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));

                // The code and message are set before the row check, so an empty result still
                // reports the procedure's status, with RecordCount left unassigned and
                // responseObject unset.
                objResInnerClass.responseCode = rCode;
                objResInnerClass.responseMessage = rmessage;

                if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                {
                    List<CircularList> objCircularList = new List<CircularList>();
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        // CircularId, StudentId and RollNo throw on NULL, while the text fields
                        // become empty strings; the UploadDate column is read into uploadDate as
                        // text through Convert.ToString.
                        objCircularList.Add(new CircularList()
                        {
                            CircularId = Convert.ToInt32(row["CircularId"]),
                            StudentId = Convert.ToInt32(row["StudentId"]),
                            RollNo = Convert.ToInt32(row["RollNo"]),
                            StudentName = Convert.ToString(row["StudentName"]),
                            FatherName = Convert.ToString(row["FatherName"]),
                            MobileNo1 = Convert.ToString(row["MobileNo1"]),
                            EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                            ImagePath = Convert.ToString(row["ImagePath"]),
                            ClassName = Convert.ToString(row["ClassName"]),
                            SectionName = Convert.ToString(row["SectionName"]),
                            Message = Convert.ToString(row["Message"]),
                            CircularImagePath = Convert.ToString(row["CircularImagePath"]),
                            AudioPath = Convert.ToString(row["AudioPath"]),
                            VideoPath = Convert.ToString(row["VideoPath"]),
                            Title = Convert.ToString(row["Title"]),
                            SentMessageTemplate = Convert.ToString(row["SentMessageTemplate"]),
                            SentSMS = Convert.ToString(row["SentSMS"]),
                            SMSResponse = Convert.ToString(row["SMSResponse"]),
                            SentNotification = Convert.ToString(row["SentNotification"]),
                            NotificationResponse = Convert.ToString(row["NotificationResponse"]),
                            uploadDate = Convert.ToString(row["UploadDate"]),

                        });
                    }

                    List<CircularBO> bOList = new List<CircularBO>();
                    bOList.Add(new CircularBO()
                    {
                        NewCircularList = objCircularList
                    });

                    objResInnerClass.RecordCount = dataSet.Tables[0].Rows.Count;
                    objResInnerClass.responseObject = bOList;


                }
            }
            catch (Exception ex)
            {
                objResInnerClass.responseCode = "0";
                objResInnerClass.responseMessage = ex.Message;
                objResInnerClass.RecordCount = 0;
            }
            return objResInnerClass;
        }


        /// <summary>
        /// Sends one circular and records it. ActionResult, in any letter case, picks the recipient
        /// source: "mobile" uses a comma-separated number list, "branch" the whole branch,
        /// "classid" the comma-separated ClassIdList, and "student" the NewCircularList items. Any
        /// other value leaves the recipient table empty, so nothing is sent or saved and the
        /// response keeps its defaults.
        /// </summary>
        public ResponseCircularBO SaveCircular(CircularBO objCircularBo)
        {
            ResponseCircularBO bo = new ResponseCircularBO();
            int branchId = objCircularBo.BranchId;
            // ClassId and SectionId are read up front but used only for the history insert, not
            // for choosing recipients; in branch and classid modes the lookup gets null for both.
            int? classId = new int?(objCircularBo.ClassId);
            int? sectionId = new int?(objCircularBo.SectionId);
            int? subjectId = new int?(objCircularBo.SubjectId);

            string actionResult = "";
            DataTable sendRecord = new DataTable();
            try
            {
                actionResult = objCircularBo.ActionResult;
                // A null ActionResult throws on ToLower and is reported as code "0".
                if (actionResult.ToLower() == "mobile")
                {
                    // These recipients are raw numbers with StudentId "0"; returnMobileNoDt sets
                    // the channel flags each row gets.
                    sendRecord = returnMobileNoDt(objCircularBo.MobileNoList, objCircularBo.Message, objCircularBo.Title);
                }
                else if (actionResult.ToLower() == "branch")
                {
                    DataSet dataSet = new DataSet();
                    // Class and section are passed as null so that the whole branch is listed,
                    // though subjectId still narrows it when greater than 0. The lookup's own
                    // Rcode in Tables[1] is not checked, and its rows go through
                    // returnSMSStudentRecord with the message and title.
                    dataSet = returnStudentRecord(new int?(objCircularBo.BranchId), null, null, "", subjectId);
                    sendRecord = returnSMSStudentRecord(dataSet.Tables[0], objCircularBo.Message, objCircularBo.Title);

                }
                else if (actionResult.ToLower() == "classid")
                {
                    DataSet dataSet = new DataSet();
                    // ClassIdList becomes the table-valued class list, and a null ClassIdList
                    // throws on Split inside returnStudentRecord.
                    dataSet = returnStudentRecord(new int?(objCircularBo.BranchId), null, null, objCircularBo.ClassIdList, subjectId);
                    sendRecord = returnSMSStudentRecord(dataSet.Tables[0], objCircularBo.Message, objCircularBo.Title);


                }
                else if (actionResult.ToLower() == "student")
                {
                    // These eleven columns are in the same order as in returnMobileNoDt and
                    // returnSMSStudentRecord; rows are added by position, so any change to one
                    // builder's column order has to be made in all three.
                    sendRecord.Columns.Add("StudentId");
                    sendRecord.Columns.Add("MobileNo1");
                    sendRecord.Columns.Add("SentMessageTemplate");
                    sendRecord.Columns.Add("Title");
                    sendRecord.Columns.Add("UsedApp");
                    sendRecord.Columns.Add("UsedSMS");
                    sendRecord.Columns.Add("PTCSMS");
                    sendRecord.Columns.Add("SentSMS");
                    sendRecord.Columns.Add("SMSResponse");
                    sendRecord.Columns.Add("SentNotification");
                    sendRecord.Columns.Add("NotificationResponse");

                    // Each item supplies its own MobileNo1, template, title and channel flags, and
                    // the four result columns start empty. A null NewCircularList throws and is
                    // reported as code "0".
                    foreach (CircularList item in objCircularBo.NewCircularList)
                    {
                        sendRecord.Rows.Add(item.StudentId, item.MobileNo1, item.SentMessageTemplate, item.Title, item.UsedApp, item.UsedSMS, item.PTCSMS, "", "", "", "");

                    }



                }

                // An empty recipient table skips sending entirely, and bo then has no code or
                // message set by this method.
                if (sendRecord.Rows.Count > 0)
                {

                    // If sending throws, the exception reaches the catch block below, so no history
                    // is written and the response carries code "0" with the exception text.
                    DataSet sentRecord = sendSMSandNotification(sendRecord, objCircularBo.ComposeSMSOption, objCircularBo.PageName, objCircularBo.SentType, objCircularBo.BranchId);
                    DataTable circularStudentHistory = new DataTable();
                    // Nothing is written when the sender returns null or no rows, and the response
                    // then keeps its default code and message.
                    if (sentRecord != null && sentRecord.Tables[0].Rows.Count > 0)
                    {
                        // Only the seven columns carried by the history parameter are kept;
                        // returndbExecutableColumnOnly fixes their order.
                        circularStudentHistory = returndbExecutableColumnOnly(sentRecord.Tables[0]);
                        Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                        string connectionStr = (string)settings["ConnectionString"];
                        CommandExecutor ce = new CommandExecutor(connectionStr, true);
                        string[] tableNames = new string[]
                        {"Student Master"};

                        SpParameters prms = new SpParameters(RdbmsType.SqlServer);

                        // The BO's ClassId and SectionId, not the recipient source, decide what is
                        // stored here, and a value of 0 or less is stored as NULL.
                        if (classId > 0)
                        {
                            prms.Add("@ClassId", DbType.Int32, classId, ParameterDirection.Input);
                        }
                        else
                        {
                            prms.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        }
                        if (sectionId > 0)
                        {
                            prms.Add("@SectionId", DbType.Int32, sectionId, ParameterDirection.Input);
                        }
                        else
                        {
                            prms.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        }
                        prms.Add("@BranchId", DbType.Int32, objCircularBo.BranchId, ParameterDirection.Input);

                        prms.Add("@CreatedBy", DbType.Int32, objCircularBo.CreatedBy, ParameterDirection.Input);
                        // The recorded IP is whatever CommonMethods.GetIPAddress returns at save
                        // time.
                        prms.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                        prms.AddSQL("@tpCircularSutudentHistory", SqlDbType.Structured, circularStudentHistory, ParameterDirection.Input);
                        // A null media path is replaced by a single space, so the procedure never
                        // receives NULL for these three, while an empty string passes through
                        // unchanged.
                        prms.Add("@ImagePath", DbType.String, (objCircularBo.ImagePath == null) ? " " : objCircularBo.ImagePath, ParameterDirection.Input);
                        prms.Add("@AudioPath", DbType.String, (objCircularBo.AudioPath == null) ? " " : objCircularBo.AudioPath, ParameterDirection.Input);
                        prms.Add("@VideoPath", DbType.String, (objCircularBo.VideoPath == null) ? " " : objCircularBo.VideoPath, ParameterDirection.Input);
                        prms.Add("@title", DbType.String, objCircularBo.Title, ParameterDirection.Input);
                        prms.Add("@Message", DbType.String, objCircularBo.Message, ParameterDirection.Input);
                        // As in the report call, the output parameter starts with the message
                        // text, and only the value read back after execution is used.
                        prms.Add("@Rmessage", DbType.String, objCircularBo.Message, ParameterDirection.Output);
                        prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                        DataSet dataSet = new DataSet();

                        // This runs after SendSMSAndNotification has already returned, so a
                        // failure here reports code "0" even though the send step has finished and
                        // no history is stored.
                        ce.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddCircular", dataSet, tableNames, prms);
                        string responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                        string responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                        bo.responseCode = responseCode;
                        bo.responseMessage = responseMessage;

                        // The rows the procedure returns, not the input table, become the
                        // response, one CircularList per row.
                        if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                        {
                            List<CircularList> objCircularList = new List<CircularList>();
                            foreach (DataRow row in dataSet.Tables[0].Rows)
                            {

                                // The field mapping matches GetCircularReport except that
                                // UploadDate is not read.
                                objCircularList.Add(new CircularList()
                                {
                                    CircularId = Convert.ToInt32(row["CircularId"]),
                                    StudentId = Convert.ToInt32(row["StudentId"]),
                                    RollNo = Convert.ToInt32(row["RollNo"]),
                                    StudentName = Convert.ToString(row["StudentName"]),
                                    FatherName = Convert.ToString(row["FatherName"]),
                                    MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                    EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                                    ImagePath = Convert.ToString(row["ImagePath"]),
                                    ClassName = Convert.ToString(row["ClassName"]),
                                    SectionName = Convert.ToString(row["SectionName"]),
                                    Message = Convert.ToString(row["Message"]),
                                    CircularImagePath = Convert.ToString(row["CircularImagePath"]),
                                    AudioPath = Convert.ToString(row["AudioPath"]),
                                    VideoPath = Convert.ToString(row["VideoPath"]),
                                    Title = Convert.ToString(row["Title"]),
                                    SentMessageTemplate = Convert.ToString(row["SentMessageTemplate"]),
                                    SentSMS = Convert.ToString(row["SentSMS"]),
                                    SMSResponse = Convert.ToString(row["SMSResponse"]),
                                    SentNotification = Convert.ToString(row["SentNotification"]),
                                    NotificationResponse = Convert.ToString(row["NotificationResponse"])

                                });
                            }

                            List<CircularBO> bOList = new List<CircularBO>();
                            bOList.Add(new CircularBO()
                            {
                                NewCircularList = objCircularList
                            });

                            bo.RecordCount = dataSet.Tables[0].Rows.Count;
                            bo.responseObject = bOList;


                        }




                    }
                }
            }
            catch (Exception ex)
            {
                // The code "0" response covers failures in recipient building, sending and saving
                // alike.
                bo.responseCode = "0";
                bo.responseMessage = ex.Message;
                bo.RecordCount = 0;
            }
            return bo;
        }

        /// <summary>
        /// Route variant of SaveCircular: the recipients always come from NewCircularList, whatever
        /// ActionResult holds, and the history goes to PTCSMS.AddRouteSMS with BranchId and RouteId
        /// instead of class, section and media paths.
        /// </summary>
        public ResponseCircularBO SaveRouteSMS(CircularBO objCircularBo)
        {
            ResponseCircularBO bo = new ResponseCircularBO();
            int branchId = objCircularBo.BranchId;
            int? routeId = new int?(objCircularBo.RouteId);
           
            string actionResult = "";
            DataTable sendRecord = new DataTable();
            try
            {
                actionResult = objCircularBo.ActionResult;
              
                    // This uses the same eleven-column layout and order as the other recipient
                    // builders, because rows are added by position.
                    sendRecord.Columns.Add("StudentId");
                    sendRecord.Columns.Add("MobileNo1");
                    sendRecord.Columns.Add("SentMessageTemplate");
                    sendRecord.Columns.Add("Title");
                    sendRecord.Columns.Add("UsedApp");
                    sendRecord.Columns.Add("UsedSMS");
                    sendRecord.Columns.Add("PTCSMS");
                    sendRecord.Columns.Add("SentSMS");
                    sendRecord.Columns.Add("SMSResponse");
                    sendRecord.Columns.Add("SentNotification");
                    sendRecord.Columns.Add("NotificationResponse"); 

                    // A null NewCircularList throws and is reported as code "0", while an empty
                    // one leaves the table empty so that nothing is sent.
                    foreach (CircularList item in objCircularBo.NewCircularList)
                    {
                        sendRecord.Rows.Add(item.StudentId, item.MobileNo1, item.SentMessageTemplate, item.Title, item.UsedApp, item.UsedSMS, item.PTCSMS, "", "", "", "");
                    }

                if (sendRecord.Rows.Count > 0)
                {

                    // These fixed values go to the wrapper's last two arguments, and the BO's
                    // PageName is still passed separately as its third.
                    string pageName = "Circular/Notice";
                    string pageURL = "Circular_List";

                    // If sending throws, the exception goes to the catch block and the save is skipped.
                    DataSet sentRecord = sendSMSandNotificationRouteWise(sendRecord, objCircularBo.ComposeSMSOption, objCircularBo.PageName, objCircularBo.SentType, objCircularBo.BranchId, pageName, pageURL);
                    DataTable circularStudentHistory = new DataTable();

                    // Uses the same gate as SaveCircular, so no returned rows means no history
                    // call.
                    if (sentRecord != null && sentRecord.Tables[0].Rows.Count > 0)
                    {
                        // The seven-column projection is shared with SaveCircular, so both saving
                        // procedures receive the same history layout.
                        circularStudentHistory = returndbExecutableColumnOnly(sentRecord.Tables[0]);
                        Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                        string connectionStr = (string)settings["ConnectionString"];
                        CommandExecutor ce = new CommandExecutor(connectionStr, true);
                        string[] tableNames = new string[]
                        {"Student Master"};

                        SpParameters prms = new SpParameters(RdbmsType.SqlServer);

                        prms.Add("@BranchId", DbType.Int32, objCircularBo.BranchId, ParameterDirection.Input);
                       
                        // RouteId goes straight from the BO, without a greater-than-zero check.
                        prms.Add("@RouteId", DbType.Int32, objCircularBo.RouteId, ParameterDirection.Input);
                        
                        prms.Add("@CreatedBy", DbType.Int32, objCircularBo.CreatedBy, ParameterDirection.Input);
                        prms.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                        prms.AddSQL("@tpCircularSutudentHistory", SqlDbType.Structured, circularStudentHistory, ParameterDirection.Input);
                      
                        prms.Add("@title", DbType.String, objCircularBo.Title, ParameterDirection.Input);
                        prms.Add("@Message", DbType.String, objCircularBo.Message, ParameterDirection.Input);
                        prms.Add("@Rmessage", DbType.String, objCircularBo.Message, ParameterDirection.Output);
                        prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                        DataSet dataSet = new DataSet();

                        // This runs only after sending has returned, so a failure here reports
                        // code "0" although the send step already happened.
                        ce.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddRouteSMS", dataSet, tableNames, prms);
                        string responseCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                        string responseMessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                        bo.responseCode = responseCode;
                        bo.responseMessage = responseMessage;

                        if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                        {
                            List<CircularList> objCircularList = new List<CircularList>();
                            foreach (DataRow row in dataSet.Tables[0].Rows)
                            {

                                // The mapping matches SaveCircular's, without UploadDate.
                                objCircularList.Add(new CircularList()
                                {
                                    CircularId = Convert.ToInt32(row["CircularId"]),
                                    StudentId = Convert.ToInt32(row["StudentId"]),
                                    RollNo = Convert.ToInt32(row["RollNo"]),
                                    StudentName = Convert.ToString(row["StudentName"]),
                                    FatherName = Convert.ToString(row["FatherName"]),
                                    MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                    EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                                    ImagePath = Convert.ToString(row["ImagePath"]),
                                    ClassName = Convert.ToString(row["ClassName"]),
                                    SectionName = Convert.ToString(row["SectionName"]),
                                    Message = Convert.ToString(row["Message"]),
                                    CircularImagePath = Convert.ToString(row["CircularImagePath"]),
                                    AudioPath = Convert.ToString(row["AudioPath"]),
                                    VideoPath = Convert.ToString(row["VideoPath"]),
                                    Title = Convert.ToString(row["Title"]),
                                    SentMessageTemplate = Convert.ToString(row["SentMessageTemplate"]),
                                    SentSMS = Convert.ToString(row["SentSMS"]),
                                    SMSResponse = Convert.ToString(row["SMSResponse"]),
                                    SentNotification = Convert.ToString(row["SentNotification"]),
                                    NotificationResponse = Convert.ToString(row["NotificationResponse"])

                                });
                            }

                            List<CircularBO> bOList = new List<CircularBO>();
                            bOList.Add(new CircularBO()
                            {
                                NewCircularList = objCircularList
                            });

                            bo.RecordCount = dataSet.Tables[0].Rows.Count;
                            bo.responseObject = bOList;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                bo.responseCode = "0";
                bo.responseMessage = ex.Message;
                bo.RecordCount = 0;
            }
            return bo;
        }

        /// <summary>
        /// Wraps CommonSMSFunction.SendSMSAndNotification and passes the caller's page name and
        /// URL. Any exception is passed on to the caller.
        /// </summary>
        private DataSet sendSMSandNotificationRouteWise(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId,string PageName,string PageURL)
        {
            DataSet dt = new DataSet();
            DataTable sendRecord = new DataTable();
            DataTable message = studentRecord.Clone();
            try
            {
                CommonSMSFunction objSendSms = new CommonSMSFunction();
                // The third argument is the BO's PageName, and the last two are the fixed page
                // name and URL supplied by SaveRouteSMS; the two page-name parameters differ only
                // in letter case.
                dt = objSendSms.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, PageName, PageURL);


            }
            catch (Exception ex)
            {
                dt = null;
                throw;
            }
            return dt;
        }
        /// <summary>
        /// Builds the structured history parameter for AddCircular and AddRouteSMS from the
        /// sender's result table, keeping seven columns in this fixed order: StudentId, MobileNo1,
        /// SMSResponse, SentSMS, SentNotification, NotificationResponse, SentMessageTemplate. This
        /// order differs from the recipient table, and because table-valued parameters are matched
        /// by position, it is this order that the procedures receive.
        /// </summary>
        public DataTable returndbExecutableColumnOnly(DataTable dt)
        {
            DataTable otpParam = new DataTable();
            otpParam.Columns.Add("StudentId");
            otpParam.Columns.Add("MobileNo1");
            otpParam.Columns.Add("SMSResponse");
            otpParam.Columns.Add("SentSMS");
            otpParam.Columns.Add("SentNotification");
            otpParam.Columns.Add("NotificationResponse");
            otpParam.Columns.Add("SentMessageTemplate");


            foreach (DataRow dr in dt.Rows)
            {
                // Every value is turned into a string, so a database NULL becomes an empty string,
                // and a source table that lacks any of the seven columns throws ArgumentException.
                otpParam.Rows.Add(dr["StudentId"].ToString(), dr["MobileNo1"].ToString(), dr["SMSResponse"].ToString(), dr["SentSMS"].ToString(), dr["SentNotification"].ToString(), dr["NotificationResponse"].ToString(), dr["SentMessageTemplate"].ToString());
            }
            return otpParam;
        }
        /// <summary>
        /// Turns a comma-separated number list into recipient rows for numbers that are not tied to
        /// a student.
        /// </summary>
        public DataTable returnMobileNoDt(string MobileNo, string message, string title)
        {
            DataTable returnTable = new DataTable();
            returnTable.Columns.Add("StudentId");
            returnTable.Columns.Add("MobileNo1");
            returnTable.Columns.Add("SentMessageTemplate");
            returnTable.Columns.Add("Title");
            returnTable.Columns.Add("UsedApp");
            returnTable.Columns.Add("UsedSMS");
            returnTable.Columns.Add("PTCSMS");
            returnTable.Columns.Add("SentSMS");
            returnTable.Columns.Add("SMSResponse");
            returnTable.Columns.Add("SentNotification");
            returnTable.Columns.Add("NotificationResponse");


            // For example, "A, B" gives two rows, "A" and "B", after Trim, while "A,,B" or a
            // trailing comma adds a row with an empty number. A null list throws, and SaveCircular
            // catches it.
            string[] mobilenoList = MobileNo.Split(',');

            for (int i = 0; i < mobilenoList.Length; i++)
            {
                // StudentId is "0", UsedApp is "N", UsedSMS and PTCSMS are "Y", and the four
                // result columns start empty.
                returnTable.Rows.Add("0", mobilenoList[i].Trim(),message,title, "N", "Y", "Y", "", "", "", "");
            }
            return returnTable;
        }
        /// <summary>
        /// Converts student lookup rows into the recipient layout, stamping every row with the same
        /// message and title and copying each student's channel flags.
        /// </summary>
        public DataTable returnSMSStudentRecord(DataTable dt, string message, string title)
        {
            DataTable returnTable = new DataTable();
            returnTable.Columns.Add("StudentId");
            returnTable.Columns.Add("MobileNo1");
            returnTable.Columns.Add("SentMessageTemplate");
            returnTable.Columns.Add("Title");
            returnTable.Columns.Add("UsedApp");
            returnTable.Columns.Add("UsedSMS");
            returnTable.Columns.Add("PTCSMS");
            returnTable.Columns.Add("SentSMS");
            returnTable.Columns.Add("SMSResponse");
            returnTable.Columns.Add("SentNotification");
            returnTable.Columns.Add("NotificationResponse");
            foreach (DataRow dr in dt.Rows)
            {
                // MobileNo1 is copied as the raw cell, so a NULL stays NULL, while the other
                // copied cells go through ToString and a NULL becomes an empty string.
                returnTable.Rows.Add(dr["StudentId"].ToString(), dr["MobileNo1"], message, title, dr["UsedApp"].ToString(), dr["UsedSMS"].ToString(), dr["PTCSMS"].ToString(), "", "", "", "");

            }
            return returnTable;
        }
        /// <summary>
        /// Like sendSMSandNotificationRouteWise, but always uses the circular page name and URL as
        /// the last two arguments. Exceptions are passed on to the caller.
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet dt = new DataSet();
            DataTable sendRecord = new DataTable();
            DataTable message = studentRecord.Clone();
            try
            {
                string PageName = "Circular/Notice";
                string PageURL = "Circular_List";
                CommonSMSFunction objSendSms = new CommonSMSFunction();
                // The caller's pageName still goes in as the third argument, next to the fixed
                // PageName and PageURL.
                dt = objSendSms.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, PageName, PageURL);
            }
            catch (Exception ex)
            {
                dt = null;
                throw;
            }
            return dt;
        }


        /// <summary>
        /// Lists the students on a bus by BusId through Transport.GetStudentRecordBusWise; apart
        /// from the procedure it follows GetCirculareList, including reading the status from
        /// Tables[1].
        /// </summary>
        public ResponseCircularBO GetStudentListByBusId(CircularBO objCircularBo)
        {
            ResponseCircularBO objResInnerClass = new ResponseCircularBO();
            try
            {
                int? branchId = new int?(objCircularBo.BranchId);
                int? busId = new int?(objCircularBo.BusId);

                DataSet dataSet = new DataSet();
                // BusId is passed on without the greater-than-zero check that the class-based
                // helpers apply.
                dataSet = this.returnStudentRecordByBusId(branchId, busId);

                List<CircularList> objCircularList = new List<CircularList>();
                string responseCode = "";
                string responseMessage = "";
                responseCode = dataSet.Tables[1].Rows[0]["Rcode"].ToString();
                responseMessage = dataSet.Tables[1].Rows[0]["Rmessage"].ToString();

                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            objCircularList.Add(new CircularList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                UsedApp = Convert.ToString(dr["usedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"])
                            });
                        }

                        List<CircularBO> bOList = new List<CircularBO>();
                        bOList.Add(new CircularBO()
                        {
                            NewCircularList = objCircularList
                        });
                        objResInnerClass.responseCode = responseCode;
                        objResInnerClass.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResInnerClass.responseObject = bOList;
                        objResInnerClass.responseMessage = responseMessage;
                    }
                    else
                    {
                        // Without rows only the message and a zero count are set, and responseCode
                        // is left unassigned.
                        objResInnerClass.responseMessage = responseMessage;
                        objResInnerClass.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                objResInnerClass.responseCode = "0";
                objResInnerClass.RecordCount = 0;
                objResInnerClass.responseMessage = ex.Message;
            }

            return objResInnerClass;
        }


        /// <summary>
        /// BusId is sent as given, so 0 reaches the procedure as 0, and the status table is
        /// appended as in the other helpers.
        /// </summary>
        private DataSet returnStudentRecordByBusId(int? branchId, int? busId)
        {
            Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
            string connectionStr = (string)settings["ConnectionString"];
            CommandExecutor ce = new CommandExecutor(connectionStr, true);
            DataSet dataSet = new DataSet();
            string[] tableNames = new string[]
            {"Student Master"};

            SpParameters prms = new SpParameters(RdbmsType.SqlServer);

            prms.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
            prms.Add("@BusId", DbType.Int32, busId, ParameterDirection.Input);
            prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
            ce.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetStudentRecordBusWise", dataSet, tableNames, prms);

            string rcode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
            string rmessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));

            DataTable dt = new DataTable();
            dt.Columns.Add("Rcode");
            dt.Columns.Add("Rmessage");
            dt.Rows.Add(rcode, rmessage);
            dataSet.Tables.Add(dt);

            return dataSet;
        }


        /// <summary>
        /// Lists students by bus number text (BusNo) instead of BusId, calling the procedure
        /// directly and reading the status from its output parameters; BranchId is declared as a
        /// string parameter.
        /// </summary>
        public ResponseCircularBO GetStudentRecordByBusNo(CircularBO objCircularBo)
        {
            ResponseCircularBO objResInnerClass = new ResponseCircularBO();

            try
            {
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionStr = (string)settings["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(connectionStr, true);
                string[] tableNames = new string[]
                {"Student Master"};

                SpParameters prms = new SpParameters(RdbmsType.SqlServer);
               
                prms.Add("@BusNo", DbType.String, objCircularBo.BusNo, ParameterDirection.Input);
                prms.Add("@BranchId", DbType.String, objCircularBo.BranchId, ParameterDirection.Input);
                prms.Add("@Rmessage", DbType.String, objCircularBo.Message, ParameterDirection.Output);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                DataSet dataSet = new DataSet();

                ce.ExecuteDataSet(CommandType.StoredProcedure, "[PTCSMS].[getStudentlistByBusNo]", dataSet, tableNames, prms);

                string rCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));

                // The status is set before the row check, so with no rows RecordCount and
                // responseObject are left unassigned.
                objResInnerClass.responseCode = rCode;
                objResInnerClass.responseMessage = rmessage;

                if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                {
                    List<CircularList> objCircularList = new List<CircularList>();
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        // Uses the same field mapping as the other student lookups, so a NULL
                        // integer cell throws and the call returns code "0".
                        objCircularList.Add(new CircularList()
                        {
                            StudentId = Convert.ToInt32(row["StudentId"]),
                            StudentName = Convert.ToString(row["StudentName"]),
                            ImagePath = Convert.ToString(row["ImagePath"]),
                            FatherName = Convert.ToString(row["FatherName"]),
                            ClassName = Convert.ToString(row["ClassName"]),
                            ClassId = Convert.ToInt32(row["ClassId"]),
                            SectionName = Convert.ToString(row["SectionName"]),
                            SectionId = Convert.ToInt32(row["SectionId"]),
                            MobileNo1 = Convert.ToString(row["MobileNo1"]),
                            MobileNo2 = Convert.ToString(row["MobileNo2"]),
                            UsedApp = Convert.ToString(row["usedApp"]),
                            UsedSMS = Convert.ToString(row["UsedSMS"]),
                            PTCSMS = Convert.ToString(row["PTCSMS"]),
                            RollNo = Convert.ToInt32(row["RollNo"]),
                            EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                            AdmissionNumber = Convert.ToString(row["AdmissionNumber"])
                        });
                    }

                    List<CircularBO> bOList = new List<CircularBO>();
                    bOList.Add(new CircularBO()
                    {
                        NewCircularList = objCircularList
                    });

                    objResInnerClass.RecordCount = dataSet.Tables[0].Rows.Count;
                    objResInnerClass.responseObject = bOList;


                }
            }
            catch (Exception ex)
            {
                objResInnerClass.responseCode = "0";
                objResInnerClass.responseMessage = ex.Message;
                objResInnerClass.RecordCount = 0;
            }
            return objResInnerClass;
        }


        /// <summary>
        /// Returns the bus numbers of a branch, each as a BusList holding only BusNo, placed in
        /// responseObject[0].BusList rather than in NewCircularList.
        /// </summary>
        public ResponseCircularBO GetBusListByBranchId(CircularBO objCircularBo)
        {
            ResponseCircularBO objResInnerClass = new ResponseCircularBO();

            try
            {
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionStr = (string)settings["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(connectionStr, true);
                string[] tableNames = new string[]
                {"Student Master"};

                SpParameters prms = new SpParameters(RdbmsType.SqlServer);

                prms.Add("@BranchId", DbType.Int32, objCircularBo.BranchId, ParameterDirection.Input);
                prms.Add("@Rmessage", DbType.String, objCircularBo.Message, ParameterDirection.Output);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                DataSet dataSet = new DataSet();

                ce.ExecuteDataSet(CommandType.StoredProcedure, "[PTCSMS].[getBusNoListByBranchId]", dataSet, tableNames, prms);

                string rCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));

                // The status is assigned before rows are checked, as in the other direct-call
                // methods.
                objResInnerClass.responseCode = rCode;
                objResInnerClass.responseMessage = rmessage;

                if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                {
                    List<BusList> objBusList = new List<BusList>();
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        // Only BusNo is read, and the other BusList properties keep their
                        // defaults.
                        objBusList.Add(new BusList()
                        {
                            BusNo = Convert.ToString(row["BusNo"])
                        });
                    }

                    List<CircularBO> bOList = new List<CircularBO>();
                    bOList.Add(new CircularBO()
                    {
                        BusList = objBusList
                    });

                    objResInnerClass.RecordCount = dataSet.Tables[0].Rows.Count;
                    objResInnerClass.responseObject = bOList;


                }
            }
            catch (Exception ex)
            {
                objResInnerClass.responseCode = "0";
                objResInnerClass.responseMessage = ex.Message;
                objResInnerClass.RecordCount = 0;
            }
            return objResInnerClass;
        }

        /// <summary>
        /// Works like GetBusListByBranchId but reads BusName from
        /// [PTCSMS].[getBusNameListByBranchId]; that name is also the filter
        /// GetStudentRecordByBusName sends.
        /// </summary>
        public ResponseCircularBO GetBusListNameByBranchId(CircularBO objCircularBo)
        {
            ResponseCircularBO objResInnerClass = new ResponseCircularBO();

            try
            {
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionStr = (string)settings["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(connectionStr, true);
                string[] tableNames = new string[]
                {"Student Master"};

                SpParameters prms = new SpParameters(RdbmsType.SqlServer);

                prms.Add("@BranchId", DbType.Int32, objCircularBo.BranchId, ParameterDirection.Input);
                prms.Add("@Rmessage", DbType.String, objCircularBo.Message, ParameterDirection.Output);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                DataSet dataSet = new DataSet();

                ce.ExecuteDataSet(CommandType.StoredProcedure, "[PTCSMS].[getBusNameListByBranchId]", dataSet, tableNames, prms);

                string rCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));

                objResInnerClass.responseCode = rCode;
                objResInnerClass.responseMessage = rmessage;

                if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                {
                    List<BusList> objBusList = new List<BusList>();
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        // Only BusName is filled on each item.
                        objBusList.Add(new BusList()
                        {
                            BusName = Convert.ToString(row["BusName"])
                        });
                    }

                    List<CircularBO> bOList = new List<CircularBO>();
                    bOList.Add(new CircularBO()
                    {
                        BusList = objBusList
                    });

                    objResInnerClass.RecordCount = dataSet.Tables[0].Rows.Count;
                    objResInnerClass.responseObject = bOList;


                }
            }
            catch (Exception ex)
            {
                objResInnerClass.responseCode = "0";
                objResInnerClass.responseMessage = ex.Message;
                objResInnerClass.RecordCount = 0;
            }
            return objResInnerClass;
        }


        /// <summary>
        /// Works like GetStudentRecordByBusNo but filters by BusName, and each student also carries
        /// the BusName column.
        /// </summary>
        public ResponseCircularBO GetStudentRecordByBusName(CircularBO objCircularBo)
        {
            ResponseCircularBO objResInnerClass = new ResponseCircularBO();

            try
            {
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionStr = (string)settings["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(connectionStr, true);
                string[] tableNames = new string[]
                {"Student Master"};

                SpParameters prms = new SpParameters(RdbmsType.SqlServer);

                // The bus name is sent as given, with no trimming or case change on this side.
                prms.Add("@BusName", DbType.String, objCircularBo.BusName, ParameterDirection.Input);
                prms.Add("@BranchId", DbType.String, objCircularBo.BranchId, ParameterDirection.Input);
                prms.Add("@Rmessage", DbType.String, objCircularBo.Message, ParameterDirection.Output);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                DataSet dataSet = new DataSet();

                ce.ExecuteDataSet(CommandType.StoredProcedure, "[PTCSMS].[getStudentlistByBusName]", dataSet, tableNames, prms);

                string rCode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));

                objResInnerClass.responseCode = rCode;
                objResInnerClass.responseMessage = rmessage;

                if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                {
                    List<CircularList> objCircularList = new List<CircularList>();
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        // The extra BusName column has to be present in the result, or the row
                        // lookup throws and the whole call returns code "0".
                        objCircularList.Add(new CircularList()
                        {
                            StudentId = Convert.ToInt32(row["StudentId"]),
                            StudentName = Convert.ToString(row["StudentName"]),
                            ImagePath = Convert.ToString(row["ImagePath"]),
                            FatherName = Convert.ToString(row["FatherName"]),
                            ClassName = Convert.ToString(row["ClassName"]),
                            ClassId = Convert.ToInt32(row["ClassId"]),
                            SectionName = Convert.ToString(row["SectionName"]),
                            SectionId = Convert.ToInt32(row["SectionId"]),
                            MobileNo1 = Convert.ToString(row["MobileNo1"]),
                            MobileNo2 = Convert.ToString(row["MobileNo2"]),
                            UsedApp = Convert.ToString(row["usedApp"]),
                            UsedSMS = Convert.ToString(row["UsedSMS"]),
                            PTCSMS = Convert.ToString(row["PTCSMS"]),
                            RollNo = Convert.ToInt32(row["RollNo"]),
                            EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                            AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                            BusName = Convert.ToString(row["BusName"])
                        });
                    }

                    List<CircularBO> bOList = new List<CircularBO>();
                    bOList.Add(new CircularBO()
                    {
                        NewCircularList = objCircularList
                    });

                    objResInnerClass.RecordCount = dataSet.Tables[0].Rows.Count;
                    objResInnerClass.responseObject = bOList;


                }
            }
            catch (Exception ex)
            {
                objResInnerClass.responseCode = "0";
                objResInnerClass.responseMessage = ex.Message;
                objResInnerClass.RecordCount = 0;
            }
            return objResInnerClass;
        }


        /// <summary>
        /// Not filled by TransportNotificationReport, which builds its own list on each call.
        /// </summary>
        public List<TransportNotificationReport> transportNotificationReport { get; set; }


        /// <summary>
        /// Returns transport notification entries for a branch using ResponseClass, whose
        /// constructor takes message, code, count and list in that order. Unlike the other methods,
        /// it returns from inside the try block in every branch.
        /// </summary>
        public ResponseClass<TransportNotificationReport> TransportNotificationReport(CircularBO objCircularBo)
        {
            try
            {
                Hashtable settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionStr = (string)settings["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(connectionStr, true);
                // The table name here has no space, unlike the "Student Master" used by the other
                // calls, and the result is still read by index.
                string[] tableNames = new string[]{"StudentMaster"};
                SpParameters prms = new SpParameters(RdbmsType.SqlServer);


                // Action is sent as given, without the "date" test that GetCircularReport applies.
                prms.Add("@Action", DbType.String, objCircularBo.Action, ParameterDirection.Input);
                prms.Add("@BranchId", DbType.Int32, objCircularBo.BranchId, ParameterDirection.Input);
                // Each date is optional on its own: null or empty sends NULL, and otherwise the
                // dd-MM-yyyy text is reparsed and sent as yyyy-MM-dd. A value in any other format
                // throws FormatException and ends in the catch.
                if (!String.IsNullOrEmpty(objCircularBo.FromDate))
                {
                    var FromDate = DateTime.ParseExact(objCircularBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    prms.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // The NULL is declared DbType.Date, while a supplied date is declared
                    // DbType.String.
                    prms.Add("@FromDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }
                if (!String.IsNullOrEmpty(objCircularBo.ToDate))
                {
                    var ToDate = DateTime.ParseExact(objCircularBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    prms.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    prms.Add("@ToDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }

                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                DataSet dataSet = new DataSet();
                // The procedure lives in the examptc schema, unlike the PTCSMS and Transport
                // procedures used elsewhere.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "examptc.TransportNotificationReport", dataSet, tableNames, prms);
                string rcode = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                // The list stays null until a row is seen, so the no-rows branch returns a null
                // list.
                List<TransportNotificationReport> transportNotificationReport = null;
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        transportNotificationReport = new List<TransportNotificationReport>();
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {

                            // StdCount has to convert to an integer, so a NULL there throws and
                            // the catch returns code "0"; the text fields become empty strings on
                            // NULL.
                            transportNotificationReport.Add(new TransportNotificationReport()
                            {
                                   StudentCount= Convert.ToInt32(dr["StdCount"]),
                                Time = Convert.ToString(dr["Time"]),
                                Message= Convert.ToString(dr["Message"]),
                                StaffName=Convert.ToString(dr["StaffName"])
                            });

                        }
                    }
                    // Success passes on the procedure's message and code with the row count, while
                    // no rows replaces the message with "Record not found" but keeps the
                    // procedure's code.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        return new ResponseClass<TransportNotificationReport>(rmessage, rcode, dataSet.Tables[0].Rows.Count, transportNotificationReport);

                    }
                    else
                    {
                        return new ResponseClass<TransportNotificationReport>("Record not found", rcode, 0, null);

                    }


                }
                else
                {
                    // A null dataSet yields code "0" with a fixed message, a count of 0 and no
                    // list.
                    return new ResponseClass<TransportNotificationReport>("Returning value is null", "0", 0, null);
                }
            }
            catch (Exception ex)
            {
                StackTrace screen = new StackTrace();
                // Any exception, including a bad date or a missing column, returns code "0" with
                // the exception text and a null list.
                return new ResponseClass<TransportNotificationReport>(ex.Message, "0", 0, null);
            }
        }
    }
}

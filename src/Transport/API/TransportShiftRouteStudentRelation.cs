/*
 * Links transport screens to two SQL Server stored procedures. Each public method turns a
 * TransportShiftRouteStudentRelationBO into stored-procedure parameters, runs the procedure
 * through CommandExecutor, and maps the returned tables into student lists inside a
 * ResponseTransportShiftRouteStudentRelationBO. The connection string comes from the
 * application-level "Setting" Hashtable, so calls need a current HTTP request.
 * AssignUnAssignTRansportToStudent sends one fixed parameter set whose values depend on Action,
 * then reads assigned students from the first result table and unassigned students from the
 * second. GetStudentListTerminalWise reads a single table of students for a terminal. Both methods
 * keep their work in locals and report exceptions through responseCode "0" and the exception text
 * instead of throwing.
 */
using BusinessLayer.Transport.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Transport.API
{
    public class TransportShiftRouteStudentRelation
    {

        /// <summary>
        /// Backing store for _getInstance; as a static field, once set it lasts for the rest of the
        /// application domain and is handed to every caller.
        /// </summary>
        private static TransportShiftRouteStudentRelation objectTransportShiftRouteStudentRelation;
        /// <summary>
        /// Lazily created shared instance. There is no lock, so two first requests at once can each
        /// build one.
        /// </summary>
        public static TransportShiftRouteStudentRelation _getInstance
        {
            get
            {
                if (objectTransportShiftRouteStudentRelation == null)
                {
                    objectTransportShiftRouteStudentRelation = new TransportShiftRouteStudentRelation();
                }
                return objectTransportShiftRouteStudentRelation;
            }
        }
        /// <summary>
        /// AssignUnAssignTRansportToStudent declares a local with this same name, so inside that
        /// method the name means the local list, and this property keeps whatever a caller set.
        /// </summary>
        public List<StudentTransportUnAssignList> objStudentTransportUnAssignList { get; set; }

        /// <summary>
        /// Hidden in the same way by a local of the same name inside
        /// AssignUnAssignTRansportToStudent.
        /// </summary>
        public List<StudentTransportAssignList> objStudentTransportAssignList { get; set; }

        public ResponseTransportShiftRouteStudentRelationBO AssignUnAssignTRansportToStudent(TransportShiftRouteStudentRelationBO objTransportShiftRouteStudentRelationBO)
        {
            // Created before the try so the catch block can fill it; on the catch path
            // responseObject stays unset.
            ResponseTransportShiftRouteStudentRelationBO RMobj = new ResponseTransportShiftRouteStudentRelationBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                // Reads the connection string from the application-wide "Setting" Hashtable. With
                // no current request, HttpContext.Current is null and the call ends in the catch.
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                // Both table-valued parameters are sent by every branch, so both tables are always
                // built even when a branch leaves them empty: StudentId rows for student lists and
                // Id rows for relation lists.
                DataTable StudentTable = new DataTable();
                StudentTable.Columns.Add("StudentId");
                DataTable IDListTable = new DataTable();
                IDListTable.Columns.Add("Id");

                CommandExecutor cmdExec = new CommandExecutor(strConnString, true);
                //Add refrenced table to dataset
                string[] refrencedTable = { "StaffMaster", "StudentMaster" };

                // Parameters for stored procedure
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // @Action goes out in the caller's own casing, even though the branches below
                // compare it in lower case.
                spParams.Add("@Action", DbType.String, objTransportShiftRouteStudentRelationBO.Action, ParameterDirection.Input);

                // Every action except SaveWithoutClass is matched case-insensitively through
                // ToLower; SaveWithoutClass must match exactly, so "savewithoutclass" falls
                // through every branch.
                if (objTransportShiftRouteStudentRelationBO.Action.ToLower() == "save")
                {
                    // Copies each chosen student id into @StudentList. An empty list sends an
                    // empty table, and a null studentIdList throws here, which sends the call to
                    // the catch.
                    foreach (var i in objTransportShiftRouteStudentRelationBO.studentIdList)
                    {
                        StudentTable.Rows.Add(i.StudentId);
                    }

                    // For save, @IdList goes out empty and @BranchId goes out null; class,
                    // section, creator, active flag and the client IP come from the request.
                    spParams.AddSQL("@IdList", SqlDbType.Structured, IDListTable, ParameterDirection.Input);
                    spParams.AddSQL("@StudentList", SqlDbType.Structured, StudentTable, ParameterDirection.Input);
                    spParams.Add("@TransportShiftRouteRelationId", DbType.String, objTransportShiftRouteStudentRelationBO.TransportShiftRouteRelationId, ParameterDirection.Input);
                    spParams.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objTransportShiftRouteStudentRelationBO.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objTransportShiftRouteStudentRelationBO.SectionId, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, objTransportShiftRouteStudentRelationBO.CreatedBy, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.Int32, objTransportShiftRouteStudentRelationBO.IsActive, ParameterDirection.Input);
                    spParams.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);



                }else if (objTransportShiftRouteStudentRelationBO.Action.ToLower() == "activedeactive")
                {
                    // activedeactive fills @IdList from studentTransportrelationIdList and leaves
                    // @StudentList empty; creator, active flag and client IP are still sent.
                    foreach (var i in objTransportShiftRouteStudentRelationBO.studentTransportrelationIdList)
                    {
                        IDListTable.Rows.Add(i.Id);
                    }

                    spParams.AddSQL("@IdList", SqlDbType.Structured, IDListTable, ParameterDirection.Input);
                    spParams.AddSQL("@StudentList", SqlDbType.Structured, StudentTable, ParameterDirection.Input);
                    spParams.Add("@TransportShiftRouteRelationId", DbType.String, objTransportShiftRouteStudentRelationBO.TransportShiftRouteRelationId, ParameterDirection.Input);
                    spParams.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objTransportShiftRouteStudentRelationBO.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objTransportShiftRouteStudentRelationBO.SectionId, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, objTransportShiftRouteStudentRelationBO.CreatedBy, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.Int32, objTransportShiftRouteStudentRelationBO.IsActive, ParameterDirection.Input);
                    spParams.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objTransportShiftRouteStudentRelationBO.Action.ToLower() == "get")
                {


                    // get sends both tables empty and nulls creator, active flag and IP, so only
                    // the relation, class and section steer what the procedure returns.
                    spParams.AddSQL("@IdList", SqlDbType.Structured, IDListTable, ParameterDirection.Input);
                    spParams.AddSQL("@StudentList", SqlDbType.Structured, StudentTable, ParameterDirection.Input);
                    spParams.Add("@TransportShiftRouteRelationId", DbType.String, objTransportShiftRouteStudentRelationBO.TransportShiftRouteRelationId, ParameterDirection.Input);
                    spParams.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objTransportShiftRouteStudentRelationBO.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objTransportShiftRouteStudentRelationBO.SectionId, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objTransportShiftRouteStudentRelationBO.Action.ToLower() == "notassign")
                {


                    // notassign sends exactly the same values as get; the two differ only in
                    // @Action.
                    spParams.AddSQL("@IdList", SqlDbType.Structured, IDListTable, ParameterDirection.Input);
                    spParams.AddSQL("@StudentList", SqlDbType.Structured, StudentTable, ParameterDirection.Input);
                    spParams.Add("@TransportShiftRouteRelationId", DbType.String, objTransportShiftRouteStudentRelationBO.TransportShiftRouteRelationId, ParameterDirection.Input);
                    spParams.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objTransportShiftRouteStudentRelationBO.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objTransportShiftRouteStudentRelationBO.SectionId, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);



                }else if (objTransportShiftRouteStudentRelationBO.Action.ToLower() == "delete")
                {
                    // delete fills @IdList the same way as activedeactive, but it nulls @CreatedBy
                    // and @IsActive while still sending the client IP.
                    foreach (var i in objTransportShiftRouteStudentRelationBO.studentTransportrelationIdList)
                    {
                        IDListTable.Rows.Add(i.Id);
                    }

                    spParams.AddSQL("@IdList", SqlDbType.Structured, IDListTable, ParameterDirection.Input);
                    spParams.AddSQL("@StudentList", SqlDbType.Structured, StudentTable, ParameterDirection.Input);
                    spParams.Add("@TransportShiftRouteRelationId", DbType.String, objTransportShiftRouteStudentRelationBO.TransportShiftRouteRelationId, ParameterDirection.Input);
                    spParams.Add("@BranchId", DbType.Int32, DBNull.Value,  ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objTransportShiftRouteStudentRelationBO.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objTransportShiftRouteStudentRelationBO.SectionId, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objTransportShiftRouteStudentRelationBO.Action == "SaveWithoutClass")
                {

                    // SaveWithoutClass fills @StudentList the same way as save but changes the
                    // scope: @BranchId comes from the request, and @ClassId and @SectionId go out
                    // null.
                    foreach (var i in objTransportShiftRouteStudentRelationBO.studentIdList)
                    {
                        StudentTable.Rows.Add(i.StudentId);
                    }

                    spParams.AddSQL("@IdList", SqlDbType.Structured, IDListTable, ParameterDirection.Input);
                    spParams.AddSQL("@StudentList", SqlDbType.Structured, StudentTable, ParameterDirection.Input);
                    spParams.Add("@TransportShiftRouteRelationId", DbType.String, objTransportShiftRouteStudentRelationBO.TransportShiftRouteRelationId, ParameterDirection.Input);
                    spParams.Add("@BranchId", DbType.Int32, objTransportShiftRouteStudentRelationBO.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, objTransportShiftRouteStudentRelationBO.CreatedBy, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.Int32, objTransportShiftRouteStudentRelationBO.IsActive, ParameterDirection.Input);
                    spParams.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);



                }

                // Out Parameters for stored procedure
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Fills ds from the procedure. The mapping below expects at least two result
                // tables for every action, assigned students first and unassigned second; if one
                // is missing, the table index throws and the call ends in the catch.
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "Transport.SaveAssignUnAssignTransportShiftRouteStudentRelation", ds, refrencedTable, spParams);

                // A fresh pair of lists per call, so concurrent calls on the shared instance never
                // add to the same lists.
                List<StudentTransportAssignList> objStudentTransportAssignList = new List<StudentTransportAssignList>();
                List<StudentTransportUnAssignList> objStudentTransportUnAssignList = new List<StudentTransportUnAssignList>();
                // The outputs are read only after ExecuteDataSet returns. Convert.ToString turns a
                // null or DBNull output into an empty string and the Int16 code into its decimal
                // text.
                string Rcode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row of the first table becomes one assigned entry, including its
                        // Id, transport, shift, route and round. A DBNull in StudentId, Id or
                        // RoundNo makes Convert.ToInt32 throw and fails the whole call, while
                        // DBNull text columns become empty strings.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objStudentTransportAssignList.Add(new StudentTransportAssignList
                            {
                                StudentId= Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                TransportName = Convert.ToString(dr["TransportName"]),
                                ShiftName = Convert.ToString(dr["ShiftName"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                RoundNo= Convert.ToInt32(dr["RoundNo"])

                            });
                        }
                    }
                    else
                    {
                        RMobj.responseCode = "0";
                        RMobj.RecordCount = 0;
                        RMobj.responseMessage = "Record not exist in database";
                    }
                    // Rows of the second table are mapped without Id, route, shift or round, so
                    // these columns are not read from that table.
                    if (ds.Tables[1].Rows.Count > 0)
                    {

                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objStudentTransportUnAssignList.Add(new StudentTransportUnAssignList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"])

                            });
                        }
                    }
                    else
                    {
                        RMobj.responseCode = "0";
                        RMobj.RecordCount = 0;
                        RMobj.responseMessage = "Record not exist in database";
                    }

                    // The response carries a one-element list whose single BO holds both student
                    // lists, and RecordCount counts only the first table. For example, 3 assigned
                    // rows and 5 unassigned rows give RecordCount 3 with lists of 3 and 5.
                    List<TransportShiftRouteStudentRelationBO> objList = new List<TransportShiftRouteStudentRelationBO>();
                    objList.Add(new TransportShiftRouteStudentRelationBO { studentTransportUnAssignList = objStudentTransportUnAssignList, studentTransportAssignList = objStudentTransportAssignList });
                    RMobj.responseCode = Rcode;
                    RMobj.RecordCount = ds.Tables[0].Rows.Count;
                    RMobj.responseObject = objList;
                    RMobj.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                // Any failure becomes responseCode "0" with the exception text.
                RMobj.responseCode = "0";
                RMobj.RecordCount = 0;
                RMobj.responseMessage = ex.Message;
            }
            // Returned on every path; callers can tell success from failure only by responseCode
            // and responseMessage.
            return RMobj;
        }

        /// <summary>
        /// Runs Transport.GetStudentListTerminalWise for one branch, terminal, class and section,
        /// and returns the students it lists. Action plays no part here, no table-valued inputs are
        /// sent, and only the first result table is read.
        /// </summary>
        public ResponseTransportShiftRouteStudentRelationBO GetStudentListTerminalWise(TransportShiftRouteStudentRelationBO objTransportShiftRouteStudentRelationBO)
        {
            ResponseTransportShiftRouteStudentRelationBO RMobj = new ResponseTransportShiftRouteStudentRelationBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                // Uses the same application-level lookup as the method above, so it also needs a
                // current HTTP request.
                string strConnString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                DataTable StudentTable = new DataTable();
                StudentTable.Columns.Add("StudentId");
                DataTable IDListTable = new DataTable();
                IDListTable.Columns.Add("Id");

                CommandExecutor cmdExec = new CommandExecutor(strConnString, true);
                //Add refrenced table to dataset
                string[] refrencedTable = { "StaffMaster", "StudentMaster" };

                // Parameters for stored procedure
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@BranchId", DbType.Int32, objTransportShiftRouteStudentRelationBO.BranchId, ParameterDirection.Input);
                spParams.Add("@TerminalID", DbType.Int32, objTransportShiftRouteStudentRelationBO.TerminalId, ParameterDirection.Input);
                spParams.Add("@ClassId", DbType.Int32, objTransportShiftRouteStudentRelationBO.ClassId, ParameterDirection.Input);
                spParams.Add("@SectionId", DbType.Int32, objTransportShiftRouteStudentRelationBO.SectionId, ParameterDirection.Input);

                // Out Parameters for stored procedure
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetStudentListTerminalWise", ds, refrencedTable, spParams);

                // Rows are mapped into the same StudentTransportUnAssignList shape as the
                // unassigned list above and stored in studentTransportUnAssignList;
                // studentTransportAssignList on the returned BO stays unset.
                List<StudentTransportUnAssignList> objStudentTransportUnAssignList = new List<StudentTransportUnAssignList>();
                string Rcode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {

                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objStudentTransportUnAssignList.Add(new StudentTransportUnAssignList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"])

                            });
                        }
                    }
                    else
                    {
                        RMobj.responseCode = "0";
                        RMobj.RecordCount = 0;
                        RMobj.responseMessage = "Record not exist in database";
                    }
                    List<TransportShiftRouteStudentRelationBO> objList = new List<TransportShiftRouteStudentRelationBO>();
                    objList.Add(new TransportShiftRouteStudentRelationBO { studentTransportUnAssignList = objStudentTransportUnAssignList });
                    RMobj.responseCode = Rcode;
                    // RecordCount equals the number of student rows; an empty first table gives 0
                    // and an empty list, not a null one.
                    RMobj.RecordCount = ds.Tables[0].Rows.Count;
                    RMobj.responseObject = objList;
                    RMobj.responseMessage = Rmessage;


                }



            }
            catch (Exception ex)
            {
                // Failures, such as no result table or a DBNull StudentId, return code "0" with
                // the exception text and no responseObject.
                RMobj.responseCode = "0";
                RMobj.RecordCount = 0;
                RMobj.responseMessage = ex.Message;
            }
            return RMobj;
        }
    }
}

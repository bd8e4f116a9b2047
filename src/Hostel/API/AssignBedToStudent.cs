/*
 * Records, updates and reads student-to-bed assignments through the stored procedure
 * dbo.SaveUpdateGetAssignBed. The request's Action decides which parameters carry real values. The
 * procedure's @Rcode and @Rmessage outputs come back in a response, together with any returned
 * rows. Those rows are also left on objAssignBedToStudentBOList of the shared instance, so that
 * property reflects the most recent call. Any exception, from the configuration lookup through row
 * mapping, becomes a response with code "0" and the exception message rather than propagating.
 */
using BusinessLayer.Hostel.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Hostel.API
{
    public class AssignBedToStudent
    {

        /// <summary>
        /// Backing field for _getInstance; it stays null until the first access creates the
        /// instance.
        /// </summary>
        private static AssignBedToStudent assignBedToStudent;
        /// <summary>
        /// Replaced with a fresh list on every call that gets past the procedure execution, before
        /// any row is read, so a call returning no rows leaves it empty rather than holding older
        /// results.
        /// </summary>
        public List<AssignBedToStudentBO> objAssignBedToStudentBOList { get; set; }

        public static AssignBedToStudent _getInstance
        {
            get
            {
                if (assignBedToStudent == null)
                {
                    assignBedToStudent = new AssignBedToStudent();
                }
                return assignBedToStudent;
            }
        }


        /// <summary>
        /// Action is compared lower-cased, so "Save", "SAVE" and "save" behave alike; a null Action
        /// throws inside the try and comes back as code "0".
        /// </summary>
        public ResponseAssignBedToStudentBO AddUpdateGetAssignBedToStudent(AssignBedToStudentBO objAssignBedToStudentBO)
        {
             ResponseAssignBedToStudentBO    objDataResponse  =   new  ResponseAssignBedToStudentBO();
            try
            {
                Hashtable Settings = new Hashtable();
                // The connection string is read from a Hashtable kept in application state under
                // "Setting"; with no current HTTP context or no such entry, this line throws into
                // the catch.
                CommandExecutor cmd = new CommandExecutor((String)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                String[] tableNames = { "AssignBedToStudent" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);

                parameters.Add("@Action", DbType.String, objAssignBedToStudentBO.Action, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objAssignBedToStudentBO.BranchId, ParameterDirection.Input);
                // Both write actions send the bed, student, active flag and creator; they differ
                // only in the assignment id.
                if (objAssignBedToStudentBO.Action.ToLower() == "save" || objAssignBedToStudentBO.Action.ToLower() == "update")
                {
                    if (objAssignBedToStudentBO.Action.ToLower() == "save")
                    {
                        // A new assignment has no id yet, so NULL is sent and the procedure
                        // supplies it.
                        parameters.Add("@AssignedId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@AssignedId", DbType.Int32, objAssignBedToStudentBO.AssignedId, ParameterDirection.Input);
                    }
                    parameters.Add("@BedId", DbType.Int32, objAssignBedToStudentBO.BedId, ParameterDirection.Input);
                    parameters.Add("@StudentId", DbType.Int32, objAssignBedToStudentBO.StudentId, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.Int32, objAssignBedToStudentBO.IsActive, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, objAssignBedToStudentBO.CreatedBy, ParameterDirection.Input);
                    
                }
                else
                {
                    // Every other action, for example a read such as "get", sends only branch,
                    // assignment id and active flag; bed, student and creator go as NULL.
                    parameters.Add("@AssignedId", DbType.String, objAssignBedToStudentBO.AssignedId, ParameterDirection.Input);
                  
                    parameters.Add("@BedId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.Int32, objAssignBedToStudentBO.IsActive, ParameterDirection.Input);
                    
                }

                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
              
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "dbo.SaveUpdateGetAssignBed", ds, tableNames, parameters);

                string Rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));



                List<AssignBedToStudentBO> resultList = new List<AssignBedToStudentBO>();
                objAssignBedToStudentBOList = resultList;
                if (ds != null)
                {
                    // Only the first result table is read; if the procedure returns no result set,
                    // Tables[0] throws and the catch reports it.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull value, so a NULL in any of these
                            // five columns turns the whole call into an error response.
                            resultList.Add(new AssignBedToStudentBO
                            {

                                BedId = Convert.ToInt32(dr["BedId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                AssignedId = Convert.ToInt32(dr["AssignedId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                            });
                        }

                        // Example: three returned rows give responseObject with three items and
                        // RecordCount 3, beside the procedure's own code and message.
                        objDataResponse.responseObject = resultList;
                        objDataResponse.responseCode = Rcode;
                        objDataResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objDataResponse.responseMessage = Rmessage;
                    }
                    else
                    {

                        // With no rows, responseObject stays unset and only the procedure's code
                        // and message pass through.
                        objDataResponse.responseCode = Rcode;
                        objDataResponse.responseMessage = Rmessage;
                        objDataResponse.RecordCount = 0;

                    }
                }
            }
            catch (Exception ex)
            {
                objDataResponse.responseCode = "0";
                objDataResponse.RecordCount = 0;
                objDataResponse.responseMessage = ex.Message;
            }
            return objDataResponse;
            
        }

    }
}

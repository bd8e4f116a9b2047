/*
 * Saves, reads or deletes staff agenda assignments for a meeting record through one stored
 * procedure, and the request's Action text picks which parameters are sent. The call builds a SQL
 * Server parameter list, runs the procedure into a DataSet, reads the @Rcode and @Rmessage
 * outputs, and maps the first result table into StaffAssignList rows wrapped in a
 * ResponseAssignAgendaMOMBO. Callers reach it through the lazily created shared instance from
 * _getInstance. Any exception, including a missing result table, is not thrown to the caller but
 * returned as a response with code "0" and the exception text.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class AssignAgenda
    {
        /// <summary>
        /// Backing field for the shared instance; stays null until _getInstance is first read.
        /// </summary>
        static AssignAgenda objectSaveGetAssignAgendaDetails;
        public static AssignAgenda _getInstance
        {
            // Creates the instance on first read and hands back that same object on every later
            // read.
            get
            {
                if (objectSaveGetAssignAgendaDetails == null)
                {
                    objectSaveGetAssignAgendaDetails = new AssignAgenda();
                }
                return objectSaveGetAssignAgendaDetails;
            }
        }
        /// <summary>
        /// Replaced on every SaveGetAssignAgendaMOM call with that call's row list, so on the
        /// shared instance it only reflects the most recent call.
        /// </summary>
        public List<StaffAssignList> objStaffAssignList { get; set; }

        #region AssignAgendaMOM
        /// <summary>
        /// When the procedure runs, responseCode and responseMessage come from its outputs and
        /// RecordCount is the first table's row count; responseObject is set only when that table
        /// has rows.
        /// </summary>
        public ResponseAssignAgendaMOMBO SaveGetAssignAgendaMOM(SaveGetAssignAgendaDetailsBO obSaveGetAssignAgendaDetailsBO)
        {
            ResponseAssignAgendaMOMBO objResSaveGetAssignAgendaDetailsBO = new ResponseAssignAgendaMOMBO();
            try
            {
                System.Data.DataSet objDataSet = new System.Data.DataSet();
                Hashtable hashTable = new Hashtable();
                // The connection string is read from the "Setting" hashtable in application state,
                // so this needs HttpContext.Current; without a request context the access throws
                // and the catch reports it.
                CommandExecutor objAdoExt = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])
                    ["ConnectionString"], true);

                //SP Table name
                string[] tableName = { "AssignedMomAgenda" };
                /******start to  Bulk data Submission ***/

                SpParameters objSpParametersTableCustomized = new SpParameters(RdbmsType.SqlServer);
                // @Action goes out on every path. The comparisons below lower-case it, so "Save",
                // "SAVE" and "save" take the same branch, and a null Action throws there and ends
                // in the catch.
                objSpParametersTableCustomized.Add("@Action", DbType.String, obSaveGetAssignAgendaDetailsBO.Action, ParameterDirection.Input);

                // An Action that matches none of save, get or delete adds no inputs beyond
                // @Action, and the procedure still runs with only the two outputs added.
                if (obSaveGetAssignAgendaDetailsBO.Action.ToLower() == "save")
                {
                    // Columns are added by name in the same order the row values are passed below;
                    // SQL Server matches a structured parameter to its table type by column
                    // position, so both lists must keep the same order.
                    DataTable dtAgenda = new DataTable();
                    dtAgenda.Columns.Add("Agenda");
                    dtAgenda.Columns.Add("AssignBy");
                    dtAgenda.Columns.Add("AssignTo");
                    dtAgenda.Columns.Add("AgendaTimeFrame");
                    dtAgenda.Columns.Add("DesignationName");
                    dtAgenda.Columns.Add("MobileNo");
                    // Each staff entry becomes one row, so three assignees give a three-row table;
                    // an empty list sends an empty table, and a null list throws and ends in the
                    // catch.
                    foreach (var item in obSaveGetAssignAgendaDetailsBO.AssignedAgendaToStaff)
                    {
                        dtAgenda.Rows.Add(item.Agenda, item.AssignBy,item.AssignTo, item.AgendaTimeFrame, item.DesignationName, item.MobileNo);
                    }


                    // AddSQL takes a SqlDbType, which is needed for Structured; the scalar
                    // parameters use Add with DbType.
                    objSpParametersTableCustomized.AddSQL("@AssignedAgendaToStaff", SqlDbType.Structured, dtAgenda, ParameterDirection.Input);
                    // Save names no existing row: @Id is sent as null.
                    objSpParametersTableCustomized.Add("@Id", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@BranchId", DbType.Int32, obSaveGetAssignAgendaDetailsBO.BranchId, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@AgendaId", DbType.Int32, obSaveGetAssignAgendaDetailsBO.AgendaId, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@AssignBy", DbType.String, obSaveGetAssignAgendaDetailsBO.AssignBy, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@InchargeId", DbType.String, obSaveGetAssignAgendaDetailsBO.InchargeId, ParameterDirection.Input);

                }
                else if (obSaveGetAssignAgendaDetailsBO.Action.ToLower() == "get")
                {
                    // Get sends the same scalar parameters as save, without the staff table and
                    // with @Id null.
                    objSpParametersTableCustomized.Add("@Id", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@BranchId", DbType.Int32, obSaveGetAssignAgendaDetailsBO.BranchId, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@AgendaId", DbType.Int32, obSaveGetAssignAgendaDetailsBO.AgendaId, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@AssignBy", DbType.Int32, obSaveGetAssignAgendaDetailsBO.AssignBy, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@InchargeId", DbType.Int32, obSaveGetAssignAgendaDetailsBO.InchargeId, ParameterDirection.Input);
                }
                else if (obSaveGetAssignAgendaDetailsBO.Action.ToLower() == "delete")
                {

                    // Delete identifies the row through @Id and sends no @AssignBy.
                    objSpParametersTableCustomized.Add("@BranchId", DbType.Int32, obSaveGetAssignAgendaDetailsBO.BranchId, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@AgendaId", DbType.Int32, obSaveGetAssignAgendaDetailsBO.AgendaId, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@Id", DbType.Int32, obSaveGetAssignAgendaDetailsBO.Id, ParameterDirection.Input);
                    objSpParametersTableCustomized.Add("@InchargeId", DbType.Int32, obSaveGetAssignAgendaDetailsBO.InchargeId, ParameterDirection.Input);
                }

                // Outputs are declared after the inputs and read back only once ExecuteDataSet has
                // returned.
                objSpParametersTableCustomized.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objSpParametersTableCustomized.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objAdoExt.ExecuteDataSet(CommandType.StoredProcedure, "examptc.SaveGetAsssignAgendaMom_Testing21july", objDataSet, tableName,
                    objSpParametersTableCustomized);
                /******end to  Bulk data Submission ***/

                string ResponseCode = Convert.ToString(objSpParametersTableCustomized.GetOutputParamValue("@Rcode"));
                // Convert.ToString yields an empty string for a null or DBNull output value.
                string ResponseMessage = Convert.ToString(objSpParametersTableCustomized.GetOutputParamValue("@Rmessage"));

                objResSaveGetAssignAgendaDetailsBO.responseCode = ResponseCode;
                // Reading Tables[0] throws when the procedure returns no result set, which sends
                // control to the catch with code "0".
                objResSaveGetAssignAgendaDetailsBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                objResSaveGetAssignAgendaDetailsBO.responseMessage = ResponseMessage;

                List<StaffAssignList> staffAssignList = new List<StaffAssignList>();
                // The list is stored on the instance before it is filled, so the property and the
                // response share the same list object.
                objStaffAssignList = staffAssignList;
                if (objDataSet != null)
                {
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        // Columns are read by name; a missing column, or DBNull in Id, BranchId,
                        // AgendaId or InchargeId, throws in the conversion and fails the whole
                        // call, while DBNull in a text column becomes an empty string.
                        foreach (DataRow Row in objDataSet.Tables[0].Rows)
                        {
                            staffAssignList.Add(new StaffAssignList
                            {
                                Id = Convert.ToInt32(Row["Id"]),
                                BranchId = Convert.ToInt32(Row["BranchId"]),
                                AgendaId = Convert.ToInt32(Row["AgendaId"]),
                                Agenda = Convert.ToString(Row["Agenda"]),
                                AssignBy = Convert.ToString(Row["AssignBy"]),
                                InchargeId = Convert.ToInt32(Row["InchargeId"]),
                                AssignByStaff= Convert.ToString(Row["AssignByStaff"]),
                                AssignToStaff = Convert.ToString(Row["AssignToStaff"]),
                                AssignTo = Convert.ToString(Row["AssignTo"]),
                                AgendaTimeFrame = Convert.ToString(Row["AgendaTimeFrame"]),
                                DesignationName = Convert.ToString(Row["DesignationName"]),
                                MobileNo = Convert.ToString(Row["MobileNo"])
                            });
                        }
                        // The rows are wrapped in one SaveGetAssignAgendaDetailsBO inside a
                        // one-item list; five result rows give RecordCount 5 and a responseObject
                        // whose single item holds a StaffAssignList of five entries.
                        List<SaveGetAssignAgendaDetailsBO> saveGetAssignAgendaDetailsBORecord = new List<SaveGetAssignAgendaDetailsBO>();
                        saveGetAssignAgendaDetailsBORecord.Add(new SaveGetAssignAgendaDetailsBO
                        {
                            StaffAssignList = staffAssignList
                        });
                        objResSaveGetAssignAgendaDetailsBO.responseCode = ResponseCode;
                        objResSaveGetAssignAgendaDetailsBO.responseMessage = ResponseMessage;
                        objResSaveGetAssignAgendaDetailsBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                        objResSaveGetAssignAgendaDetailsBO.responseObject = saveGetAssignAgendaDetailsBORecord;
                    }
                    else
                    {
                        // With no rows the procedure's own code and message are kept, so a save or
                        // delete that leaves no rows still answers as the procedure did.
                        objResSaveGetAssignAgendaDetailsBO.responseMessage = ResponseMessage;
                        objResSaveGetAssignAgendaDetailsBO.RecordCount = 0;
                        objResSaveGetAssignAgendaDetailsBO.responseCode = ResponseCode;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure responseObject stays unset and the code is "0".
                objResSaveGetAssignAgendaDetailsBO.responseCode = "0";
                objResSaveGetAssignAgendaDetailsBO.RecordCount = 0;
                objResSaveGetAssignAgendaDetailsBO.responseMessage = ex.Message;
            }
            return objResSaveGetAssignAgendaDetailsBO;
        }
        #endregion AssignAgendaMOM
    }
}

/*
 * Runs one stored procedure for enquiry-bot questions and answers. It picks which input values to
 * send from the lower-cased Action of the request object, then turns the first result table into
 * QuestionMasterBO rows. Those rows are wrapped in a ResponseQuestionMasterBO along with the
 * procedure's output code and message. Callers reach the method through the lazily created shared
 * instance in _getInstance. Each call that gets past execution also replaces
 * objQuestionMasterBOList on that instance, and any exception becomes a failure response instead
 * of propagating.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.EnquiryBot.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.EnquiryBot.API
{
    public class QuestionMaster
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until the property is first read.
        /// </summary>
        private static QuestionMaster questionMaster;
        /// <summary>
        /// Creates the instance on first access and returns the same object afterwards, so
        /// objQuestionMasterBOList is shared by every caller that goes through this property.
        /// </summary>
        public static QuestionMaster _getInstance
        {
            get
            {
                if (questionMaster == null)
                {
                    questionMaster = new QuestionMaster();
                }
                return questionMaster;
            }
        }

        /// <summary>
        /// Replaced on each call with the list about to be filled, before any rows are added. It
        /// stays empty when the result has no rows, and keeps the previous call's list if an
        /// exception is thrown before this point.
        /// </summary>
        public List<QuestionMasterBO> objQuestionMasterBOList { get; set; }
        #region CRUD


        /// <summary>
        /// Action decides the parameter values: "save" and "update" in any letter case send the
        /// question fields, "getbyparentquestionid" sends only ParentQuestionId, and any other
        /// action sends nulls for every field. A null Action throws on ToLower and ends in the
        /// catch block with responseCode "0".
        /// </summary>
        public ResponseQuestionMasterBO AddUpdateGetQuestionMaster(QuestionMasterBO objQuestionMasterBO)
        {
            ResponseQuestionMasterBO resQuestionMasterBO = new ResponseQuestionMasterBO();
            try
            {
                Hashtable hst = new Hashtable();
                // Reads the connection string from the Hashtable stored in application state under
                // "Setting". Outside an ASP.NET request HttpContext.Current is null, so the
                // dereference throws and the call returns the failure response.
                CommandExecutor cmdExe = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] table_names = { "Question Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                //-----------------Input variables--------
                sp.Add("@Action", DbType.String, objQuestionMasterBO.Action, ParameterDirection.Input);
                // Every branch adds the same eight named parameters with different values, so the
                // procedure receives a full parameter set whatever the action.
                if (objQuestionMasterBO.Action.ToLower() == "save" || objQuestionMasterBO.Action.ToLower() == "update")
                {
                    if (objQuestionMasterBO.Action.ToLower() == "save")
                    {
                        // On save the caller's QuestionId is not sent; update passes it to name
                        // the row being changed.
                        sp.Add("@QuestionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@QuestionId", DbType.Int32, objQuestionMasterBO.QuestionId, ParameterDirection.Input);
                    }
                    sp.Add("@BranchId", DbType.Int32, objQuestionMasterBO.BranchId, ParameterDirection.Input);
                    sp.Add("@Question", DbType.String, objQuestionMasterBO.Question, ParameterDirection.Input);
                    sp.Add("@Answer", DbType.String, objQuestionMasterBO.Answer, ParameterDirection.Input);
                    sp.Add("@ParentQuestionId", DbType.String, objQuestionMasterBO.ParentQuestionId, ParameterDirection.Input);
                    // IsActive and CreatedOn go as null on save and update; the request object's
                    // values for them are not passed.
                    sp.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, objQuestionMasterBO.CreatedBy, ParameterDirection.Input);
                    sp.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objQuestionMasterBO.Action.ToLower() == "GetByParentQuestionId".ToLower())
                {
                    sp.Add("@QuestionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Question", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Answer", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ParentQuestionId", DbType.String, objQuestionMasterBO.ParentQuestionId, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else
                {
                    sp.Add("@QuestionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Question", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Answer", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ParentQuestionId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // Added for every action, after the branch-specific parameters.
                sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                //-----------------Output variables--------
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // @Rcode and @Rmessage are outputs read back after execution; Rcode is converted
                // to a string, so a returned 1 becomes "1" in responseCode.
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                //----------------------------------------

                cmdExe.ExecuteDataSet(CommandType.StoredProcedure, "[EnquiryBot].[SaveQuestionforEnquiryBot]", ds, table_names, sp);
                // get Output from sp 
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                // A new list is created per call and assigned to the property before filling, so
                // the property and responseObject end up referring to the same list.
                List<QuestionMasterBO> questionList = new List<QuestionMasterBO>();
                objQuestionMasterBOList = questionList;
                if (ds != null)
                {
                    // Only the first table is read. With no rows, responseObject stays unset and
                    // the procedure's message is replaced by "Data Not Available" while its Rcode
                    // is kept, so a save or update that returns no rows still reports the
                    // procedure's code.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drw in ds.Tables[0].Rows)
                        {
                            // Integer columns go through Convert.ToInt32, which throws on DBNull,
                            // so a null in any of them (or a missing column) aborts the loop and
                            // yields the failure response. String columns become empty strings for
                            // DBNull.
                            questionList.Add(new QuestionMasterBO()
                            {
                                QuestionId = Convert.ToInt32(drw["QuestionId"]),
                                BranchId = Convert.ToInt32(drw["BranchId"]),
                                BranchName = Convert.ToString(drw["BranchName"]),
                                Question = Convert.ToString(drw["Question"]),
                                ParentQuestion = Convert.ToString(drw["ParentQuestion"]),
                                Answer = Convert.ToString(drw["Answer"]),
                                UserName = Convert.ToString(drw["UserName"]),
                                RelationId = Convert.ToInt32(drw["RelationId"]),
                                ParentQuestionId = Convert.ToInt32(drw["ParentQuestionId"]),
                                ChildQuestionId = Convert.ToInt32(drw["ChildQuestionId"]),
                                IsActive = Convert.ToInt32(drw["IsActive"]),
                                CreatedBy = Convert.ToString(drw["CreatedBy"]),
                                CreatedOn = Convert.ToString(drw["CreatedOn"]),
                                IpAddress = Convert.ToString(drw["IpAddress"]),
                            });
                        }
                        resQuestionMasterBO.responseObject = questionList;
                        resQuestionMasterBO.responseCode = Rcode;
                        // RecordCount is the row count of the first table, e.g. 3 rows give
                        // RecordCount 3 and three list entries.
                        resQuestionMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                        resQuestionMasterBO.responseMessage = Rmessage;
                    }
                    else
                    {
                        resQuestionMasterBO.responseCode = Rcode;
                        resQuestionMasterBO.responseMessage = "Data Not Available";
                        resQuestionMasterBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception lands here, whether from the configuration lookup, execution or
                // row conversion, with responseCode "0" and no responseObject.
                resQuestionMasterBO.responseCode = "0";
                resQuestionMasterBO.RecordCount = 0;
                resQuestionMasterBO.responseMessage = "Data Not Available";
            }

            return resQuestionMasterBO;
        }
        #endregion
    }
}

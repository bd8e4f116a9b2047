/*
 * Wraps two SQL Server stored procedures for topic records. GetDelTopicList passes the caller's
 * action, chapter id and topic id to SP_GETDelTopicList and maps the returned rows into topic
 * business objects. SaveUpdateTopic sends the topic's fields to SP_AddUpdateTopic and returns the
 * topic id that the procedure leaves in its in/out parameter. Both methods read the connection
 * string from the "Setting" hashtable in the current HTTP application state, so they need a live
 * request context. Each returns a ResponseTopic carrying the procedure's @Rcode and @Rmessage; any
 * exception instead yields code "0", the exception message and a null object.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
namespace BusinessLayer.VALRIVEX.API
{
    public class Topic
    {
        /// <summary>
        /// Backing field for the shared instance, created on first access through _getInstance and
        /// reused after that.
        /// </summary>
        private static Topic topic;

        public static Topic _getInstance
        {
            get
            {
                if (topic == null)
                {
                    topic = new Topic();
                }
                return topic;
            }
        }

        #region Variable Assignment

        List<BusinessLayer.VALRIVEX.BO.Topic> objTopicList { get; set; }
        #endregion

        public ResponseTopic GetDelTopicList(BusinessLayer.VALRIVEX.BO.Topic objTopic)
        {
            ResponseTopic objResponse = new ResponseTopic();
            try
            {
                // The settings lookup and casts sit inside the try, so a missing HTTP context or
                // setting does not escape. It comes back as response code "0" with the exception
                // text.
                CommandExecutor _commandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet _dataset = new DataSet();
                // Names the first result table; only Tables[0] is read below.
                string[] strtablename = { "Topic Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objTopic.Action, ParameterDirection.Input);
                objSpParameters.Add("@ChapterMasterId", DbType.Int32, objTopic.ChapterId, ParameterDirection.Input);
                objSpParameters.Add("@TopicMasterId", DbType.Int32, objTopic.TopicId, ParameterDirection.Input);
                // The output parameters are declared with placeholder values and read back only
                // after the procedure has run.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelTopicList", _dataset, strtablename, objSpParameters);
                // If an output comes back null or DBNull, Convert.ToString yields an empty string
                // rather than throwing.
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Topic> objTopicList = new List<BusinessLayer.VALRIVEX.BO.Topic>();
                // When no table comes back, the list stays empty but the response is still built
                // with the procedure's code and message.
                if (_dataset != null && _dataset.Tables.Count > 0 && _dataset.Tables[0] != null)
                {
                    foreach (DataRow row in _dataset.Tables[0].Rows)
                    {
                        // Convert.ToInt32 throws on a DBNull column, so one null id or code in any
                        // row sends the whole call to the catch and discards all rows. A missing
                        // column does the same.
                        objTopicList.Add(new BusinessLayer.VALRIVEX.BO.Topic
                        {
                            TopicId = Convert.ToInt32(row["TopicMasterId"]),
                            TopicName = Convert.ToString(row["TopicName"]),
                            TopicDescription = Convert.ToString(row["TopicDescription"]),
                            TopicCode = Convert.ToInt32(row["TopicCode"]),
                            IsActive = Convert.ToInt32(row["IsActive"]),
                            ChapterId = Convert.ToInt32(row["ChapterMasterId"]),
                            ChapterName = Convert.ToString(row["ChapterName"]),
                            SubjectId = Convert.ToInt32(row["SubjectMasterID"]),
                            SubjectName = Convert.ToString(row["SubjectName"]),
                            ClassId = Convert.ToInt32(row["ClassMasterId"]),
                            ClassName = Convert.ToString(row["ClassMasterName"]),
                            ClassSubjectId = Convert.ToInt32(row["ClassSubjectId"])
                        });
                    }
                }
                objResponse = new ResponseTopic()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objTopicList
                };
                return (objResponse);
            }
            catch (Exception ex)
            {
                // Callers tell this failure path apart by the null responseObject and the code
                // "0".
                objResponse = new ResponseTopic()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return (objResponse);
            }
        }
        public ResponseTopic SaveUpdateTopic(BusinessLayer.VALRIVEX.BO.Topic objTopic)
        {
            ResponseTopic objResponse = null;
            try
            {
                CommandExecutor _commandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Sent as in/out, so the caller's TopicId goes in and the value the procedure
                // leaves in it is read back afterwards.
                objSpParameters.Add("@TopicId", DbType.Int32, objTopic.TopicId, ParameterDirection.InputOutput);
                objSpParameters.Add("@ChapterId", DbType.String, objTopic.ChapterId, ParameterDirection.Input);
                objSpParameters.Add("@TopicName", DbType.String, objTopic.TopicName, ParameterDirection.Input);
                objSpParameters.Add("@TopicCode", DbType.String, objTopic.TopicCode, ParameterDirection.Input);
                objSpParameters.Add("@TopicDescription", DbType.String, objTopic.TopicDescription, ParameterDirection.Input);
                // Each save is stamped with the address returned by CommonMethods.GetIPAddress().
                objSpParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@InsertedUserID", DbType.String, objTopic.InsertedUserID, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Run as a non-query, so only the output parameters carry results back.
                _commandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateTopic", objSpParameters);
                string rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // If the procedure leaves @TopicId null, this gives "". Convert.ToInt32("") below
                // then throws FormatException, and the caller gets code "0".
                string topicid = Convert.ToString(objSpParameters.GetOutputParamValue("@TopicId"));
                List<BusinessLayer.VALRIVEX.BO.Topic> objTopicList = new List<BusinessLayer.VALRIVEX.BO.Topic>();
                // The returned list holds a single topic with only TopicId set; its other fields
                // keep their defaults.
                objTopicList.Add(new BusinessLayer.VALRIVEX.BO.Topic
                {
                    TopicId = Convert.ToInt32(topicid)
                });
                objResponse = new ResponseTopic();
                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
                objResponse.responseObject = objTopicList;
            }
            catch (Exception ex)
            {
                objResponse = new ResponseTopic();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return (objResponse);
            }
            // Reached only on success; the catch block returns on its own.
            return (objResponse);
        }
    }
}

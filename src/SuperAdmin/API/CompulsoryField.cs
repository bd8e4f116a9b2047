/*
 * Loads the list of compulsory fields for one column type from the [Greeting].[GetCompulsoryField]
 * stored procedure. Callers use a single shared instance obtained through _getInstance.
 * GetCompulsoryField sends the action and column type, reads back a return code and message, and
 * maps each row to a CompulsoryFieldBO. Unlike the other lookups here, a failure reports the
 * exception's own message to the caller.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Collections;
using System.Configuration;



namespace BusinessLayer.SuperAdmin.API
{
    public class CompulsoryField
    {
        #region "Private Area SingleTon"
        private static CompulsoryField compulsoryField;
        #endregion;

        #region "Propert Area SingleTon"
        public static CompulsoryField _getInstance
        {
            get
            {
                // Built on the first read; later reads return the same instance.
                if (compulsoryField == null)
                {
                    compulsoryField = new CompulsoryField();
                }

                return compulsoryField;
            }

        }
        #endregion;
        public List<CompulsoryFieldBO> objCompulsoryFieldBOList { get; set; }
        public List<CompulsoryFieldBO> objCompulsoryFieldImagesList { get; set; }


        public ResponseCompulsoryFieldBO GetCompulsoryField(CompulsoryFieldBO objCompulsoryFieldBO)
        {
            ResponseCompulsoryFieldBO objResponse = new ResponseCompulsoryFieldBO();
            try
            {
                Hashtable objHashTableApplication = new Hashtable();
                // The connection string comes from the application-wide "Setting" Hashtable. If
                // there is no HttpContext, no table or no entry, an exception is raised and
                // handled by the catch below.
                objHashTableApplication = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor objCE = new CommandExecutor(objHashTableApplication["ConnectionString"].ToString(), true);
                DataSet dsDropDownBranch = new DataSet();
                string[] strTableNames = new string[] { "tblCompulsoryField" };

                //For DB
                SpParameters oSpParameters = new SpParameters(RdbmsType.SqlServer);
                oSpParameters.Add("@Action", DbType.String, objCompulsoryFieldBO.Action, ParameterDirection.Input);
                // ColumnType is passed as given and also comes back on each row. The procedure's
                // output is therefore what selects which fields appear.
                oSpParameters.Add("@ColumnType", DbType.String, objCompulsoryFieldBO.ColumnType, ParameterDirection.Input);
                oSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCE.ExecuteDataSet(CommandType.StoredProcedure, "[Greeting].[GetCompulsoryField]", dsDropDownBranch, strTableNames, oSpParameters);
                // Read only after execution, when the procedure has set the outputs; a null value
                // becomes an empty string.
                string ResponseCode = Convert.ToString(oSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(oSpParameters.GetOutputParamValue("@Rmessage"));

            
                List<CompulsoryFieldBO> objCompulsoryFieldBOList = new List<CompulsoryFieldBO>();




                if (dsDropDownBranch != null)
                {

                    // The row count picks the branch. Any rows are all mapped; none means an empty
                    // result that still carries the procedure's code and message.
                    if (dsDropDownBranch.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow showCaseRows in dsDropDownBranch.Tables[0].Rows)
                        {
                            // Id must be convertible to Int32. A NULL there, or a missing column,
                            // throws and ends in the catch, while NULL text columns become empty
                            // strings.
                            objCompulsoryFieldBOList.Add(new CompulsoryFieldBO
                            {
                                Id = Convert.ToInt32(showCaseRows["Id"]),
                                CompulsoryColumnName = Convert.ToString(showCaseRows["CompulsoryColumnName"]),
                                ColumnType = Convert.ToString(showCaseRows["ColumnType"])
                            });
                        }

                   
                        objResponse.responseObject = objCompulsoryFieldBOList;
                        objResponse.responseCode = ResponseCode;
                        objResponse.RecordCount = dsDropDownBranch.Tables[0].Rows.Count;

                        objResponse.responseMessage = ResponseMessage;
                    }

                    else
                    {


                        // Unlike AppPromote, an empty result keeps the procedure's own code and
                        // message, so callers can tell why nothing came back.
                        objResponse.responseCode = ResponseCode;
                        objResponse.responseMessage = ResponseMessage;
                        objResponse.RecordCount = 0;
                    }
                }

            }
            catch (Exception objException)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                // On any exception the code is "0" and the message is the exception text itself,
                // not a fixed phrase.
                objResponse.responseMessage = objException.Message.ToString();
            }
            return objResponse;
        }



    }
}

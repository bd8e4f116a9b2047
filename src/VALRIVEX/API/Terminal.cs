/*
 * Fetches terminals through SP_GETDelTerminalList from a shared instance. The action comes from a
 * common request object, and the transport and terminal ids come from a terminal object. After the
 * call it reads @Rcode and @Rmessage and maps each row of the first result set to a terminal
 * holding only its id and name. Failures, including a missing web request context, come back as
 * code "0" with the exception message and a null list.
 */
using System.Collections.Generic;
using System.Data;
using System;
using dal;
using System.Collections;
using BusinessLayer.VALRIVEX.BO;


namespace BusinessLayer.VALRIVEX.API
{
    public class Terminal
    {
        /// <summary>
        /// Backing field for _getInstance. It is created on first access with an unlocked null
        /// check, so two first calls at once can each build an instance.
        /// </summary>
        private static Terminal terminal;

        public static Terminal _getInstance
        {
            get
            {
                if (terminal == null)
                {
                    terminal = new Terminal();
                }
                return terminal;
            }
        }

        /// <summary>
        /// GetTerminalList builds a local list of the same name, so this property stays unset.
        /// </summary>
        private List<BusinessLayer.VALRIVEX.BO.Terminal> objTerminalList { get; set; }
        /// <summary>
        /// A null objCommon or objTerminal throws while the parameters are built and is returned
        /// through the catch as code "0".
        /// </summary>
        public ResponseTerminal GetTerminalList(BusinessLayer.VALRIVEX.BO.Terminal objTerminal, BO.Common objCommon)
        {
            ResponseTerminal objCommonResponse = new ResponseTerminal();

            try
            {
                Hashtable htTransaction = new Hashtable();

                //read configuration
                CommandExecutor commandExecutor = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSetTransaction = new DataSet();

                string[] arrTables = { "Terminal Master" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                spParameters.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                spParameters.Add("@TransportId", DbType.Int32, objTerminal.TransportId, ParameterDirection.Input);
                spParameters.Add("@TerminalId", DbType.Int32, objTerminal.TerminalId, ParameterDirection.Input);

                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelTerminalList", dataSetTransaction, arrTables, spParameters);


                string resultCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string resultMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));


                List<BusinessLayer.VALRIVEX.BO.Terminal> objTerminalList = new List<BusinessLayer.VALRIVEX.BO.Terminal>();

                // With no result set, the response still carries the output codes and an empty,
                // non-null list.
                if (dataSetTransaction != null && dataSetTransaction.Tables.Count > 0 && dataSetTransaction.Tables[0] != null)
                {
                    {
                        foreach (DataRow row in dataSetTransaction.Tables[0].Rows)
                        {
                            // Only TerminalId and TerminalName are read. TerminalId throws on
                            // DBNull through Convert.ToInt32, while a DBNull name becomes an empty
                            // string.
                            objTerminalList.Add(new BusinessLayer.VALRIVEX.BO.Terminal()
                            {
                                TerminalId = Convert.ToInt32(row["TerminalId"]),
                                TerminalName = Convert.ToString(row["TerminalName"])
                            });
                        }

                    }

                }

                return new ResponseTerminal() { responseCode = resultCode, responseMessage = resultMessage, responseObject = objTerminalList };



            }
            catch (Exception exp)
            {
                new System.Diagnostics.StackTrace();
                return new ResponseTerminal() { responseCode = "0", responseMessage = exp.Message, responseObject = null };
            }
        }
    }
}

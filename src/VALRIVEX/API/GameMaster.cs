/*
 * Wraps game stored procedures behind one shared instance. It can list a school's games, fetch
 * certificate details for students of a branch, class, section and game, and assign games to
 * students in bulk through a table-valued parameter. It can also save or list games through one
 * procedure driven by an action word. Every method reads the connection string from the current
 * HTTP application's "Setting" hashtable and returns a ResponseGameMaster carrying the procedure's
 * @Rcode and @RMessage outputs. Row results are wrapped in a single BO GameMaster whose GameList
 * holds the rows. An exception becomes a response with code "0" and the exception message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using BusinessLayer.VALRIVEX.BO;
using BusinessLayer.CommonClass;
using dal;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Inside this class the bare name GameMaster means this API class, so every method spells out
    /// BusinessLayer.VALRIVEX.BO.GameMaster for the business-object parameter and result items.
    /// </summary>
    public class GameMaster
    {
        #region Get Instance Current Data
        /// <summary>
        /// Lazily created shared instance with no locking.
        /// </summary>
        private static GameMaster gamemaster;
        /// <summary>
        /// Return Object For Get Instance Current Table details.
        /// </summary>
        public static GameMaster _getInstance
        {
            get
            {
                // The first read creates the instance; every later read returns the same object.
                if (gamemaster == null)
                {
                    gamemaster = new GameMaster();
                }
                return gamemaster;
            }
        }
        #endregion
        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        public List<GameList> objGameList { get; set; }
        /// <summary>
        /// Lists game ids and names for the given SchoolId and Adm through dbo.GetGameNameAndId.
        /// </summary>
        public ResponseGameMaster BindGame(BusinessLayer.VALRIVEX.BO.GameMaster objGameMaster)
        {
            ResponseGameMaster objResponseGame = null;
            try
            {
                Hashtable ht = new Hashtable();
                // A missing "Setting" hashtable or "ConnectionString" entry throws here, and the
                // catch returns code "0".
                string strConn = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor cmdExecuter = new CommandExecutor(strConn, true);
                DataSet ds = new DataSet();
                String[] TableNames = new String[1];
                TableNames[0] = "Question";
                SpParameters oParaCol = new SpParameters(RdbmsType.SqlServer);

                oParaCol.Add("@SchoolId", System.Data.DbType.Int32, objGameMaster.SchoolId, ParameterDirection.Input);
                oParaCol.Add("@Adm", System.Data.DbType.String, objGameMaster.Adm, ParameterDirection.Input);
                oParaCol.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oParaCol.Add("@RMessage", DbType.String, "", ParameterDirection.Output);
                // The result table, if any, is read below by index rather than by the "Question"
                // name.
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetGameNameAndId", ds, TableNames, oParaCol);
                string Rcode = Convert.ToString(oParaCol.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(oParaCol.GetOutputParamValue("@RMessage"));
                List<GameList> objGameList = new List<GameList>();
                if (ds != null)
                {
                    // Unlike ExamSeatingRoom, a table count other than one does not null the
                    // result: the list simply stays empty and is still wrapped and returned.
                    if (ds.Tables.Count == 1)
                    {
                        // GameId must be non-null in every row, or Convert.ToInt32 throws and the
                        // caller gets code "0" instead of the list.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objGameList.Add(new GameList()
                            {
                                GameId = Convert.ToInt32(dr["GameId"])
                                 ,GameName = Convert.ToString(dr["GameName"]),


                            });
                        }
                    }
                }
                // The list is wrapped in one BO GameMaster, so responseObject always has exactly
                // one element on success, e.g. five games give one wrapper holding five GameList
                // items.
                List<BusinessLayer.VALRIVEX.BO.GameMaster> objTaxMasterList = new List<BusinessLayer.VALRIVEX.BO.GameMaster>();
                objTaxMasterList.Add(new BusinessLayer.VALRIVEX.BO.GameMaster()
                {
                    GameList = objGameList
                });

                // RecordCount is not set by this method; callers get the list length only from
                // GameList.
                objResponseGame = new ResponseGameMaster();
                objResponseGame.responseCode = Rcode;
                objResponseGame.responseMessage = RMessage;
                objResponseGame.responseObject = objTaxMasterList;
            }
            catch (Exception ex)
            {
                objResponseGame = new ResponseGameMaster();
                objResponseGame.responseCode = "0";
                objResponseGame.responseMessage = ex.Message;
                objResponseGame.responseObject = null;
                return objResponseGame;
            }
            return objResponseGame;
        }

        /// <summary>
        /// Returns student details for the certificate of one game, filtered by branch, class, game
        /// and section.
        /// </summary>
        public ResponseGameMaster GetStudentGameCertificate(BusinessLayer.VALRIVEX.BO.GameMaster objGameMaster)
        {
            ResponseGameMaster objResponseGame = null;
            try
            {
                Hashtable ht = new Hashtable();
                string strConn = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor cmdExecuter = new CommandExecutor(strConn, true);
                DataSet ds = new DataSet();
                String[] TableNames = new String[1];
                TableNames[0] = "Question";
                SpParameters oParaCol = new SpParameters(RdbmsType.SqlServer);

                oParaCol.Add("@BranchId", System.Data.DbType.Int32, objGameMaster.BranchId, ParameterDirection.Input);
                oParaCol.Add("@ClassId", System.Data.DbType.Int32, objGameMaster.ClassId, ParameterDirection.Input);
                oParaCol.Add("@GameId", System.Data.DbType.Int32, objGameMaster.GameId, ParameterDirection.Input);
                oParaCol.Add("@SectionId", System.Data.DbType.Int32, objGameMaster.SectionId, ParameterDirection.Input);
                oParaCol.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oParaCol.Add("@RMessage", DbType.String, "", ParameterDirection.Output);
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudentGameCertificate", ds, TableNames, oParaCol);
                string Rcode = Convert.ToString(oParaCol.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(oParaCol.GetOutputParamValue("@RMessage"));
                List<GameList> objGameList = new List<GameList>();
                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        // Every column is read with Convert.ToString, so null values become empty
                        // strings and no cast can fail; only a missing column makes the DataRow
                        // indexer throw, which ends in the catch.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objGameList.Add(new GameList()
                            {
                                StudentName = Convert.ToString(dr["StudentName"]),
                                SRNNo = Convert.ToString(dr["SRNNo"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                AdmissionDate = Convert.ToString(dr["AdmissionDate"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                ClassMasterName = Convert.ToString(dr["ClassMasterName"]),
                                GameName = Convert.ToString(dr["GameName"])
                            });
                        }
                    }
                }
                // Rows are wrapped the same way as in BindGame, in a single GameMaster holding the
                // whole list.
                List<BusinessLayer.VALRIVEX.BO.GameMaster> objTaxMasterList = new List<BusinessLayer.VALRIVEX.BO.GameMaster>();
                objTaxMasterList.Add(new BusinessLayer.VALRIVEX.BO.GameMaster()
                {
                    GameList = objGameList
                });

                objResponseGame = new ResponseGameMaster();
                objResponseGame.responseCode = Rcode;
                objResponseGame.responseMessage = RMessage;
                objResponseGame.responseObject = objTaxMasterList;
            }
            catch (Exception ex)
            {
                objResponseGame = new ResponseGameMaster();
                objResponseGame.responseCode = "0";
                objResponseGame.responseMessage = ex.Message;
                objResponseGame.responseObject = null;
                return objResponseGame;
            }
            return objResponseGame;
        }
        /// <summary>
        /// Assigns games to students in one call by sending all pairs from GameList as one
        /// table-valued parameter to sp_StudentGameAssignment.
        /// </summary>
        public ResponseGameMaster AssignGameToStudent(BusinessLayer.VALRIVEX.BO.GameMaster objGameMaster)
        {
            ResponseGameMaster objResponseGame = null;
            try
            {
                Hashtable ht = new Hashtable();
                string strConn = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor cmdExecuter = new CommandExecutor(strConn, true);
                DataSet ds = new DataSet();
                String[] TableNames = new String[1];
                TableNames[0] = "Question";
                // Columns added by name alone are of type string, so StudentId and GameId are
                // stored as text in this table before being sent.
                DataTable dtType = new DataTable();
                dtType.Columns.Add("IndexNo");
                dtType.Columns.Add("StudentId");
                dtType.Columns.Add("GameId");
                // IndexNo numbers the rows from 1 in list order, e.g. three GameList items give
                // IndexNo 1, 2 and 3.
                int j = 1;
                // A null GameList throws here and ends in the catch with code "0"; an empty list
                // sends a table with no rows.
                foreach (var item in objGameMaster.GameList)
                {
                    // Values are placed by position, so they must follow the IndexNo, StudentId,
                    // GameId column order declared above.
                    dtType.Rows.Add(
                        j,
                        item.StudentId,
                        item.GameId
                    );

                    j++;
                }
                SpParameters oParaCol = new SpParameters(RdbmsType.SqlServer);
                // SqlDbType.Structured makes SQL Server receive the DataTable as a table-valued
                // parameter, so all rows reach the procedure in one call.
                oParaCol.AddSQL("@lstStudentGameList", SqlDbType.Structured, dtType, ParameterDirection.Input);
                // InsertedUserID is sent as a String here, while the SaveUpdateGame procedure
                // calls below send it as Int32.
                oParaCol.Add("@CreatedBy", System.Data.DbType.String, objGameMaster.InsertedUserID, ParameterDirection.Input);
                oParaCol.Add("@IpAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                oParaCol.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                oParaCol.Add("@RMessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery reads no rows, so only the code and message come back and
                // responseObject keeps its default.
                cmdExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "sp_StudentGameAssignment", oParaCol);
                string Rcode = Convert.ToString(oParaCol.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(oParaCol.GetOutputParamValue("@RMessage"));
                objResponseGame = new ResponseGameMaster();
                objResponseGame.responseCode = Rcode;
                objResponseGame.responseMessage = RMessage;
            }
            catch (Exception ex)
            {
                objResponseGame = new ResponseGameMaster();
                objResponseGame.responseCode = "0";
                objResponseGame.responseMessage = ex.Message;
                objResponseGame.responseObject = null;
                return objResponseGame;
            }
            return objResponseGame;

        }
        /// <summary>
        /// Calls the same SaveUpdateGame procedure and parameters as SaveUpdateGame but through
        /// ExecuteDataSet, so the rows the procedure returns for the given Action become a
        /// GameList.
        /// </summary>
        public ResponseGameMaster GetAssignGameDetail(BusinessLayer.VALRIVEX.BO.GameMaster objGameMaster)
        {

            try
            {
                Hashtable ht = new Hashtable();
                string strConn = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor cmdExecuter = new CommandExecutor(strConn, true);
                DataSet ds = new DataSet();
                string[] TableNames = new string[1];
                TableNames[0] = "StudentMaster";
                SpParameters oParaCol = new SpParameters(RdbmsType.SqlServer);

                // The Action value is passed through unchanged; which rows the procedure returns
                // depends on it, not on any branch in this method.
                oParaCol.Add("@Action", DbType.String, objGameMaster.Action, ParameterDirection.Input);
                oParaCol.Add("@SchoolId", DbType.Int32, objGameMaster.SchoolId, ParameterDirection.Input);
                oParaCol.Add("@Game", System.Data.DbType.String, objGameMaster.GameName, ParameterDirection.Input);
                // A non-numeric InsertedUserID fails when the Int32 parameter is converted, and
                // the catch returns code "0".
                oParaCol.Add("@CreatedBy", System.Data.DbType.Int32, objGameMaster.InsertedUserID, ParameterDirection.Input);
                oParaCol.Add("@IpAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // GameId is sent as a String even though result rows carry it as an integer.
                oParaCol.Add("@GameId", System.Data.DbType.String, objGameMaster.GameId, ParameterDirection.Input);
                oParaCol.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oParaCol.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGame", ds, TableNames, oParaCol);
                string Rcode = Convert.ToString(oParaCol.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(oParaCol.GetOutputParamValue("@Rmessage"));
                List<GameList> objGameList = new List<GameList>();

                if (ds != null)
                {
                    // Any table count above zero is accepted and only the first table is read;
                    // extra tables are ignored.
                    if (ds.Tables.Count > 0)
                    {
                        // GameId and IsActive must be non-null in every row, or Convert.ToInt32
                        // throws and the catch replaces the result.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objGameList.Add(new GameList()
                            {
                                GameId = Convert.ToInt32(dr["GameId"]),
                                GameName = Convert.ToString(dr["GameName"])
                              ,
                                IsActive = Convert.ToInt32(dr["IsActive"])
                            });
                        }
                        // Rows are wrapped in one GameMaster, as in BindGame, with the procedure's
                        // code and message.
                        List<BusinessLayer.VALRIVEX.BO.GameMaster> objTaxMasterList = new List<BusinessLayer.VALRIVEX.BO.GameMaster>();
                        objTaxMasterList.Add(new BusinessLayer.VALRIVEX.BO.GameMaster()
                        {
                            GameList=objGameList
                        });
                        ResponseGameMaster objResponseGame = new ResponseGameMaster();
                        objResponseGame.responseCode = Rcode;
                        objResponseGame.responseMessage = RMessage;
                        objResponseGame.responseObject = objTaxMasterList;
                        return objResponseGame;
                    }
                    else
                    {
                        // With no result table, the procedure's own code and message are dropped
                        // and replaced by code "0" and "Record Not Found !".
                        ResponseGameMaster objResponseGame = new ResponseGameMaster();
                        objResponseGame.responseCode = "0";
                        objResponseGame.responseMessage = "Record Not Found !";
                        objResponseGame.responseObject = null;
                        return objResponseGame;
                    }
                }
                else
                {
                    ResponseGameMaster objResponseGame = new ResponseGameMaster();
                    objResponseGame.responseCode = "0";
                    objResponseGame.responseMessage = "Record Not Found !";
                    objResponseGame.responseObject = null;
                    return objResponseGame;
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message reaches the caller; the stack trace built here is not put into
                // the response.
                StackTrace stackTrace = new StackTrace();
                ResponseGameMaster objResponseGame = new ResponseGameMaster();
                objResponseGame.responseCode = "0";
                objResponseGame.responseMessage = ex.Message;
                objResponseGame.responseObject = null;
                return objResponseGame;
            }
        }
        /// <summary>
        /// Sends the same parameters as GetAssignGameDetail to SaveUpdateGame but through
        /// ExecuteDBQuery, so any rows the procedure returns are ignored and only its code and
        /// message come back.
        /// </summary>
        public ResponseGameMaster SaveUpdateGame(BusinessLayer.VALRIVEX.BO.GameMaster objGameMaster)
        {
            try
            {
                Hashtable ht = new Hashtable();
                string strConn = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor cmdExecuter = new CommandExecutor(strConn, true);
                DataSet ds = new DataSet();
                string[] TableNames = new string[1];
                TableNames[0] = "StudentMaster";
                SpParameters oParaCol = new SpParameters(RdbmsType.SqlServer);

                oParaCol.Add("@Action", DbType.String, objGameMaster.Action, ParameterDirection.Input);
                oParaCol.Add("@SchoolId", DbType.Int32, objGameMaster.SchoolId, ParameterDirection.Input);
                oParaCol.Add("@Game", System.Data.DbType.String, objGameMaster.GameName, ParameterDirection.Input);
                oParaCol.Add("@CreatedBy", System.Data.DbType.Int32, objGameMaster.InsertedUserID, ParameterDirection.Input);
                oParaCol.Add("@IpAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                oParaCol.Add("@GameId", System.Data.DbType.String, objGameMaster.GameId, ParameterDirection.Input);
                oParaCol.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oParaCol.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure's @Rcode and @Rmessage are the only outcome this method reports;
                // responseObject is always null on success.
                cmdExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "SaveUpdateGame", oParaCol);
                string Rcode = Convert.ToString(oParaCol.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(oParaCol.GetOutputParamValue("@Rmessage"));
                ResponseGameMaster objResponseGame = new ResponseGameMaster();
                objResponseGame.responseCode = Rcode;
                objResponseGame.responseMessage = RMessage;
                objResponseGame.responseObject = null;
                return objResponseGame;

            }
            catch (Exception ex)
            {
                // Any exception, including a missing connection setting or a failed parameter
                // conversion, ends here with code "0".
                ResponseGameMaster objResponseGame = new ResponseGameMaster();
                objResponseGame.responseCode = "0";
                objResponseGame.responseMessage = ex.Message;
                objResponseGame.responseObject = null;
                return objResponseGame;
            }
        }
    }
}

/*
 * Calls the OpenBirthdayOrAnniversaryNotificationScreen stored procedure for one branch, parent
 * and date, and merges its two result tables into one list of wish entries, with birthdays first
 * and anniversaries after. Each entry carries the student's, father's and mother's names and
 * images, a frame image, a merged image and the row's WishType. The list is wrapped in a single
 * ParentAppNotificationScreenBO, so a non-zero code always returns exactly one element. Every call
 * builds its own executor, parameters and list, and failures come back as response code "0" rather
 * than as exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.SuperAdmin.BO;
using dal;

namespace BusinessLayer.SuperAdmin.API
{
    public class ParentAppNotificationScreen
    {
        static ParentAppNotificationScreen parentAppNotificationScreen;
        public static ParentAppNotificationScreen _getInstance
        {
            get
            {
                if (parentAppNotificationScreen == null)
                {
                    parentAppNotificationScreen = new ParentAppNotificationScreen();
                }
                return parentAppNotificationScreen;

            }
        }

        /// <summary>
        /// Not filled; each call builds its own list.
        /// </summary>
        public List<WishScreenList> objWishScreenList { get; set; }        
        /// <summary>
        /// A non-zero responseCode carries the procedure's code and message; "0" means either a
        /// not-found result or a caught exception.
        /// </summary>
        public ResponseParentAppNotificationScreenBO GetParentAppNotificationScreenImage(ParentAppNotificationScreenBO objParentAppNotificationScreenBO)
        {
            ResponseParentAppNotificationScreenBO objResponse = new ResponseParentAppNotificationScreenBO();
            try
            {
                Hashtable objTable = new Hashtable();
                CommandExecutor objExecutor = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet objDataSet = new DataSet();
                string rcode = "";
                string rMessage = "";

                //***********Call sp here
                string[] strTable = new string[2] { "Birthday Screen", "Anniversary Screen" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@Action", DbType.String, objParentAppNotificationScreenBO.Action, ParameterDirection.Input);
                objPara.Add("@NotificationDate", DbType.String, objParentAppNotificationScreenBO.NotificationDate, ParameterDirection.Input);
                objPara.Add("@BranchId", DbType.String, objParentAppNotificationScreenBO.BranchId, ParameterDirection.Input);
                objPara.Add("@ParentId", DbType.String, objParentAppNotificationScreenBO.ParentId, ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure must return at least two result sets. The code below reads
                // Tables[0] as birthdays and Tables[1] as anniversaries, and the two names in
                // strTable are passed in that same order.
                int outObj = objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[OpenBirthdayOrAnniversaryNotificationScreen]", objDataSet, strTable, objPara);
                rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                rMessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));

                List<WishScreenList> objWishScreenList = new List<WishScreenList>();
                if (rcode != "0")
                {
                    if (objDataSet != null)
                    {
                        // Either table may be empty. An empty birthday table skips only this loop,
                        // and the anniversary table is still read.
                        if (objDataSet.Tables[0].Rows.Count > 0)
                        {
                            //Birthday code here
                            foreach (DataRow row in objDataSet.Tables[0].Rows)
                            {
                                // WishType is taken from the row, so the procedure labels each
                                // entry; both loops map the same ten columns.
                                objWishScreenList.Add(new WishScreenList()
                                {
                                    StudentId = Convert.ToString(row["StudentMasterId"]),
                                    StudentName = Convert.ToString(row["StudentName"]),
                                    StudentImage = Convert.ToString(row["ImagePath"]),
                                    FatherName = Convert.ToString(row["FatherName"]),
                                    MotherName = Convert.ToString(row["MotherName"]),
                                    FatherImage = Convert.ToString(row["FatherImage"]),
                                    MotherImage = Convert.ToString(row["MotherImage"]),
                                    FrameImage = Convert.ToString(row["FrameImage"]),
                                    MergedImage = Convert.ToString(row["MergedImage"]),
                                    WishType = Convert.ToString(row["WishType"]),
                                });
                            }
                        }
                        // Tables[1] is indexed without a Tables.Count check. A procedure that
                        // returns only one result set throws here, and the call falls to the
                        // catch, dropping the birthday rows already read.
                        if (objDataSet.Tables[1].Rows.Count > 0)
                        {
                            //Anniversary code here
                            foreach (DataRow row in objDataSet.Tables[1].Rows)
                            {
                                objWishScreenList.Add(new WishScreenList()
                                {
                                    StudentId = Convert.ToString(row["StudentMasterId"]),
                                    StudentName = Convert.ToString(row["StudentName"]),
                                    StudentImage = Convert.ToString(row["ImagePath"]),
                                    FatherName = Convert.ToString(row["FatherName"]),
                                    MotherName = Convert.ToString(row["MotherName"]),
                                    FatherImage = Convert.ToString(row["FatherImage"]),
                                    MotherImage = Convert.ToString(row["MotherImage"]),
                                    FrameImage = Convert.ToString(row["FrameImage"]),
                                    MergedImage = Convert.ToString(row["MergedImage"]),
                                    WishType = Convert.ToString(row["WishType"]),
                                });
                            }
                        }
                        // Unlike the birthday-only screen, this wrapper is built even when both
                        // tables are empty, so a non-zero code returns one element whose
                        // wishScreenList is empty.
                        List<ParentAppNotificationScreenBO> obj = new List<ParentAppNotificationScreenBO>();
                        obj.Add(new ParentAppNotificationScreenBO()
                        {
                            wishScreenList = objWishScreenList
                        });                       

                        objResponse.responseCode = rcode;
                        // RecordCount counts only birthday rows. With 3 birthday rows and 2
                        // anniversary rows, wishScreenList holds 5 entries but RecordCount is 3.
                        objResponse.RecordCount = objDataSet.Tables[0].Rows.Count;
                        objResponse.responseObject = obj;
                        objResponse.responseMessage = rMessage;
                    }
                }
                else
                {
                    // A code of 0 ignores both tables and the procedure's message, and
                    // responseObject is not set on this path.
                    objResponse.responseMessage = "Record not exist in database";
                    objResponse.RecordCount = 0;
                    objResponse.responseCode = "0";

                }
            }
            catch (Exception ex)
            {
                // Every exception, including a missing column or table, yields code "0", zero
                // records and the exception message, with no partial list.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

    }
}

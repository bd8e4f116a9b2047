/*
 * Builds and runs one call to the SuperAdmin.SaveUpdateGetFileCategory stored procedure for a
 * file-category request, then turns the procedure's first result table into a response. The
 * request's Action text, compared case-insensitively, picks which of four parameter sets is sent:
 * save, update, get or changestatus. Every path adds the output parameters @Rcode and @Rmessage
 * last and reads them after the call. Returned rows become FileCategoryList items, wrapped in a
 * single AddFileCategoryBO. Callers reach the method through the shared instance that _getInstance
 * creates on first use.
 */
using BusinessLayer.SuperAdmin.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class AddFileCategory
    {
        /// <summary>
        /// Holds the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static AddFileCategory addFileCategory;

        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read,
        /// so the public objFileCategoryList property is shared by all callers.
        /// </summary>
        public static AddFileCategory _getInstance
        {
            get
            {
                if (addFileCategory == null)
                {
                    addFileCategory = new AddFileCategory();
                }
                return addFileCategory;
            }
        }
        /// <summary>
        /// A public property on the shared singleton. SaveUpdateGetFileCategory builds its own list
        /// on each call and does not set it.
        /// </summary>
        public List<FileCategoryList> objFileCategoryList { get; set; }
        public ResponseAddFileCategoryBO SaveUpdateGetFileCategory(AddFileCategoryBO objAddFileCategoryBO)
        {
            ResponseAddFileCategoryBO objResponse = new ResponseAddFileCategoryBO();
            try
            {
                DataSet DS = new DataSet();
                DataTable dt = new DataTable();
                Hashtable Hs = new Hashtable();
                // The connection string comes from the "Setting" hashtable in application state,
                // so this needs HttpContext.Current inside a live web request; outside one it
                // throws and the catch below handles it.
                dal.CommandExecutor myCommandExecutor = new dal.CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDsuser = new DataSet();
                string[] strparameteruser = { "Student Master" };
                dal.SpParameters sparameteruser = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sparameteruser.Add("@Action", DbType.String, objAddFileCategoryBO.Action, ParameterDirection.Input);
                sparameteruser.Add("@ipAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // These defaults stand when the list is empty or the branch reads nothing; with
                // IsActive left as "", @IsActive is sent as 0.
                string CategoryName = "";
                string FileCategoryCode = "";
                string IsActive = "";
                int Id = 0;
                if (objAddFileCategoryBO.Action.ToLower() == "save")
                {
                    // Each pass overwrites the locals, so only the last item is sent; with items A
                    // then B, only B's name, code and status reach the procedure.
                    foreach (var item in objAddFileCategoryBO.fileCategoryList)
                    {
                        CategoryName = item.CategoryName;
                        FileCategoryCode = item.FileCategoryCode;
                        IsActive = item.IsActive;
                    }
                    // No Id is sent on save, while update and changestatus send the Id of the last
                    // list item.
                    sparameteruser.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sparameteruser.Add("@FileCategoryCode", DbType.String, FileCategoryCode, ParameterDirection.Input);
                    sparameteruser.Add("@CategoryName", DbType.String, CategoryName, ParameterDirection.Input);
                    sparameteruser.Add("@CreateBy", DbType.Int32, objAddFileCategoryBO.CreateBy, ParameterDirection.Input);
                    // Only "active" in any letter case maps to 1; "Inactive", "" or any other text
                    // maps to 0, and a null IsActive on the item throws at ToLower.
                    if (IsActive.ToLower() == "active")
                    {
                        sparameteruser.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        sparameteruser.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }

                }
                else if (objAddFileCategoryBO.Action.ToLower() == "update")
                {
                    foreach (var item in objAddFileCategoryBO.fileCategoryList)
                    {
                        CategoryName = item.CategoryName;
                        FileCategoryCode = item.FileCategoryCode;
                        IsActive = item.IsActive;
                        Id = item.Id;
                    }
                    sparameteruser.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    sparameteruser.Add("@CategoryName", DbType.String, CategoryName, ParameterDirection.Input);
                    sparameteruser.Add("@FileCategoryCode", DbType.String, FileCategoryCode, ParameterDirection.Input);
                    sparameteruser.Add("@CreateBy", DbType.Int32, objAddFileCategoryBO.CreateBy, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        sparameteruser.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        sparameteruser.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objAddFileCategoryBO.Action.ToLower() == "get")
                {
                    // The get branch never reads the list, so IsActive is still "" here and
                    // @IsActive is always 0 for this action.
                    sparameteruser.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sparameteruser.Add("@CategoryName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparameteruser.Add("@FileCategoryCode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparameteruser.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        sparameteruser.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        sparameteruser.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objAddFileCategoryBO.Action.ToLower() == "changestatus")
                {

                    // changestatus takes only Id and IsActive from the last item; name, code and
                    // creator are sent as null.
                    foreach (var item in objAddFileCategoryBO.fileCategoryList)
                    {
                       
                        IsActive = item.IsActive;
                        Id = item.Id;
                    }
                    sparameteruser.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    sparameteruser.Add("@CategoryName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparameteruser.Add("@FileCategoryCode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sparameteruser.Add("@CreateBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        sparameteruser.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        sparameteruser.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                sparameteruser.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sparameteruser.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The result tables fill objDsuser, and the output values can be read from
                // sparameteruser only after this call returns.
                myCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.SaveUpdateGetFileCategory", objDsuser, strparameteruser, sparameteruser);
                string ErrorCodebhk = Convert.ToString(sparameteruser.GetOutputParamValue("@Rcode"));
                string ErrorMessagebhk = Convert.ToString(sparameteruser.GetOutputParamValue("@Rmessage"));
                List<FileCategoryList> objFileCategoryList = new List<FileCategoryList>();
                // objDsuser is the DataSet created above and is passed by value, so it cannot be
                // null here; if the procedure returns no result set, Tables[0] throws and the
                // catch handles it.
                if (objDsuser != null)
                {
                    if (objDsuser.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow row in objDsuser.Tables[0].Rows)
                        {
                            // Convert.ToString turns a DBNull column into "", but Convert.ToInt32
                            // on a DBNull Id throws, which fails the whole call through the catch.
                            objFileCategoryList.Add(new FileCategoryList()
                            {
                                CategoryName = Convert.ToString(row["CategoryName"]),
                                FileCategoryCode = Convert.ToString(row["FileCategoryCode"]),
                                IsActive = Convert.ToString(row["IsActive"]),
                                Id = Convert.ToInt32(row["Id"]),
                                CreateOn = Convert.ToString(row["CreateOn"])
                            });
                        }
                        // In this branch all rows go into one AddFileCategoryBO, so responseObject
                        // has exactly one element, and its list holds every row.
                        var objrefund = new List<AddFileCategoryBO>();
                        objrefund.Add(new AddFileCategoryBO()
                        {
                            fileCategoryList = objFileCategoryList
                        });

                        objResponse.responseCode = ErrorCodebhk;
                        objResponse.responseMessage = ErrorMessagebhk;
                        objResponse.RecordCount = objDsuser.Tables[0].Rows.Count;
                        objResponse.responseObject = objrefund;
                    }
                    else
                    {
                        // With no rows, the procedure's own @Rcode and @Rmessage are dropped and
                        // replaced by code "0" and a fixed message; responseObject stays unset.
                        objResponse.responseMessage = "Recorc not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // On any exception the response carries code "0" and the exception text, and
                // RecordCount and responseObject keep their defaults.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}

/*
 * Turns a comma-separated list of file paths into a numbered table, then calls one stored
 * procedure that saves, updates, deactivates or reads festival images. On save and update it
 * passes that table as a table-valued parameter. Every call also sends Action, AppAccessId,
 * FestivalId, CategoryId and the client IP address, and reads back the Rcode and Rmessage outputs
 * after execution. The single result table is mapped row by row into image objects, and any
 * exception is returned as code "0" with its message.
 */
using System;
using System.Collections.Generic;
using dal;
using System.Data;
using System.Collections;
using BusinessLayer.SuperAdmin.BO;

namespace BusinessLayer.SuperAdmin.API
{
    public class FestivalImage
    {
        /// <summary>
        /// Backing field for _getInstance, null until the property is first read.
        /// </summary>
        private static FestivalImage festivalImage;
        /// <summary>
        /// Lazily created shared instance with no locking; each call builds its own list, so
        /// objFestivalImageBOList is not filled.
        /// </summary>
        public static FestivalImage _getInstance
        {
            get
            {
                if (festivalImage == null)
                {
                    festivalImage = new FestivalImage();
                }
                return festivalImage;
            }
        }
        public List<FestivalImageBO> objFestivalImageBOList { get; set; }
        /// <summary>
        /// There are three paths by Action, matched case-insensitively. Save and update send the
        /// file table and all image fields. "deactive" sends a null Id and the IdList string only.
        /// Any other action sends the image fields as null, with no file table or IdList.
        /// </summary>
        public ResponseFestivalImageBO AddUpdateGetFestivalImage(FestivalImageBO objFestivalImageBO)
        {
            ResponseFestivalImageBO objResponse = new ResponseFestivalImageBO();
            try
            {
                // Columns are untyped strings. As a table-valued parameter they are matched to the
                // table type by position, so their order matters. FileThumbPath is declared but
                // never filled, because each row below gets only three values.
                DataTable dtFilePath = new DataTable();
                dtFilePath.Columns.Add("itemNo");
                dtFilePath.Columns.Add("FilePath");
                dtFilePath.Columns.Add("FileType");
                dtFilePath.Columns.Add("FileThumbPath");
                // With a null or empty list the table stays empty, and save or update still send
                // it with no rows.
                if (objFestivalImageBO.filePathList != null && objFestivalImageBO.filePathList != string.Empty)
                {
                    // No trimming is done: "a.jpg,b.jpg" gives rows (1, "a.jpg") and (2, "b.jpg").
                    // But "a.jpg, b.jpg" keeps the leading space, and a trailing comma adds a row
                    // with an empty path.
                    string[] arrTemplist = objFestivalImageBO.filePathList.Split(',');
                    // Numbering starts at 1, so itemNo is always i + 1.
                    int j = 1;
                    for (int i = 0; i < arrTemplist.Length; i++)
                    {
                        string templist = arrTemplist[i];

                        // Every row gets the same FileType from the request.
                        dtFilePath.Rows.Add(j, templist, objFestivalImageBO.FileType);

                        j++;
                    }
                }
                
                Hashtable htSetting = new Hashtable();
                htSetting = ((Hashtable)System.Web.HttpContext.Current.Application["Setting"]);
                CommandExecutor cmdExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                DataSet dtSet = new DataSet();
                string[] tableNames = { "FestivalImage Master" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objFestivalImageBO.Action, ParameterDirection.Input);
                parameters.Add("@AppAccessId", DbType.String, objFestivalImageBO.AppAccessId, ParameterDirection.Input);
                parameters.Add("@FestivalId", DbType.Int32, objFestivalImageBO.FestivalId, ParameterDirection.Input);
                parameters.Add("@CategoryId", DbType.String, objFestivalImageBO.CategoryId, ParameterDirection.Input);
                // A null Action throws here, after @Action has been added, and the catch returns
                // code "0".
                if (objFestivalImageBO.Action.ToLower() == "save" || objFestivalImageBO.Action.ToLower() == "update")
                {
                    if (objFestivalImageBO.Action.ToLower() == "save")
                    {
                        // Save sends a null Id; update sends the caller's Id to select the row.
                        parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@Id", DbType.Int32, objFestivalImageBO.Id, ParameterDirection.Input);
                    }
                    // The Structured type sends the whole DataTable in one parameter; it is added
                    // only on save and update.
                    parameters.AddSQL("@FileList", System.Data.SqlDbType.Structured, dtFilePath, ParameterDirection.Input);
                    parameters.Add("@FestivalImage", DbType.String, objFestivalImageBO.FestivalImage, ParameterDirection.Input);
                    parameters.Add("@ImgLanguage", DbType.String, objFestivalImageBO.ImgLanguage, ParameterDirection.Input);
                    parameters.Add("@FileType", DbType.String, objFestivalImageBO.FileType, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, objFestivalImageBO.CreatedBy, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.String, objFestivalImageBO.IsActive, ParameterDirection.Input);
                    parameters.Add("@UploadType", DbType.String, objFestivalImageBO.UploadType, ParameterDirection.Input);
                }
                else if (objFestivalImageBO.Action.ToLower() == "deactive")
                {
                    // Deactivation names its rows through IdList and adds none of the image
                    // fields.
                    parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IdList", DbType.String, objFestivalImageBO.IdList, ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FestivalImage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@ImgLanguage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@FileType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@UploadType", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The client IP is sent on every path, reads included.
                parameters.Add("@ipAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[dbo].[AddUpdateGetFestivaImageMaster]", dtSet, tableNames, parameters);
                string sReturnCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string sReturnMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<FestivalImageBO> objFestivalImageBOList = new List<FestivalImageBO>();
                if (dtSet != null)
                {
                    // With no rows, code and message are returned, the count is 0 and
                    // responseObject is not assigned.
                    if (dtSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtSet.Tables[0].Rows)
                        {
                            // Each row must carry all nineteen columns read here, or the indexer
                            // throws. Id, FestivalId, IsActive, CreatedBy and ProfileId must also
                            // be non-null, because Convert.ToInt32 throws on DBNull. Null text
                            // columns become empty strings.
                            objFestivalImageBOList.Add(new FestivalImageBO
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                FestivalId = Convert.ToInt32(dr["FestivalId"]),
                                FestivalName = Convert.ToString(dr["FestivalName"]),
                                FestivalImage = Convert.ToString(dr["FestivalImage"]),
                                FestivalDate = Convert.ToString(dr["FestivalDate"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                CategoryId = Convert.ToString(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                ImgLanguage = Convert.ToString(dr["ImgLanguage"]),
                                Name = Convert.ToString(dr["Name"]),
                                Designation = Convert.ToString(dr["Designation"]),
                                Institution = Convert.ToString(dr["Institution"]),
                                PhotoPath = Convert.ToString(dr["Photo"]),
                                ProfileId = Convert.ToInt32(dr["ProfileId"]),
                                AppAccessId = Convert.ToString(dr["AppAccessId"]),
                                UploadType = Convert.ToString(dr["UploadType"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                            });
                        }
                        objResponse.responseObject = objFestivalImageBOList;
                        objResponse.responseCode = sReturnCode;
                        // RecordCount equals the number of image rows returned.
                        objResponse.RecordCount = dtSet.Tables[0].Rows.Count;
                        objResponse.responseMessage = sReturnMessage;
                    }
                    else
                    {
                        objResponse.responseCode = sReturnCode;
                        objResponse.responseMessage = sReturnMessage;
                        objResponse.RecordCount = 0;
                    }
                }
                else
                {
                    objResponse.responseCode = sReturnCode;
                    objResponse.responseMessage = sReturnMessage;
                    objResponse.RecordCount = 0;
                }
            }

            catch (Exception ex)
            {
                // Any failure gives code "0", a count of 0 and the exception message, and rows
                // already mapped are dropped.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;

        }
    }
}

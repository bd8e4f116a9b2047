#region NameSpaces
using BusinessLayer.SuperAdmin.BO;
using dal;
using BusinessLayer.CommonClass;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Data.SqlClient;

#endregion

namespace BusinessLayer.SuperAdmin.API
{
    /// <summary>
    /// Service for thought images, routed through dbo.AddUpdateGetThoughtImageMaster. The file list
    /// is passed as a table-valued parameter.
    /// </summary>
    public class ThoughtImage
    {
        #region commonobjectsandcollections
        private static ThoughtImage thoughtImage;

        public static ThoughtImage _getInstance
        {
            get
            {
                if (thoughtImage == null)
                {
                    thoughtImage = new ThoughtImage();
                }
                return thoughtImage;
            }
        }
        public List<ThoughtImageBO> objThoughtImageBOList { get; set; }
        #endregion

        #region AddUpdateGetThoughtImage
        public ResponseThoughtImageBO AddUpdateGetThoughtImage(ThoughtImageBO objThoughtImageBO)
        {

            ResponseThoughtImageBO objResponseThoughtImageBO = new ResponseThoughtImageBO();
            try
            {
                // The column order must match the table type expected by @FileList, because rows
                // are added by position.
                DataTable dt = new DataTable();
                dt.Columns.Add("itemNo");
                dt.Columns.Add("FilePath");
                dt.Columns.Add("FileType");
                dt.Columns.Add("FileThumbPath");

                // filePathList is a comma-separated list of paths, and each one becomes a row
                // numbered from 1. For example, "a.jpg,b.jpg" gives rows (1, a.jpg) and (2,
                // b.jpg), both with the same FileType and an empty thumb path.
                if (objThoughtImageBO.filePathList != null && objThoughtImageBO.filePathList != string.Empty)
                {
                    // Entries are not trimmed, and an empty entry (as with "a,,b") still becomes a
                    // row.
                    string[] filePathD = objThoughtImageBO.filePathList.Split(',');
                    int rowId = 1;
                    for (int i = 0; i < filePathD.Length; i++)
                    {
                        string path = filePathD[i];
                        
                        // This table is built for every action but is only attached for save and
                        // update.
                        dt.Rows.Add(rowId, path, objThoughtImageBO.FileType, "");
                        rowId = rowId + 1;
                    }
                }

                Hashtable hashtable = (Hashtable)HttpContext.Current.Application["Setting"];
                string key = "ConnectionString";
                CommandExecutor commandExecutor = new CommandExecutor((string)hashtable[key]);
                DataSet dataSet = new DataSet();
                string[] array = new string[1]
                {
                "TodayThoughts"
                };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objThoughtImageBO.Action);
                // A null ThoughtId on save lets the procedure assign the key. Update sends the
                // existing id.
                if (objThoughtImageBO.Action.ToLower() == "save" || objThoughtImageBO.Action.ToLower() == "update")
                {
                    if (objThoughtImageBO.Action.ToLower() == "save")
                    {
                        spParameters.Add("@ThoughtId", DbType.Int32, DBNull.Value);
                    }
                    else
                    {
                        spParameters.Add("@ThoughtId", DbType.Int32, objThoughtImageBO.ThoughtId);
                    }
                    spParameters.AddSQL("@FileList", SqlDbType.Structured, dt, ParameterDirection.Input);
                    spParameters.Add("@ThoughtImage", DbType.String, objThoughtImageBO.ThoughtImage);
                    spParameters.Add("@ImgLanguage", DbType.String, objThoughtImageBO.ImgLanguage);
                    spParameters.Add("@FileType", DbType.String, objThoughtImageBO.FileType);
                    spParameters.Add("@CreatedBy", DbType.Int32, objThoughtImageBO.CreatedBy);
                    spParameters.Add("@IsActive", DbType.String, DBNull.Value);
                }
                else if (objThoughtImageBO.Action.ToLower() == "deactive")
                {
                    spParameters.Add("@ThoughtId", DbType.String, objThoughtImageBO.ThoughtId);
                    spParameters.Add("@ImgLanguage", DbType.String, DBNull.Value);
                    spParameters.Add("@ThoughtImage", DbType.String, DBNull.Value);
                    spParameters.Add("@AppAccessId", DbType.String, DBNull.Value);
                    spParameters.Add("@FileType", DbType.String, DBNull.Value);
                    spParameters.Add("@CreatedBy", DbType.Int32, objThoughtImageBO.CreatedBy);
                    spParameters.Add("@IsActive", DbType.String, DBNull.Value);
                }
                else
                {
                    spParameters.Add("@ThoughtId", DbType.Int32, DBNull.Value);
                    spParameters.Add("@ImgLanguage", DbType.String, DBNull.Value);
                    spParameters.Add("@ThoughtImage", DbType.String, DBNull.Value);
                    spParameters.Add("@AppAccessId", DbType.String, objThoughtImageBO.AppAccessId);
                    spParameters.Add("@FileType", DbType.String, DBNull.Value);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value);
                    spParameters.Add("@IsActive", DbType.String, DBNull.Value);
                }
                spParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress());
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AddUpdateGetThoughtImageMaster]", dataSet, array, spParameters);
                string text = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string text2 = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<ThoughtImageBO> objThoughtImageBOList = new List<ThoughtImageBO>();
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in dataSet.Tables[0].Rows)
                        {
                            // These two actions return rows that include author profile columns,
                            // so a different column set is read for them. Any column missing from
                            // the result throws and is reported through the catch.
                            if (objThoughtImageBO.Action.ToLower() == "getrandom" || objThoughtImageBO.Action.ToLower() == "getthoughtarchieve")
                            {
                                objThoughtImageBOList.Add(new ThoughtImageBO
                                {
                                    ThoughtId = Convert.ToInt32(row["ThoughtId"]),
                                    ThoughtImage = Convert.ToString(row["ThoughtImage"]),
                                    ThoughtDateUser = Convert.ToString(row["ThoughtDateUser"]),
                                    ImgLanguage = Convert.ToString(row["ImgLanguage"]),
                                    FileType = Convert.ToString(row["FileType"]),
                                    IsActive = Convert.ToInt32(row["IsActive"]),
                                    CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                    ProfileId = Convert.ToInt32(row["ProfileId"]),
                                    AppAccessId = Convert.ToString(row["AppAccessId"]),
                                    Name = Convert.ToString(row["Name"]),
                                    Designation = Convert.ToString(row["Designation"]),
                                    Institution = Convert.ToString(row["Institution"]),
                                    PhotoPath = Convert.ToString(row["Photo"]),
                                });
                            }
                            else
                            {
                                objThoughtImageBOList.Add(new ThoughtImageBO
                                {
                                    ThoughtId = Convert.ToInt32(row["ThoughtId"]),
                                    ThoughtImage = Convert.ToString(row["ThoughtImage"]),
                                    FileType = Convert.ToString(row["FileType"]),
                                    ImgLanguage = Convert.ToString(row["ImgLanguage"]),
                                    IsActive = Convert.ToInt32(row["IsActive"]),
                                    CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                    UpdatedOn = Convert.ToString(row["UpdatedOn"]),
                                    UpdatedBy = Convert.ToString(row["UpdatedBy"]),
                                });
                            }
                        }
                        objResponseThoughtImageBO.responseObject = objThoughtImageBOList;
                        objResponseThoughtImageBO.responseCode = text;
                        objResponseThoughtImageBO.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponseThoughtImageBO.responseMessage = text2;
                    }
                    else
                    {
                        objResponseThoughtImageBO.responseCode = text;
                        objResponseThoughtImageBO.responseMessage = text2;
                        objResponseThoughtImageBO.RecordCount = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                objResponseThoughtImageBO.responseCode = "0";
                objResponseThoughtImageBO.RecordCount = 0;
                objResponseThoughtImageBO.responseMessage = ex.Message;
            }
            return objResponseThoughtImageBO;
        }
        #endregion
    }

}

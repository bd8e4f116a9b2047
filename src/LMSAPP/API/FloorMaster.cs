/*
 * Floor records are listed through one stored procedure, using the shared instance from
 * _getInstance. GetFloorList sends the requested floor ID, runs the procedure into a DataSet and
 * reads its output code and message. It then turns each row of the single result table into a
 * FloorMaster business object. Any exception becomes a response with code "0", the exception
 * message and a null list.
 */
using BusinessLayer.LMSAPP.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.LMSAPP.API
{
    public class FloorMaster
    {
        private static FloorMaster floormaster;
        public static FloorMaster _getInstance
        {
            get
            {
                if (floormaster == null)
                {
                    floormaster = new FloorMaster();
                }
                return floormaster;
            }
        }
        /// <summary>
        /// Not filled by GetFloorList, which builds and returns its own list on each call.
        /// </summary>
        private List<BusinessLayer.LMSAPP.BO.FloorMaster> objfloorList { get; set; }

		public ResponseFloorMaster GetFloorList(BusinessLayer.LMSAPP.BO.FloorMaster objFloorMaster)
		{
			try
			{
				Hashtable htConnection = new Hashtable();
				// The connection string is read from the "Setting" hashtable in the web
				// application state, so a call outside a live HttpContext fails and ends in the
				// catch.
				CommandExecutor objExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
				DataSet dsFloor = new DataSet();
				string[] arrTableNames = new string[] { "FloorMaster" };
				SpParameters objParameters = new SpParameters(RdbmsType.SqlServer);
				// FloorID of the argument is bound as a DbType.String input and is the only filter
				// sent to the procedure.
				objParameters.Add("@floorId", DbType.String, objFloorMaster.FloorID, ParameterDirection.Input);               
				objParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
				objParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
				objExecuter.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindFloor", dsFloor, arrTableNames, objParameters);
				string responseCode = Convert.ToString(objParameters.GetOutputParamValue("@Rcode"));
				string responseMessage = Convert.ToString(objParameters.GetOutputParamValue("@Rmessage"));
				List<BusinessLayer.LMSAPP.BO.FloorMaster> objfloorList = new List<BusinessLayer.LMSAPP.BO.FloorMaster>();
				// Only a result with exactly one table is mapped. Otherwise the list stays empty,
				// while the code and message still pass through.
				if (dsFloor != null && dsFloor.Tables.Count == 1)
				{
					foreach (DataRow dr in dsFloor.Tables[0].Rows)
					{
						// A DBNull in FloorID or IsActive makes Convert throw and sends the call
						// to the catch; a null FloorName or FloorDesc becomes "".
						objfloorList.Add(new BusinessLayer.LMSAPP.BO.FloorMaster
						{							
							FloorID = Convert.ToInt32(dr["FloorID"]),
							FloorName = Convert.ToString(dr["FloorName"]),
							FloorDesc= Convert.ToString(dr["FloorDesc"]),
							IsActive = Convert.ToBoolean(dr["IsActive"])
						});
					}
				}
				return new ResponseFloorMaster { responseCode = responseCode, responseMessage = responseMessage, responseObject = objfloorList };
			}
			catch (Exception ex)
			{
				var st = new StackTrace();
				return new ResponseFloorMaster { responseCode = "0", responseMessage = ex.Message, responseObject = null };
			}
		}
	}
}

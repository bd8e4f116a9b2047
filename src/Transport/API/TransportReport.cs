/*
 * Runs SQL Server stored procedures that return school transport reports for a branch, and wraps
 * each result in a ResponseTransportReportBO carrying a code, a message, a record count and a
 * payload. Every report method takes the same path: it builds a CommandExecutor from the
 * connection string kept in the application-wide "Setting" table, adds typed input parameters from
 * the incoming TransportReportBO plus @Rcode and @Rmessage output parameters, fills a DataSet, and
 * then maps the first table either into typed lists or into one JSON string. Exceptions are caught
 * and returned as code "0" with the exception text, so callers check responseCode instead of
 * catching. The methods keep no state between calls, and a shared instance is reached through
 * _getInstance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.Transport.BO;
using dal;
using Newtonsoft.Json;
using Convert = System.Convert;

namespace BusinessLayer.Transport.API
{
 public class TransportReport
 {
  /// <summary>
  /// Backing field for _getInstance; it stays null until the first read of that property.
  /// </summary>
  private static TransportReport objectTransportReport;
  public List<StudentTransportNotUseInMonthList> objStudentTransportNotUseInMonthList { get; set; }

  public ResponseTransportReportBO GetStudentTransportNotUseInMonth(TransportReportBO objTransportReportBO)
  {
   ResponseTransportReportBO response = null;
   try
   {
    Hashtable Setting = new Hashtable();
    // The connection string comes from HttpContext.Current.Application, so this only works inside
    // a live HTTP request. Outside one, HttpContext.Current is null and the resulting exception
    // ends in the catch below as code "0".
    CommandExecutor LanguageCommand = new CommandExecutor((string)((Hashtable)
     HttpContext.Current.Application["Setting"])["ConnectionString"], true);
    DataSet ds = new DataSet();
    // This names the filled table, but the code below still reads it by index 0, not by this name.
    string[] arrTables = { "StudentList" };
    var parameter = new SpParameters(RdbmsType.SqlServer);
    parameter.Add("@ClassId", DbType.Int32, objTransportReportBO.ClassId, ParameterDirection.Input);
    parameter.Add("@BranchId", DbType.Int32, objTransportReportBO.BranchId, ParameterDirection.Input);
    parameter.Add("@MonthId", DbType.Int32, objTransportReportBO.MonthId, ParameterDirection.Input);
    // The status code and message are declared as output parameters so their values can be read
    // back once the procedure has run.
    parameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
    parameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
    LanguageCommand.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetStudentTransportNotUseInMonth", ds, arrTables, parameter);
    var Rcode = Convert.ToString(parameter.GetOutputParamValue("@Rcode"));
    var Rmessage = Convert.ToString(parameter.GetOutputParamValue("@Rmessage"));
    List<StudentTransportNotUseInMonthList> objStudentTransportNotUseInMonthList = new List<StudentTransportNotUseInMonthList>();

    if(ds != null)
    {
     // Indexing Tables[0] assumes the procedure returned at least one result set. If it returned
     // none, the indexer throws and the caller receives code "0" with that exception's message.
     if (ds.Tables[0].Rows.Count > 0)
     {
      foreach (DataRow dr in ds.Tables[0].Rows)
      {
       // Each column is read by name with Convert.ToString, so a DBNull value becomes an empty
       // string. A column missing from the result set throws instead, and the whole call fails
       // through the catch.
       objStudentTransportNotUseInMonthList.Add(new StudentTransportNotUseInMonthList()
       {
        StudentId = Convert.ToString(dr["StudentId"]),
        StudentName = Convert.ToString(dr["StudentName"]),
        FatherName = Convert.ToString(dr["FatherName"]),
        AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
        RollNo = Convert.ToString(dr["RollNo"]),
        ImagePath = Convert.ToString(dr["ImagePath"]),
        SectionName = Convert.ToString(dr["SectionName"]),
        ClassName = Convert.ToString(dr["ClassName"]),
        AddressLine1 = Convert.ToString(dr["AddressLine1"]),
        AddressLine2 = Convert.ToString(dr["AddressLine2"]),
        MobileNo = Convert.ToString(dr["MobileNo"])
       });
      }
     }
     // The list is wrapped in a single TransportReportBO even when it is empty, so on this path
     // responseObject is never null. Clients find the rows under element 0.
     var objTransportReportBOList = new List<TransportReportBO>();

     objTransportReportBOList.Add(new TransportReportBO()
     {
      StudentTransportNotUseInMonthList = objStudentTransportNotUseInMonthList
     });
     
     response = new ResponseTransportReportBO();
     response.responseObject = objTransportReportBOList;

     // For example, 12 rows give code "1", "Show Record" and RecordCount 12. No rows give "0",
     // "Record not found" and 0, while the empty wrapper above is still returned.
     if (ds.Tables[0].Rows.Count > 0)
     {
      response.responseCode = "1";
      response.responseMessage = "Show Record";
      response.RecordCount = ds.Tables[0].Rows.Count;
     }
     else
     {
      response.responseCode = "0";
      response.responseMessage = "Record not found";
      response.RecordCount = 0;
     }
    }
    else
    {
     response = new ResponseTransportReportBO();
     response.responseCode = "0";
     response.responseMessage = "Returning value is null";
     response.responseObject = null;
     return response;
    }
   }
   catch (Exception e)
   {
    // The catch starts from a fresh response, so nothing partly built in the try block reaches the
    // caller.
    response = new ResponseTransportReportBO();
    response.responseCode = "0";
    response.responseMessage = e.Message;
    response.responseObject = null;
    return response;
   }
   return response;
  }


  public List<StudentRouteTerminalWiseWithPickupandDroptimeList> objStudentRouteTerminalWiseWithPickupandDroptimeList { get; set; }


  /// <summary>
  /// Lists students filtered by class, branch, route and terminal through
  /// Transport.getStudentRouteTerminalWiseWithPickupandDroptime. Its response shape and codes match
  /// GetStudentTransportNotUseInMonth: one wrapper holding the list, with "1" or "0" chosen from
  /// the row count.
  /// </summary>
  public ResponseTransportReportBO getStudentRouteTerminalWiseWithPickupandDroptime(TransportReportBO objTransportReportBO)
  {
   ResponseTransportReportBO response = null;
   try
   {
    Hashtable Setting = new Hashtable();
    CommandExecutor LanguageCommand = new CommandExecutor((string)((Hashtable)
     HttpContext.Current.Application["Setting"])["ConnectionString"], true);
    DataSet ds = new DataSet();
    string[] arrTables = { "StudentList" };
    var parameter = new SpParameters(RdbmsType.SqlServer);
    parameter.Add("@ClassId", DbType.Int32, objTransportReportBO.ClassId, ParameterDirection.Input);
    parameter.Add("@BranchId", DbType.Int32, objTransportReportBO.BranchId, ParameterDirection.Input);
    parameter.Add("@RouteId", DbType.Int32, objTransportReportBO.RouteId, ParameterDirection.Input);
    parameter.Add("@TerminalId", DbType.Int32, objTransportReportBO.TerminalId, ParameterDirection.Input);
    parameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
    parameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
    LanguageCommand.ExecuteDataSet(CommandType.StoredProcedure, "Transport.getStudentRouteTerminalWiseWithPickupandDroptime", ds, arrTables, parameter);
    var Rcode = Convert.ToString(parameter.GetOutputParamValue("@Rcode"));
    var Rmessage = Convert.ToString(parameter.GetOutputParamValue("@Rmessage"));
    List<StudentRouteTerminalWiseWithPickupandDroptimeList> objStudentRouteTerminalWiseWithPickupandDroptimeList = new List<StudentRouteTerminalWiseWithPickupandDroptimeList>();

    if (ds != null)
    {
     if (ds.Tables[0].Rows.Count > 0)
     {
      foreach (DataRow dr in ds.Tables[0].Rows)
      {
       // The MobileNo1 and MobileNo2 columns land in properties spelled MoibileNo1 and MoibileNo2.
       // Fee amounts and pickup and drop times are passed on as whatever text Convert.ToString
       // yields, with no number or time formatting.
       objStudentRouteTerminalWiseWithPickupandDroptimeList.Add(new StudentRouteTerminalWiseWithPickupandDroptimeList()
       {
        StudentName = Convert.ToString(dr["StudentName"]),
        FatherName = Convert.ToString(dr["FatherName"]),
        AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
        RollNo = Convert.ToString(dr["RollNo"]),
        RouteName = Convert.ToString(dr["RouteName"]),
        SectionName = Convert.ToString(dr["SectionName"]),
        ClassName = Convert.ToString(dr["ClassName"]),
        RouteFeeAmount = Convert.ToString(dr["RouteFeeAmount"]),
        TerminalName = Convert.ToString(dr["TerminalName"]),
        TerminalFeeAmount = Convert.ToString(dr["TerminalFeeAmount"]),
        PickUpTime = Convert.ToString(dr["PickUpTime"]),
        DropTime = Convert.ToString(dr["DropTime"]),
        MoibileNo1 = Convert.ToString(dr["MobileNo1"]),
        MoibileNo2 = Convert.ToString(dr["MobileNo2"]),
        Address = Convert.ToString(dr["Address"])
       });
      }
     }
     var objTransportReportBOList = new List<TransportReportBO>();

     objTransportReportBOList.Add(new TransportReportBO()
     {
      StudentRouteTerminalWiseWithPickupandDroptimeList = objStudentRouteTerminalWiseWithPickupandDroptimeList
     });

     response = new ResponseTransportReportBO();
     response.responseObject = objTransportReportBOList;

     if (ds.Tables[0].Rows.Count > 0)
     {
      response.responseCode = "1";
      response.responseMessage = "Show Record";
      response.RecordCount = ds.Tables[0].Rows.Count;
     }
     else
     {
      response.responseCode = "0";
      response.responseMessage = "Record not found";
      response.RecordCount = 0;
     }
    }
    else
    {
     response = new ResponseTransportReportBO();
     response.responseCode = "0";
     response.responseMessage = "Returning value is null";
     response.responseObject = null;
     return response;
    }
   }
   catch (Exception e)
   {
    response = new ResponseTransportReportBO();
    response.responseCode = "0";
    response.responseMessage = e.Message;
    response.responseObject = null;
    return response;
   }
   return response;
  }


  /// <summary>
  /// Fetches driver details for a branch from GetDriverDetails and returns the whole first table as
  /// a Json.NET string in dtasstring. Column names therefore become JSON property names, and any
  /// change to the procedure's columns reaches clients unchanged. Unlike the student reports,
  /// responseCode and responseMessage are taken straight from the procedure's output parameters.
  /// </summary>
  public ResponseTransportReportBO GetDriverDetail(TransportReportBO objTransportReportBO)
  {
   ResponseTransportReportBO objResTransportReportBO = new ResponseTransportReportBO();
   var json = string.Empty;
   try
   {
    DataSet ds = new DataSet();
    Hashtable Setting = new Hashtable();
    CommandExecutor LanguageCommand = new CommandExecutor((string)((Hashtable)
     HttpContext.Current.Application["Setting"])["ConnectionString"], true);
    // Only the table name differs by label; the data is read by index 0 below.
    string[] arrTables = { "HeadwiseBalance" };
    var parameter = new SpParameters(RdbmsType.SqlServer);
    parameter.Add("@BranchId", DbType.Int32, objTransportReportBO.BranchId, ParameterDirection.Input);
    parameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
    parameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
    LanguageCommand.ExecuteDataSet(CommandType.StoredProcedure, "GetDriverDetails", ds, arrTables, parameter);
    var Rcode = Convert.ToString(parameter.GetOutputParamValue("@Rcode"));
    var Rmessage = Convert.ToString(parameter.GetOutputParamValue("@Rmessage"));

    if(ds != null)
    {
     if (ds.Tables[0].Rows.Count > 0)
     {
      // When there are no rows, json stays string.Empty rather than an empty JSON array. Clients
      // get an empty dtasstring with RecordCount 0.
      json = JsonConvert.SerializeObject(ds.Tables[0]);
     }

     var ObjTransportReportBO = new List<TransportReportBO>();
     ObjTransportReportBO.Add(new TransportReportBO()
     {
      dtasstring = json
     });

     objResTransportReportBO.responseCode = Rcode;
     // The row count is set independently of Rcode, so a response can carry the procedure's own
     // code alongside zero rows.
     objResTransportReportBO.RecordCount = ds.Tables[0].Rows.Count;
     objResTransportReportBO.responseObject = ObjTransportReportBO;
     objResTransportReportBO.responseMessage = Rmessage;
    }
   
   }
   catch (Exception e)
   {
    // On failure, only the code, count and message are overwritten on the response created at the
    // top.
    objResTransportReportBO.responseCode = "0";
    objResTransportReportBO.RecordCount = 0;
    objResTransportReportBO.responseMessage = e.Message;
   }

   return objResTransportReportBO;
  }

  public List<TransportReportBO> objTransportReportBOList { get; set; }

  /// <summary>
  /// Calls the same GetDriverDetails procedure with the same parameters as GetDriverDetail. Instead
  /// of one JSON wrapper, it maps each row into its own TransportReportBO, so the payload holds one
  /// element per driver.
  /// </summary>
  public ResponseTransportReportBO GetDriverDetailForDriverApp(TransportReportBO objTransportReportBO)
  {
   ResponseTransportReportBO objResTransportReportBO = new ResponseTransportReportBO();
   var json = string.Empty;
   try
   {
    DataSet ds = new DataSet();
    Hashtable Setting = new Hashtable();
    CommandExecutor LanguageCommand = new CommandExecutor((string)((Hashtable)
     HttpContext.Current.Application["Setting"])["ConnectionString"], true);
    string[] arrTables = { "HeadwiseBalance" };
    var parameter = new SpParameters(RdbmsType.SqlServer);
    parameter.Add("@BranchId", DbType.Int32, objTransportReportBO.BranchId, ParameterDirection.Input);
    parameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
    parameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
    LanguageCommand.ExecuteDataSet(CommandType.StoredProcedure, "GetDriverDetails", ds, arrTables, parameter);
    var Rcode = Convert.ToString(parameter.GetOutputParamValue("@Rcode"));
    var Rmessage = Convert.ToString(parameter.GetOutputParamValue("@Rmessage"));
    List<TransportReportBO> objTransportReportBOList = new List<TransportReportBO>();

    if (ds != null)
    {
     if (ds.Tables[0].Rows.Count > 0)
     {
      foreach (DataRow dr in ds.Tables[0].Rows)
      {
       // StaffMasterId goes through Convert.ToInt32, so a DBNull in that column throws and the
       // whole call returns code "0". Every other field becomes "" on DBNull. StaffType is filled
       // from the AppAccessType column.
       objTransportReportBOList.Add(new TransportReportBO()
       {
        StaffMasterId = Convert.ToInt32(dr["StaffMasterId"]),
        StaffCode = Convert.ToString(dr["StaffCode"]),
        JoiningDate = Convert.ToString(dr["JoiningDate"]),
        StaffName = Convert.ToString(dr["StaffName"]),
        MobileNo1 = Convert.ToString(dr["MobileNo1"]),
        MobileNo2 = Convert.ToString(dr["MobileNo2"]),
        AddressLine1 = Convert.ToString(dr["AddressLine1"]),
        AddressLine2 = Convert.ToString(dr["AddressLine2"]),
        AadharNo = Convert.ToString(dr["AadharNo"]),
        PanNo = Convert.ToString(dr["PanNo"]),
        AadharCard = Convert.ToString(dr["AadharCard"]),
        PanCard = Convert.ToString(dr["PanCard"]),
        OtherDocument = Convert.ToString(dr["OtherDocument"]),
        OtherDocId = Convert.ToString(dr["OtherDocId"]),
        OtherDocumentPic = Convert.ToString(dr["OtherDocumentPic"]),
        Gender = Convert.ToString(dr["Gender"]),
        StaffCategory = Convert.ToString(dr["StaffCategory"]),
        DesignationName = Convert.ToString(dr["DesignationName"]),
        EmergencyMobileNo = Convert.ToString(dr["EmergencyMobileNo"]),
        DOB = Convert.ToString(dr["DOB"]),
        FatherName = Convert.ToString(dr["FatherName"]),
        MotherName = Convert.ToString(dr["MotherName"]),
        FamilyId = Convert.ToString(dr["FamilyId"]),
        OtherDetails = Convert.ToString(dr["OtherDetails"]),
        Qualification = Convert.ToString(dr["Qualification"]),
        EmailId = Convert.ToString(dr["EmailId"]),
        StaffType = Convert.ToString(dr["AppAccessType"]),
        AssignedBus = Convert.ToString(dr["AssignedBus"] is System.DBNull ? "" : dr["AssignedBus"]),
        AssignedRoute = Convert.ToString(dr["AssignedRoute"] is System.DBNull ? "" : dr["AssignedRoute"])
       });
      }
      // With rows present, the code and message come from the procedure's output parameters, and
      // RecordCount equals the number of drivers mapped.
      objResTransportReportBO.responseObject = objTransportReportBOList;
      objResTransportReportBO.responseCode = Rcode;
      objResTransportReportBO.RecordCount = ds.Tables[0].Rows.Count;
      objResTransportReportBO.responseMessage = Rmessage;
     }
     else
     {
      // With no rows, only the message and count are set. responseCode and responseObject keep
      // whatever values a new ResponseTransportReportBO starts with.
      objResTransportReportBO.responseMessage = Rmessage;
      objResTransportReportBO.RecordCount = 0;
     }
    }
   
   }
   catch (Exception e)
   {
    objResTransportReportBO.responseCode = "0";
    objResTransportReportBO.RecordCount = 0;
    objResTransportReportBO.responseMessage = e.Message;
   }

   return objResTransportReportBO;
  }

  /// <summary>
  /// Returns seat availability for a branch from the SeatAvailability procedure. It uses the same
  /// JSON-in-dtasstring pattern as GetDriverDetail: an empty string when no rows exist, and the
  /// procedure's own code and message.
  /// </summary>
  public ResponseTransportReportBO GetSeatAvailability(TransportReportBO objTransportReportBO)
  {
   ResponseTransportReportBO objResTransportReportBO = new ResponseTransportReportBO();
   var json = string.Empty;
   try
   {
    DataSet ds = new DataSet();
    Hashtable Setting = new Hashtable();
    CommandExecutor LanguageCommand = new CommandExecutor((string)((Hashtable)
     HttpContext.Current.Application["Setting"])["ConnectionString"], true);
    string[] arrTables = { "HeadwiseBalance" };
    var parameter = new SpParameters(RdbmsType.SqlServer);
    parameter.Add("@BranchId", DbType.Int32, objTransportReportBO.BranchId, ParameterDirection.Input);
    parameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
    parameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
    LanguageCommand.ExecuteDataSet(CommandType.StoredProcedure, "SeatAvailability", ds, arrTables, parameter);
    var Rcode = Convert.ToString(parameter.GetOutputParamValue("@Rcode"));
    var Rmessage = Convert.ToString(parameter.GetOutputParamValue("@Rmessage"));

    if(ds != null)
    {
     if (ds.Tables[0].Rows.Count > 0)
     {
      // The whole first table is serialized, so every column the procedure returns is passed
      // through to the client.
      json = JsonConvert.SerializeObject(ds.Tables[0]);
     }

     var ObjTransportReportBO = new List<TransportReportBO>();
     ObjTransportReportBO.Add(new TransportReportBO()
     {
      dtasstring = json
     });

     objResTransportReportBO.responseCode = Rcode;
     objResTransportReportBO.RecordCount = ds.Tables[0].Rows.Count;
     objResTransportReportBO.responseObject = ObjTransportReportBO;
     objResTransportReportBO.responseMessage = Rmessage;
    }
   
   }
   catch (Exception e)
   {
    objResTransportReportBO.responseCode = "0";
    objResTransportReportBO.RecordCount = 0;
    objResTransportReportBO.responseMessage = e.Message;
   }

   return objResTransportReportBO;
  }

  public List<TotalTransportreportList> objTotalTransportreportList { get; set; }
  /// <summary>
  /// Returns the branch's transport totals from
  /// Transport.GetTotalActiveDeactiveNodataTransportReport. Each row becomes a
  /// TotalTransportreportList with the four counts as strings, wrapped in one TransportReportBO.
  /// </summary>
  public ResponseTransportReportBO GetTotalActiveDeactiveNodataTransportReport(TransportReportBO objTransportReportBO)
  {
   ResponseTransportReportBO objResTransportReportBO = new ResponseTransportReportBO();
   var json = string.Empty;
   try
   {
    DataSet ds = new DataSet();
    Hashtable Setting = new Hashtable();
    CommandExecutor LanguageCommand = new CommandExecutor((string)((Hashtable)
     HttpContext.Current.Application["Setting"])["ConnectionString"], true);
    string[] arrTables = { "report" };
    var parameter = new SpParameters(RdbmsType.SqlServer);
    parameter.Add("@BranchId", DbType.Int32, objTransportReportBO.BranchId, ParameterDirection.Input);
    parameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
    parameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

    LanguageCommand.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetTotalActiveDeactiveNodataTransportReport", ds, arrTables, parameter);
    var Rcode = Convert.ToString(parameter.GetOutputParamValue("@Rcode"));
    var Rmessage = Convert.ToString(parameter.GetOutputParamValue("@Rmessage"));
    List<TotalTransportreportList> objTotalTransportreportList = new List<TotalTransportreportList>();

    if(ds != null)
    {
     if (ds.Tables[0].Rows.Count > 0)
     {
      foreach (DataRow dr in ds.Tables[0].Rows)
      {
       objTotalTransportreportList.Add(new TotalTransportreportList()
       {
        TotalTransport = Convert.ToString(dr["TotalTransport"]),
        ActiveTransport = Convert.ToString(dr["ActiveTransport"]),
        DeActiveTransport = Convert.ToString(dr["DeActiveTransport"]),
        NoData = Convert.ToString(dr["NoData"])

       });
      }

      var objTransportReportBOList = new List<TransportReportBO>();

      objTransportReportBOList.Add(new TransportReportBO()
      {
       TotalTransportreportList = objTotalTransportreportList
      });


      // With rows present, the code and message come from the procedure. If the procedure returns
      // one summary row, RecordCount is 1.
      objResTransportReportBO.responseCode = Rcode;
      objResTransportReportBO.RecordCount = ds.Tables[0].Rows.Count;
      objResTransportReportBO.responseObject = objTransportReportBOList;
      objResTransportReportBO.responseMessage = Rmessage;
     }
     else
     {
      // Unlike the student reports, which return an empty wrapper, this method sets responseObject
      // to null on no rows and uses its own "Record not exist" message with code "0".
      objResTransportReportBO.responseCode = "0";
      objResTransportReportBO.RecordCount = 0;
      objResTransportReportBO.responseObject = null;
      objResTransportReportBO.responseMessage = "Record not exist";
     }

    }
   
   }
   catch (Exception e)
   {
    // Exceptions overwrite only the code, count and message. responseObject keeps any value set
    // before the failure.
    objResTransportReportBO.responseCode = "0";
    objResTransportReportBO.RecordCount = 0;
    objResTransportReportBO.responseMessage = e.Message;
   }
   return objResTransportReportBO;
  }


  /// <summary>
  /// Lazily creates one shared instance. The check is not locked, so two first requests arriving
  /// together can each build one.
  /// </summary>
  public static TransportReport _getInstance
  {
   get
   {
    if (objectTransportReport == null)
    {
     objectTransportReport = new TransportReport();
    }
    return objectTransportReport;
   }
  }
 }
}

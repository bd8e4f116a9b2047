/*
 * Defines request and response shapes for two gate-pass masters: visit purposes, and people a
 * visitor can meet. Each request type carries an Action, branch, creator and one row's fields, and
 * its list property holds the rows returned for the branch. Each response wraps a list of request
 * objects with a code, message and record count, so the rows sit one level down inside
 * responseObject.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.GATEPASS.BO
{
    /// <summary>
    /// Request for a branch's visit purposes; the rows come back in PurposeList.
    /// </summary>
    public class PurposeBO
    {
        public string Action { get; set; }
        public int PurposeId { get; set; }
        public string Purpose { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// PurposeType is free text that is also carried on each PurposeList row, and no set of
        /// values is fixed here.
        /// </summary>
        public string PurposeType { get; set; }
        public List<PurposeList> PurposeList { get; set; }
    }

    public class PurposeList
    {
        public int PurposeId { get; set; }
        public string Purpose { get; set; }
        public int BranchId { get; set; }
        public string PurposeType { get; set; }
    }

    public class ResponsePurpose
    {
        /// <summary>
        /// Holds PurposeBO objects, not PurposeList rows, so readers go through responseObject and
        /// then each item's PurposeList.
        /// </summary>
        public List<PurposeBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Request for the people a visitor can be sent to meet; the rows come back in
    /// AppointmentWithList.
    /// </summary>
    public class AppointmentWithBO
    {
        public string Action { get; set; }
        public int AppointmentWithId { get; set; }
        public string AppointmentWith { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public List<AppointmentWithList> AppointmentWithList { get; set; }
    }

    public class AppointmentWithList
    {
        public int AppointmentWithId { get; set; }
        public string AppointmentWith { get; set; }
        public int BranchId { get; set; }
    }

    public class ResponseAppointmentWith
    {
        /// <summary>
        /// As with purposes, the rows are reached through each AppointmentWithBO's
        /// AppointmentWithList inside responseObject.
        /// </summary>
        public List<AppointmentWithBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}

/*
 * Describes a business relation with its type, two sets of CP name, number and email fields, and
 * PAN and account numbers. ResponseBusinessRelation wraps a list of them with a code and message
 * but no record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class BusinessRelation
    {
        public int BRId { get; set; }
        public string BRName { get; set; }
        /// <summary>
        /// BRType is text and BRTypeId its integer id, and the type does not keep the two in step.
        /// </summary>
        public string BRType { get; set; }
        public int BRTypeId { get; set; }
        public string CP1Name { get; set; }
        public string CP1No { get; set; }
        public string CP1Email { get; set; }
        public string CP2Name { get; set; }
        public string CP2No { get; set; }
        public string CP2Email { get; set; }
        public string PanNo { get; set; }
        public string AccountNo { get; set; }
        public int IsActive { get; set; }
    }

    public class ResponseBusinessRelation
    {
        public List<BusinessRelation> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}

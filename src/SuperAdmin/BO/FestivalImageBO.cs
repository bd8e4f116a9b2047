/*
 * A response wrapper for lists of FestivalImageBO, the type declared alongside
 * AssignThoughtCategoryBO.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class ResponseFestivalImageBO
    {
        public List<FestivalImageBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}

/*
 * RouteWiseCollectionBO carries int filters (branch, a from and to month pair, route, class,
 * section, student, a single month and a fee) plus a dtasstring string, and
 * ResponseRouteWiseCollectionBO wraps a list of them with a code, a message and a count. An unset
 * int reads as 0, which a consumer cannot tell apart from an explicit 0.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class RouteWiseCollectionBO
    {
        public int BranchId { get; set; }
        public int FromMonthId { get; set; }
        public int ToMonthId { get; set; }
        public int RouteId { get; set; }
        public string dtasstring { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int StudentId { get; set; }
        public int Month { get; set; }
        public int FeeId { get; set; }
    }

    public class ResponseRouteWiseCollectionBO
    {
        public List<RouteWiseCollectionBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}

/*
 * Holds one stage label and its count, a single data point for a graph.
 */
using System;

namespace BusinessLayer.CommonClass
{
    public class OpportunityStageGraph
    {
        public String OpportunityStage { get; set; }
        public int SourceCount { get; set; }
    }
}

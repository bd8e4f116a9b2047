/*
 * Wraps a list of CareerNextRoundList entries, each holding only a Vacancy_Applied_ID, with an
 * Action string, and ResponseCareerBO returns a list of these with a code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class CareerBO
    {
        public List<CareerNextRoundList> CareerNextRoundList { get; set; }
        public string Action { get; set; }
    }

    public class ResponseCareerBO
    {
        public List<CareerBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class CareerNextRoundList
    {
        public int Vacancy_Applied_ID { get; set; }
    }
}

/*
 * Plain data classes for the HR job module, carrying requests and response envelopes with no
 * behavior of their own. JobSeekerBO is the input to JobSeeker.SaveJobSeekerProfileandApplyForJob,
 * which flattens its JobListId list into a job/branch table parameter and returns a
 * ResponseJobSeekerBO. NewJobBO, with its nested NewJobList, ShortedUnShortedJobSeekerList and
 * ShortListUser lists, pairs with ResponseNewJobBO in the same request/response pattern. Both
 * response classes share one shape: a list payload, a string code, a message and a record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.HR.BO
{
    public class JobSeekerBO
    {
       
        public int JobSeekerId { get; set; }
        public string Name { get; set; }
      
        public string Email { get; set; }

     
        public string MobileNo { get; set; }
      
        public string MobileNo2 { get; set; }
     
        public string Gender { get; set; }
   
        /// <summary>
        /// Experience is split into whole years and extra months, each sent as its own Int32
        /// parameter; for example, two and a half years is 2 here and 6 in ExperienceInMonth.
        /// </summary>
        public int ExperienceInYear { get; set; }
      
        public int ExperienceInMonth { get; set; }
    
        public string CurrentCity { get; set; }
      
        public string Password { get; set; }
      
        public List<JobListId> JobListId { get; set; }
      
    }

    public class JobListId {
        public int JobId { get; set; }
        public int BranchId { get; set; }
    }

    public class ResponseJobSeekerBO
    {
        public List<JobSeekerBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }


     

    public class NewJobBO
    {
        public int Id { get; set; }
      
        public int BranchId { get; set; }
       
        public int CreatedBy { get; set; }
       
        public string JobTitle { get; set; }
       
        public string Description { get; set; }

        public int NoOfvacancies { get; set; }
       
        public string Experience { get; set; }
     
        /// <summary>
        /// Salary is a double here but a string in NewJobList, so copying between the two needs an
        /// explicit format choice.
        /// </summary>
        public double Salary { get; set; }
     
        public string InterViewTiming { get; set; }
       
        public string Qualification { get; set; }

        public string Location { get; set; }

        /// <summary>
        /// The date fields here are strings, and nothing in these classes parses or validates them.
        /// </summary>
        public string JobValidDate { get; set; }

        public string Action { get; set; }

        /// <summary>
        /// IsActive is a string rather than a bool, so its values are whatever producer and
        /// consumer agree on.
        /// </summary>
        public string IsActive { get; set; }

        public string FromDate { get; set; }
        
        public string Todate { get; set; }

        public List<NewJobList> NewJobList { get; set; }

        public List<ShortedUnShortedJobSeekerList> ShortedUnShortedJobSeekerList { get; set; }

        public int JobId { get; set; }

        public List<ShortListUser> ShortListUser { get; set; }
    }

    /// <summary>
    /// Same envelope shape as ResponseJobSeekerBO, but with a NewJobBO payload.
    /// </summary>
    public class ResponseNewJobBO
    {
        public List<NewJobBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class ShortListUser
    {
        public int JobId { get; set; }
        public int JobSeekerId { get; set; }
        public string Title { get; set; }
        public string MailMessage { get; set; }

    }

    public  class NewJobList
    {
        public int Id { get; set; }

        public int BranchId { get; set; }
        public string BranchName { get; set; }

        public int BranchJobId { get; set; }
       
        public string JobTitle { get; set; }

        public string Description { get; set; }

        public int NoOfvacancies { get; set; }

        public string Experience { get; set; }

        public string Salary { get; set; }

        public string InterViewTiming { get; set; }

        public string Qualification { get; set; }

        public string Location { get; set; }

        public string JobValidDate { get; set; }
       
        public string JobValidDateForUpdate { get; set; }

        public string UploadDate { get; set; }

        public string IsActive { get; set; }

        /// <summary>
        /// These counts are strings, not numbers, so a caller must convert them before doing
        /// arithmetic.
        /// </summary>
        public string TotalAppler{ get; set; }

        public string TotalShortList { get; set; }


    }

    public class ShortedUnShortedJobSeekerList
    {
        public int Id { get; set; }

        public int BranchId { get; set; }
       
        public int JobId { get; set; }
     
        public int JobSeekerId { get; set; }

        public string JobTitle { get; set; }

        public string Name { get; set; }
      
        public string CurrentCity { get; set; }

        public string Email { get; set; }
   
        public string Gender { get; set; }

        public string MobileNo { get; set; }
    
        public string MobileNo2 { get; set; }

        public string ResumeFilePath { get; set; }
    
        public string Experience { get; set; }




    }
}

using System;
using System.Collections.Generic;

namespace BusinessLayer.Advertisements.BO
{
    public class WinnerPopUp
    {
        public int WinnerId { get; set; }
        public int StudentId { get; set; }
        public string WinnerName { get; set; }
        public string WinnerImage { get; set; }
        public string DefaultImage { get; set; }
        public string FrameImage { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// IsDefault is an int flag. DefaultImage and WinnerImage are both kept whatever its value
        /// is.
        /// </summary>
        public int IsDefault { get; set; }
    }
}

/*
 * Lazily creates one shared Slc instance on first access and exposes a settable list of SlcList
 * items on it.
 */
using BusinessLayer.GALMEVIO.BO;
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.API
{
    public partial class Slc
    {
        private static Slc slc;
        public static Slc _getInstance
        {
            get
            {
                // The first read creates the object, and every later read returns that same stored
                // instance.
                if (slc == null)
                {
                    slc = new Slc();
                }
                return slc;
            }
        }

        public List<SlcList> objSlcList { get; set; }
    }
}

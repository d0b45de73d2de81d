/*
 * Plain holder of licence values with settable properties. The constructor only sets APP_KEY to an
 * empty string so it starts non-null, and the other properties keep their defaults.
 */
using System;

namespace FENDATIX.Wood.WH_LOAD
{
   public class ForAct
    {
       
        public ForAct()
        {
            APP_KEY = "";

        }
       public Int32 CheckLicence
       {
           set;
           get;
       }
       public Int32 getCheckID
       {
           set;
           get;
       }

       public Int32 ExpireDays
       {
           set;
           get;
       }
       public string APP_KEY
       {
           set;
           get;
       }
       public Double APP_CODE
       {
           set;
           get;
       }
    }
}

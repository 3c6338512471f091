/*
 * Turns a JSON date such as /Date(86400000)/ into a short date string, and returns empty input
 * unchanged.
 */
using System;

namespace DradaRia.SolvaVo
{
    class Jsonconverter
    {
        public static string Shortdate(string jsondate)
        {
            string date = jsondate;
            if (jsondate != "")
            {
                date = date.Replace("/Date(", "");
                date = date.Replace(")/", "");
                double millisecondes = double.Parse(date);
                TimeSpan duree = TimeSpan.FromMilliseconds(millisecondes);
                // The milliseconds are added to 1970-01-01, so 86400000 gives 2 January 1970,
                // written in the current culture's format.
                date = (new DateTime(1970, 1, 1) + duree).ToShortDateString();
            }
            return date;
        }

    }
}

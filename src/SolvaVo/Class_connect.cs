/*
 * Holds two appSettings values, read once when the class is first used; missing keys give null.
 */
namespace DradaRia.SolvaVo
{
    class Class_connect
    {
        public static string connect_winpass = System.Configuration.ConfigurationManager.AppSettings["connect_winpass"];
        public static string connect_poemapp = System.Configuration.ConfigurationManager.AppSettings["connect_poemapp"];
    }
}

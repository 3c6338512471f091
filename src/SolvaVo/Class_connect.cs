namespace DradaRia.SolvaVo
{
    /// <summary>
    /// Connection strings for the two catalogs the tool reads.
    /// </summary>
    class Class_connect
    {
        public static string connect_winpass = "Data Source = 10.214.7.3;Initial Catalog = WINPASS_PCC; user id = example_user; password=<PASSWORD>;";
        public static string connect_poemapp = "Data Source = 10.214.7.3;Initial Catalog = Poemapp; user id = example_user; password=<PASSWORD>;";
    }
}

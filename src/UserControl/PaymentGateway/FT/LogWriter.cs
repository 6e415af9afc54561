namespace FT
{
    //The page's unqualified LogWriter: the same writer as FT.PG.LogWriter
    public class LogWriter : FT.PG.LogWriter
    {
    }
}

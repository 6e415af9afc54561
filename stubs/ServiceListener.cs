//STAND-IN for the eBuzz SMS server and ODIN's fund-intimation service (not part of this project): it writes
//every request it receives, path and body, as a line of the file named by its second argument, and answers 200.
using System.IO;
using System.Net;

public class ServiceListener
{
    public static void Main(string[] args)
    {
        HttpListener objListener = new HttpListener();
        objListener.Prefixes.Add(args[0]);
        objListener.Start();
        while (true)
        {
            HttpListenerContext objContext = objListener.GetContext();
            string strBody = new StreamReader(objContext.Request.InputStream).ReadToEnd();
            File.AppendAllText(args[1], objContext.Request.Url.AbsolutePath + " " + strBody + "\n");
            objContext.Response.StatusCode = 200;
            objContext.Response.Close();
        }
    }
}

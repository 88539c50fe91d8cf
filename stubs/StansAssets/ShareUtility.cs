// Stand-in for UM_ShareUtility: the mail composer, printed instead of opened.
using System;

public static class UM_ShareUtility
{
    public static void SendMail(string subject, string body, string recipients)
    {
        Console.WriteLine("mail: to=" + recipients + " subject=" + subject + " body=" + body);
    }
}

// Example of 022 under Mono, on the stand-in of the native EUSignCP library (stubs/EUSignCP): envelops data to
// two recipients and develops it back, protects data by a password, and has a client and a server session
// exchange a message.
using System;
using System.Text;
using EUSignCP;

static class Program
{
    static void Main()
    {
        byte[][] recipients = { Encoding.UTF8.GetBytes("recipient-1 certificate"), Encoding.UTF8.GetBytes("recipient-2 certificate") };
        byte[] enveloped = null, data;
        IEUSignCP.EU_SENDER_INFO sender;
        IEUSignCP.EnvelopDataToRecipientsEx(recipients, 1, false, Encoding.UTF8.GetBytes("Податкова накладна"), ref enveloped);
        IEUSignCP.DevelopDataEx(enveloped, null, out data, out sender);
        Console.WriteLine("Enveloped " + enveloped.Length + " bytes, developed: " + Encoding.UTF8.GetString(data));

        string protectedData, unprotectedData;
        IEUSignCP.ProtectDataByPassword("secret text", "password", out protectedData);
        IEUSignCP.UnprotectDataByPassword(protectedData, "password", out unprotectedData);
        Console.WriteLine("Protected: " + protectedData + ", unprotected: " + unprotectedData);

        IntPtr client, server;
        byte[] clientData, serverData, encrypted, decrypted;
        IEUSignCP.ClientSessionCreateStep1(3600, out client, out clientData);
        IEUSignCP.ServerSessionCreateStep1(3600, clientData, out server, out serverData);
        IEUSignCP.ClientSessionCreateStep2(client, serverData, out clientData);
        IEUSignCP.ServerSessionCreateStep2(server, clientData);
        IEUSignCP.SessionEncrypt(client, Encoding.UTF8.GetBytes("hello, server"), out encrypted);
        IEUSignCP.SessionDecrypt(server, encrypted, out decrypted);
        Console.WriteLine("Session: " + Encoding.UTF8.GetString(decrypted));
        IEUSignCP.SessionDestroy(client);
        IEUSignCP.SessionDestroy(server);
    }
}
